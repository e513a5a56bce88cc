/*
 * In Awake, picks a save folder under persistentDataPath named by the Steam user ID when a
 * SteamManager exists, or by a fixed name otherwise. It creates that folder and starts FBPP there
 * with auto-saving and scrambled data.
 */
using Steamworks;
using System.IO;
using UnityEngine;

public class FBPPInit : MonoBehaviour
{
    private void Awake()
    {
        ConfigPlayerPrefs();
    }

    void ConfigPlayerPrefs()
    {
        string codePath = string.Empty;

        if (!FindObjectOfType<SteamManager>())
        {
            codePath = Application.persistentDataPath;
            codePath += "/SavesDir/" + "none";
        }
        else
        {
            codePath = Application.persistentDataPath;
            codePath += "/SavesDir/" + SteamUser.GetSteamID().ToString();
        }

        // Does nothing if the folder already exists.
        Directory.CreateDirectory(codePath);

        FBPP.Start(new FBPPConfig()
        {
            SaveFileName = "save.sav",
            AutoSaveData = true,
            ScrambleSaveData = true,
            EncryptionSecret = "ENCRYPTION_SECRET_PLACEHOLDER",
            SaveFilePath = codePath
        });
    }
}
