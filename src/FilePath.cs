/*
 * Maps a save file's name to a path inside the persistent data folder.
 */
using System.IO;
using UnityEngine;

public class FilePath
{
    public static string GetDataFilePath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }
}
