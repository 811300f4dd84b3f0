/*
 * Downloads every asset named in the server's assets list into the persistent data folder, one
 * file per coroutine step, and updates Progress as it goes.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace com.sytelor;

public class AssetManager
{
    public static readonly AssetManager Instance = new AssetManager();
    public float Progress;

    public void DownloadAllProductsAndPavings()
    {
        CoroutineManager.Excute(Download());
    }

    IEnumerator Download()
    {
        List<string> files = ModelManager.GetList<string>("assets");
        for (int i = 0; i < files.Count; i++)
        {
            byte[] bytes = ModelInfo.Download("asset", "&name=" + files[i]);
            if (bytes != null)
            {
                File.WriteAllBytes(Path.Combine(Application.persistentDataPath, files[i]), bytes);
            }
            // With two files, Progress reads 0.5 after the first and 1 after the second. An empty
            // list goes straight to 1.
            Progress = (float)(i + 1) / files.Count;
            yield return null;
        }
        Progress = 1f;
    }
}
