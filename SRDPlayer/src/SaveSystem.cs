/*
 * Saves the last loaded model folder as a JSON-encoded string in LastLoadedModelDirectory.txt
 * under persistentDataPath and reads it back. An empty path is not written, and a missing file
 * logs an error and yields null.
 */
using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using Debug = UnityEngine.Debug;
using Application = UnityEngine.Application;

public class SaveSystem
{
    public static void SaveModelDirectoryPath(string modelDirPath)
    {
        if (modelDirPath == "")
        {
            return;
        }

        File.WriteAllText(Application.persistentDataPath + "/LastLoadedModelDirectory.txt", JsonConvert.SerializeObject(modelDirPath));
    }

    public static string GetLastLoadedModelDirectoryPath()
    {
        string filePath = Application.persistentDataPath + "/LastLoadedModelDirectory.txt";

        if (File.Exists(filePath))
        {
            //JSON 시리얼라이저 세팅
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None
            };


            String jsonString = File.ReadAllText(filePath);

            // The file holds a JSON string literal, so deserializing gives a string; the as-cast
            // yields null if the content is some other JSON type.
            var jsonObject = JsonConvert.DeserializeObject(jsonString, settings) as String;

            return jsonObject;
        }
        else
        {
            Debug.LogError("There is no model directory path saved!");

            return null;
        }
    }
}
