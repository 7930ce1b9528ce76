/*
 * Saves and loads the run to binary files under the persistent data folder, using BinaryFormatter.
 * The manager creates its own object, which survives scene loads. A save writes a version number
 * and then each save target in a fixed order, and a load reads them back in the same way.
 * ReserveLoad and ReserveContinue do not load at once; Update runs the load once a Managers object
 * with a GameManager exists. A continue load also calls PlayerManager.OnContinue.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveLoadManager : MonoBehaviour
{
    public enum SaveDataType
    {
        autoSave,
        forContinue,
        debug
    }

    public const string folderName = "SaveData";
    public const string fileExtension = ".dat";
    /// <summary>
    /// Written first in every file; DoLoad rejects any file whose leading value differs.
    /// </summary>
    public const int version = 1000;

    bool reservedLoad = false;
    bool reservedContinue = false;

    public bool reservedContinueForGameManager = false;


    /// <summary>
    /// Runs before the first scene loads, so the manager exists without being placed in any scene.
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void InitializeBeforeSceneLoad()
    {
        GameObject obj = new GameObject("SaveLoadManager",typeof(SaveLoadManager));
        DontDestroyOnLoad(obj);
    }

    static string GetPrefix(SaveDataType type)
    {
        switch (type)
        {
            case SaveDataType.autoSave:
                return "AutoSave";
            case SaveDataType.debug:
                return "test";
            case SaveDataType.forContinue:
                return "Continue";
            default:
                throw new System.ArgumentOutOfRangeException("type");
        }
    }

    /// <summary>
    /// Creates the SaveData folder if it is missing. For example, forContinue gives
    /// SaveData/Continue.dat under the persistent data path.
    /// </summary>
    public static string GetPath(SaveDataType type=SaveDataType.autoSave)
    {
        string saveFolderFullpath = System.IO.Path.Combine(Application.persistentDataPath, folderName);
        if (!Directory.Exists(saveFolderFullpath)){ Directory.CreateDirectory(saveFolderFullpath); }
        return System.IO.Path.Combine(saveFolderFullpath, GetPrefix(type) + fileExtension);
    }

    /// <summary>
    /// The order matters. All targets share one stream, so Load must read in exactly the order Save
    /// wrote: PlayerManager, DungeonManager, then StatisticsManager.
    /// </summary>
    List<ISaveLoadTarget> GetSaveLoadTargets()
    {
        GameObject managers = GameObject.Find("Managers");
        List<ISaveLoadTarget> targets = new List<ISaveLoadTarget>();
        targets.Add(managers.GetComponent<PlayerManager>());
        targets.Add(managers.GetComponent<DungeonManager>());
        targets.Add(GameObject.Find("StatisticsManager").GetComponent<StatisticsManager>());
        return targets;
    }

    public void DoSave(SaveDataType type=SaveDataType.autoSave)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        using (FileStream fileStream = File.Open(GetPath(type), FileMode.OpenOrCreate))
        {
            formatter.Serialize(fileStream, version);
            List<ISaveLoadTarget> targets = GetSaveLoadTargets();
            targets.ForEach(x => x.Save(formatter, fileStream));
        }
    }

    /// <summary>
    /// Returns false if the version does not match, or if any exception occurs while opening or
    /// reading the file.
    /// </summary>
    public bool DoLoad(SaveDataType type=SaveDataType.autoSave)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        try
        {
            using (FileStream fileStream = File.Open(GetPath(type), FileMode.OpenOrCreate))
            {
                int readVersion = (int)formatter.Deserialize(fileStream);
                if (readVersion != version)
                {
                    return false;
                }
                List < ISaveLoadTarget> targets = GetSaveLoadTargets();
                targets.ForEach(x => x.Load(formatter, fileStream));
            }
        }
        catch
        {
            return false;
        }

        // Reached only after a successful load of the continue slot.
        if(type == SaveDataType.forContinue)
        {
            GameObject.Find("Managers").GetComponent<PlayerManager>().OnContinue();
        }
        return true;
    }

    public void ClearSaveData(SaveDataType type=SaveDataType.autoSave)
    {
        if (File.Exists(GetPath(type)))
        {
            File.Delete(GetPath(type));
        }
    }

    public void ReserveLoad()
    {
        reservedLoad = true;
    }

    public void ReserveContinue()
    {
        reservedContinue = true;
        reservedContinueForGameManager = true;
    }

    /// <summary>
    /// Reads and clears the flag: it returns true once per ReserveContinue call, then false until
    /// the next call.
    /// </summary>
    public bool IsReservedContiuneForGameManager()
    {
        bool reserved = reservedContinueForGameManager;
        reservedContinueForGameManager = false;
        return reserved;
    }

    public void Update()
    {
        if (reservedLoad)
        {
            CheckLoad(SaveDataType.autoSave);
        }

        if (reservedContinue)
        {
            CheckLoad(SaveDataType.forContinue);
        }
    }

    /// <summary>
    /// Returns early until the Managers object with a GameManager is present. After one load
    /// attempt, both reservations are cleared whatever DoLoad returns. So if both were set in the
    /// same frame, only the autoSave load runs.
    /// </summary>
    void CheckLoad(SaveDataType type)
    {
        GameObject managersObj = GameObject.Find("Managers");
        if (managersObj == null) { return; }

        GameManager gameManager = managersObj.GetComponent<GameManager>();
        if (gameManager == null) { return; }

        Debug.Log("Data Loaded");
        DoLoad(type);
        reservedLoad = false;
        reservedContinue = false;
    }


}
