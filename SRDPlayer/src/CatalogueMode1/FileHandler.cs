using System.IO;
using UnityEngine;

namespace CatalogueMode1
{
    /// <summary>
    /// The catalogue's save files, kept by name under the persistent data folder.
    /// </summary>
    public static class FileHandler
    {
        public static string GetPath(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        public static void ClearFile(string fileName)
        {
            string path = GetPath(fileName);
            if (File.Exists(path))
            {
                File.WriteAllText(path, string.Empty);
            }
        }
    }
}
