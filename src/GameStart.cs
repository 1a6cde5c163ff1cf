using System.IO;
using UnityEngine;

/// <summary>
/// Loads the player's data, or begins and saves a new game when there is no save file yet.
/// </summary>
public class GameStart : MonoBehaviour
{
    void Awake()
    {
        if (File.Exists(FilePath.GetDataFilePath(GameData.Instance.FileName)))
        {
            GameData.Instance.Load();
        }
        else
        {
            GameData.Instance.Init();
            GameData.Instance.Save();
        }
    }
}
