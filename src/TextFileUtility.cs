/*
 * Reads and writes text files. LoadResourceTextfile reads a TextAsset from a Resources folder,
 * while SaveTextData and LoadTextData use a StreamingAssets subfolder under the persistent data
 * path or, with interne set, under the application data path.
 */
using System.IO;
using UnityEngine;

public class TextFileUtility
{
    public static string LoadResourceTextfile(string filename)
    {
        // Resources.Load takes paths without an extension, so ".json" is stripped; for example,
        // "levels/a.json" becomes "levels/a".
        string path = filename.Replace(".json", string.Empty);

        TextAsset targetFile = Resources.Load<TextAsset>(path);
        return targetFile.text;
    }

    public static void SaveTextData(string strToSave, string folder, string fileName, bool interne)
    {
        string path = Application.persistentDataPath + "/StreamingAssets/" + folder;

        if (interne)
        {
            path = Application.dataPath + "/StreamingAssets/" + folder;
        }

        // Saving creates the folder if it is missing. Loading does no such check before reading.
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        string dataPath_Local = path + "/" + fileName;
        File.WriteAllText(dataPath_Local, strToSave);
    }

    public static string LoadTextData(string folder, string fileName, bool interne)
    {
        string path = Application.persistentDataPath + "/StreamingAssets/" + folder;

        if (interne)
        {
            path = Application.dataPath + "/StreamingAssets/" + folder;
        }

        string dataPath_Local = path + "/" + fileName;
        return File.ReadAllText(dataPath_Local);
    }
}
