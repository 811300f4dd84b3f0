/*
 * Shows a product by writing its name into this object's label.
 */
using UnityEngine;

namespace com.sytelor;

public class ProductPrefab : MonoBehaviour
{
    public GoodsCommonItemModel Produt
    {
        set { GetComponent<UILabel>().text = value.goods_name; }
    }
}
