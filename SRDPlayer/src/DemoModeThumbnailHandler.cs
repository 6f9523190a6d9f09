/*
 * Copies every file except .meta files from StreamingAssets/PrefabThumbnails into a
 * ThumbnailScreenshots folder under persistent data when the component starts, creating the folder
 * first if needed.
 */
using UnityEngine;
using System.IO;
using System.Linq;

public class DemoModeThumbnailHandler : MonoBehaviour
{
    public string _dstDirectory;
    public string _sourceDirectory;
    void Start()
    {
        _dstDirectory = Path.Combine(Application.persistentDataPath, "ThumbnailScreenshots");
        _sourceDirectory = Path.Combine(Application.streamingAssetsPath, "PrefabThumbnails");

        if (!Directory.Exists(_dstDirectory))
        {
            Directory.CreateDirectory(_dstDirectory);
        }

        CopyFiles(_sourceDirectory, _dstDirectory);
    }
    void CopyFiles(string sourceDir, string destDir)
    {
        string[] files = Directory.GetFiles(sourceDir);
        foreach (string file in files)
        {
            string fileName = Path.GetFileName(file);
            // Any name containing .meta is skipped.
            if(!fileName.Contains(".meta"))
            {
                string destFile = Path.Combine(destDir, fileName);
                // The overwrite flag replaces existing copies, so files are refreshed on each
                // start.
                File.Copy(file, destFile, true);
            }
        }
    }

}
