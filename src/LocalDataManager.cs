/*
 * Reads and writes saved settings and inventory state through PlayerPrefs. Keys are either a
 * LocalDataType name or a built string, such as an inventory type plus "Id", or plus "Have" and an
 * item id. Booleans are stored as the ints 1 and 0, and int lists as comma-joined strings. The
 * inventory methods combine CsvUtils' per-type id list, whose first id counts as owned and
 * equipped by default, with a per-type list of ids marked new.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using _Scripts.CsvDataUtil;

/// <summary>
/// 本地数据，存在 PlayerPrefs 里；键是枚举名或者传入的字符串
/// </summary>
public static class LocalDataManager
{
    /// <summary>
    /// Indexed by (int)E_InventoryType, so the order here must line up with that enum, just as
    /// CsvUtils' inventories array does.
    /// </summary>
    static readonly LocalDataType[] newTypes = { LocalDataType.NewRole, LocalDataType.NewBall, LocalDataType.NewScene };

    public static int GetLocalData(LocalDataType type, int defaultValue = 0)
    {
        return GetLocalData(type.ToString(), defaultValue);
    }

    public static int GetLocalData(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static bool GetLocalData(LocalDataType type, bool defaultValue)
    {
        // Any stored int other than 1 reads as false; a missing key yields the default, which is
        // first turned into 1 or 0.
        return GetLocalData(type, defaultValue ? 1 : 0) == 1;
    }

    public static string GetLocalData(LocalDataType type, string defaultValue)
    {
        return PlayerPrefs.GetString(type.ToString(), defaultValue);
    }

    public static void SetLocalData(LocalDataType type, int value)
    {
        SetLocalData(type.ToString(), value);
    }

    public static void SetLocalData(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetLocalData(LocalDataType type, bool value)
    {
        SetLocalData(type, value ? 1 : 0);
    }

    public static bool isSound()
    {
        return GetLocalData(LocalDataType.Sound, true);
    }

    public static bool isVibrating()
    {
        return GetLocalData(LocalDataType.Vibrating, true);
    }

    /// <summary>
    /// 逗号分隔的整数列表
    /// </summary>
    public static int[] GetIntArray(LocalDataType type)
    {
        string str = GetLocalData(type, "");
        // An empty or missing string gives an empty array instead of parsing "" (int.Parse would
        // throw); for example "3,7" gives {3, 7}.
        return str.Length == 0 ? new int[0] : Array.ConvertAll(str.Split(','), int.Parse);
    }

    static void SetIntArray(LocalDataType type, List<int> list)
    {
        PlayerPrefs.SetString(type.ToString(), string.Join(",", list));
    }

    /// <summary>
    /// 装备的物品，默认是这一类的第一个
    /// </summary>
    public static int GetInventoryId(E_InventoryType type)
    {
        // The key is the enum name plus "Id", for example "BallId"; with nothing saved, the first
        // id in the table is returned.
        return GetLocalData(type + "Id", CsvUtils.GetInventoryKey(type)[0]);
    }

    public static void SetInventoryId(E_InventoryType type, int id)
    {
        SetLocalData(type + "Id", id);
    }

    /// <summary>
    /// 每一类的第一个物品一开始就有
    /// </summary>
    public static bool IsHaveInventory(E_InventoryType type, int id)
    {
        // The first table id counts as owned without any saved flag; other ids need a stored 1
        // under a key such as "Ball" + "Have" + 5 = "BallHave5".
        return id == CsvUtils.GetInventoryKey(type)[0] || GetLocalData(type + "Have" + id) == 1;
    }

    public static void SetInventoryFlag(E_InventoryType type, int id, bool isNew)
    {
        SetLocalData(type + "Have" + id, 1);
        // The owned flag is written every time, but the id joins the new list only if it is
        // absent, so repeated calls add no duplicate.
        if (isNew && !IsNewInventory(type, id))
        {
            List<int> list = new List<int>(GetIntArray(newTypes[(int)type]));
            list.Add(id);
            SetIntArray(newTypes[(int)type], list);
        }
    }

    public static bool IsNewInventory(E_InventoryType type, int id)
    {
        return Array.IndexOf(GetIntArray(newTypes[(int)type]), id) >= 0;
    }

    public static void RemoveNewInventory(E_InventoryType type, int id)
    {
        List<int> list = new List<int>(GetIntArray(newTypes[(int)type]));
        // Removes only the first match; an id not in the list leaves it unchanged, though the list
        // is still written back.
        list.Remove(id);
        SetIntArray(newTypes[(int)type], list);
    }

    /// <summary>
    /// 记录看视频的时间，单位是 HelpUtil.secTime，StartMenu.GetAdTime 这样读
    /// </summary>
    public static void UpdateVideoTime()
    {
        // Ticks divided by HelpUtil.secTime is a long, so it is saved as a string, since
        // PlayerPrefs stores only int, float and string.
        PlayerPrefs.SetString(LocalDataType.VideoTime.ToString(), (DateTime.Now.Ticks / HelpUtil.secTime).ToString());
    }
}
