/*
 * Rebuilds a product list. InitializeProducts replaces the children with one prefab per product,
 * and the next Update passes each child and its index to onInitializeItem once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.sytelor;

public class MultipleWrapContent : MonoBehaviour
{
    public int minIndex;
    public int maxIndex;
    public Action<Transform, int> onInitializeItem;
    bool _isInitialized = true;

    public void InitializeProducts(List<GoodsCommonItemModel> products, Action callback)
    {
        Array.ForEach(transform.children.ToArray(), item => Destroy(item.gameObject));
        GameObject prefab = Resources.Load<GameObject>("UI/ProductPrefab");
        products.ForEach(product => Instantiate(prefab, transform));
        _isInitialized = false;
        if (products.Count == 0)
        {
            // The callback runs here only for an empty list.
            callback?.Invoke();
        }
    }

    void Update()
    {
        // onInitializeItem must be set before the first Update after a non-empty rebuild.
        for (int i = 0; !_isInitialized && i < transform.children.Count; i++)
        {
            onInitializeItem(transform.children[i], i);
        }
        _isInitialized = true;
    }
}
