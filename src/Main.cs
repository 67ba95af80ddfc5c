/*
 * A persistent singleton that opens the game data store once and serves typed records from it.
 * Sington creates a "Main" object that survives scene loads, and Awake and Sington both go through
 * InitGDEDataManager, whose static flag makes the store load run once. Lookups go from schema keys
 * to typed records, with helpers to find a record in a list by key. The money helpers change the
 * user record's money and can play a purchase sound. Update opens an exit dialog on the Escape
 * key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameDataEditor;
using DarkTonic.MasterAudio;
/// <summary>
/// This in a designed to a singleton class.
/// It is used to deal with the playdata
/// </summary>
public class Main : MonoBehaviour
{

    public GDEUserDataData data;
    public GDECarData carData;
    public GDELevelData level;

    /// <summary>
    /// Set only by Sington, which creates the object on first use.
    /// </summary>
    private static Main mainSington;


    void Awake()
    {

        InitGDEDataManager();
    }

    /// <summary>
    /// Cleared after the first attempt, even a failed one, so a failed init only logs an error and
    /// is not retried.
    /// </summary>
    static bool initDataFlag = true;
    /// <summary>
    /// Init GDEDataManager and loaded data for temporary use.
    /// </summary>
    private static void InitGDEDataManager()
    {
        if (initDataFlag)
        {
            if (!GDEDataManager.Init("gde_data", false))
            {
                Debug.LogError("Error initializing!");
            }

            initDataFlag = false;
        }
    }

    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    /// <summary>
    /// Looks up a key made of "level" plus the index, and leaves the result in the level field.
    /// </summary>
    public GDELevelData GetNowLevelData(int levelIndex)
    {
        GetGameDate().TryGetCustom<string, object, GDELevelData>("level" + levelIndex, out level);
        return level;
    }

    /// <summary>
    /// The user record is cached and only fetched again while it is null or has no key.
    /// </summary>
    public GDEUserDataData GetUserData()
    {
        if (data == null || data.Key == null)
        {
            GetGameDate().TryGetCustom<string, object, GDEUserDataData>("UserData", out data);
        }
        return data;
    }


    public GDECarData GetNowCarData()
    {
        GetGameDate().TryGetCustom<string, object, GDECarData>(GetUserData().nowcar, out carData);
        return carData;
    }



    public bool TryGetCustom<T>(string key, out T value) where T : IGDEData, new()
    {
        return GDEDataManager.DataDictionary.TryGetCustom<string, object, T>(key, out value);
    }


    /// <summary>
    /// Returns null instead of throwing when the key is missing, which is what lets GetDataList
    /// skip missing keys.
    /// </summary>
    public T TryGetCustom<T>(string key) where T : IGDEData, new()
    {
        T res = default(T);
        if (GDEDataManager.DataDictionary.TryGetCustom<string, object, T>(key, out res))
        {
            return res;
        }
        return (T)(object)null;
    }

    public List<T> GetDataList<T>() where T : IGDEData, new()
    {
        var dataKeys = this.GetKeysList<T>();
        return this.GetDataList<T>(dataKeys);
    }


    public List<T> GetDataList<T>(List<string> dataKeys) where T : IGDEData, new()
    {
        List<T> ret = new List<T>();
        for (int i = 0; i < dataKeys.Count; i++)
        {
            T data = TryGetCustom<T>(dataKeys[i]);
            if (data != null)
            {
                ret.Add(data);
            }
        }

        return ret;
    }


    public List<string> GetKeysList<T>() where T : IGDEData
    {
        List<string> keylist = null;
        var cutedType = typeof(T).ToString();
        // Gets the schema name from the type name: a type name ending in GDELevelData loses its
        // namespace and the first three letters, giving LevelData, and the next line drops the
        // trailing four characters to give Level.
        cutedType = cutedType.Substring(Mathf.Clamp(cutedType.LastIndexOf(".") + 1, 0, cutedType.Length - 1) + 3);
        cutedType = cutedType.Substring(0, cutedType.Length - 4);

        GDEDataManager.GetAllDataKeysBySchema(cutedType, out keylist);
        return keylist;
    }

    public static List<string> GetKeysList<T>(List<T> dataValues) where T : IGDEData
    {
        var keylist = new List<string>();
        for (int i = 0; i < dataValues.Count; i++)
        {
            keylist.Add(dataValues[i].Key);
        }
        return keylist;
    }


    /// <summary>
    /// A null or keyless record becomes an empty key, which the overload logs as an error and
    /// answers with -1.
    /// </summary>
    public static int GetListIndex<T>(List<T> list, T data) where T : IGDEData, new()
    {
        string targetKey = IsNullOrEmpty<T>(data) ? string.Empty : data.Key;
        return GetListIndex<T>(list, targetKey);
    }


    /// <summary>
    /// Returns the first index whose key matches exactly, or -1. Empty entries are logged but do
    /// not stop the scan.
    /// </summary>
    public static int GetListIndex<T>(List<T> list, string targetKey) where T : IGDEData, new()
    {

        int ret = -1;
        if (!string.IsNullOrEmpty(targetKey))
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (!IsNullOrEmpty<T>(list[i]))
                {
                    if (targetKey == list[i].Key)
                    {
                        ret = i;
                        break;
                    }
                }
                else if (IsNullOrEmpty<T>(list[i]))
                {
                    Debug.LogError("Error : list[" + i + "] is null!");
                }
            }
        }
        else
        {
            Debug.LogError("Error data is null!");
        }
        return ret;
    }

    /// <summary>
    /// GetListElementData
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="list"></param>
    /// <param name="targetKey">key string to find</param>
    /// <returns></returns>
    public static T GetListElementData<T>(List<T> list, string targetKey) where T : IGDEData, new()
    {
        if (!string.IsNullOrEmpty(targetKey))
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (!IsNullOrEmpty<T>(list[i]))
                {
                    // Unlike GetListIndex, keys are compared after trimming, so "level1 " matches
                    // "level1".
                    if (targetKey.Trim() == list[i].Key.Trim())
                    {
                        return list[i];
                    }
                }
                else if (IsNullOrEmpty<T>(list[i]))
                {
                    Debug.LogError("Error : list[" + i + "] is null!");
                }
            }
        }
        else
        {
            Debug.LogError("Error data is null!");
        }
        return (T)(object)null;
    }


    /// <summary>
    /// A record with an empty or null key counts the same as a null record.
    /// </summary>
    public static bool IsNullOrEmpty<T>(T value) where T : IGDEData, new()
    {
        if (value == null || string.IsNullOrEmpty(value.Key))
        {
            return true;
        }
        return false;
    }

    #region  Money
    public static bool CheckEnoughtMoney(GDEUnLockItemData item)
    {
        return CheckEnoughtMoney(item.coin);
    }

    public static bool CheckEnoughtMoney(int count)
    {
        if (Sington().GetUserData().money >= count)
            return true;

        return false;
    }

    public static void EarnMoney(int count, bool playSoundEffect = true)
    {
        AdjustMoney(count, playSoundEffect);
    }

    /// <summary>
    /// Use money.It will reduce coin.
    /// </summary>
    /// <param name="item">extral info to reduce coin</param>
    public static void PayMoeny(GDEUnLockItemData item, bool playSoundEffect = true)
    {
        PayMoeny(item.coin, playSoundEffect);
    }

    public static void PayMoeny(int count, bool playSoundEffect = true)
    {
        AdjustMoney(-count, playSoundEffect);
    }

    /// <summary>
    /// Adds the signed offset without checking the balance; LevelSelect checks CheckEnoughtMoney
    /// before paying.
    /// </summary>
    public static void AdjustMoney(int countOffset, bool playSoundEffect)
    {
        Sington().GetUserData().money += countOffset;

        if (playSoundEffect)
        {
            MasterAudio.PlaySound("Buy");
        }
    }
    #endregion

    public int GetUserTrashmasterIndex()
    {
        string nowmaster = GetNowCarData().current_master.Key;

        // Uses only the last character of the master key as a number minus one, so a key ending in
        // 3 gives index 2.
        return int.Parse(nowmaster.Substring(nowmaster.Length - 1)) - 1;
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored in the Loading and ingame scenes; elsewhere it spawns the ExitGame
            // resource only when ExitGame.Exsit() is false.
            if (Application.loadedLevelName == "Loading" || Application.loadedLevelName == "ingame")
            {
                return;
            }

            if (!ExitGame.Exsit())
            {
                (Instantiate(Resources.Load("ExitGame")) as GameObject).name = "ExitGame";
            }
        }
    }



    public static Main Sington()
    {
        if (mainSington == null)
        {
            GameObject ma = new GameObject();
            ma.name = "Main";
            DontDestroyOnLoad(ma);
            mainSington = ma.AddComponent<Main>();
            // Harmless after the Awake call triggered by AddComponent, since the static flag has
            // already been cleared.
            InitGDEDataManager();
            return mainSington;
        }
        else
        {
            return mainSington;
        }
    }
}
