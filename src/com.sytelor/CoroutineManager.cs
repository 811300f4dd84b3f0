/*
 * Runs coroutines on a hidden GameObject that is created on first use and kept across scene loads,
 * so plain classes can start coroutines.
 */
using System.Collections;
using UnityEngine;

namespace com.sytelor;

public class CoroutineManager : MonoBehaviour
{
    static CoroutineManager _instance;

    public static void Excute(IEnumerator routine)
    {
        if (_instance == null)
        {
            GameObject go = new GameObject("CoroutineManager");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<CoroutineManager>();
        }
        _instance.StartCoroutine(routine);
    }
}
