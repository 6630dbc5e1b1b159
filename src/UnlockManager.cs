/*
 * Applies progress unlocks and money purchases to the saved inventory. Unlock walks the CSV item
 * lists of inventory types 0 to 2. Each item that is not yet owned and has a matching unlock type
 * and a met threshold gets its flag set, and the shell is told to show the unlock. GetNum supplies
 * the current progress value for an unlock type. Buy handles only money-type items and takes the
 * price from saved money.
 */
using _Scripts.CsvDataUtil;
using _Scripts.UI._UIBase;
using System.Collections.Generic;
using UnityEngine;

public class UnlockManager : MonoBehaviour
{
    public static UnlockManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 解ロック
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void Unlock(E_UnlockType type, int num)
    {
        //3类物品
        for (int j = 0; j < 3; j++)
        {
            //获得每类物品的ID列表
            List<int> keyList = CsvUtils.GetInventoryKey((E_InventoryType)j);
            // Checks each item on its own, so one call can unlock several items and call
            // StartUnlock once per item.
            for (int i = 0; i < keyList.Count; i++)
            {
                //没有解锁的物品
                if (!LocalDataManager.IsHaveInventory((E_InventoryType)j, keyList[i]))
                {
                    //解锁类型
                    int unlockType = CsvUtils.GetUnlockType((E_InventoryType)j, keyList[i]);
                    //解锁数量
                    int unlockNum = CsvUtils.GetUnlockNum((E_InventoryType)j, keyList[i]);

                    // Items whose unlock type differs from the passed type are left alone,
                    // whatever their threshold.
                    if (unlockType == (int)type)
                    {
                        //传入类型是排名类型，
                        if (type == E_UnlockType.Rank)
                        {
                            // For rank, a smaller number is better. Rank 3 meets a threshold of 5,
                            // but rank 7 does not.
                            if (num <= unlockNum)
                            {
                                //显示解锁结果
                                ShellManager.Instance.StartUnlock();
                                //设置为解锁
                                LocalDataManager.SetInventoryFlag((E_InventoryType)j, keyList[i], true);
                            }
                        }
                        else
                        {
                            // For other types, progress must reach the threshold. A score of 120
                            // meets 100.
                            if (num >= unlockNum)
                            {

                                //显示解锁结果
                                ShellManager.Instance.StartUnlock();
                                //设置为解锁
                                LocalDataManager.SetInventoryFlag((E_InventoryType)j, keyList[i], true);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 购买物品
    /// </summary>
    /// <param name="type"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool Buy(E_InventoryType type, int index)
    {
        // Reads the item's unlock type and price from the CSV tables, and saved money defaults to
        // 0.
        int unlockType = CsvUtils.GetUnlockType(type, index);
        int unlockNum = CsvUtils.GetUnlockNum(type, index);
        int money = LocalDataManager.GetLocalData(LocalDataType.Money, 0);

        //钱物解锁类型
        if (unlockType == (int)E_UnlockType.Money)
        {
            //钱够
            if (money >= unlockNum)
            {
                //扣除钱数
                LocalDataManager.SetLocalData(LocalDataType.Money, money - unlockNum);
                //设置物品标记
                LocalDataManager.SetInventoryFlag(type, index, false);
                // Returns true only after the money is taken. For example, 500 money with a price
                // of 300 leaves 200.
                return true;
            }
            else
            {
                return false;
            }
        }
        // Items that do not unlock through money can never be bought here and always return false.
        return false;
    }

    public int GetNum(E_UnlockType type)
    {
        switch (type)
        {
            case E_UnlockType.Steal:
                return LocalDataManager.GetLocalData(LocalDataType.Steal, 0);
            case E_UnlockType.Bump:
                return LocalDataManager.GetLocalData(LocalDataType.Bump, 0);
            case E_UnlockType.Score:
                return LocalDataManager.GetLocalData(LocalDataType.Score, 0);
            case E_UnlockType.Win:
                return LocalDataManager.GetLocalData(LocalDataType.Win, 0);
            case E_UnlockType.Exp:
                return LocalDataManager.GetLocalData(LocalDataType.Exp, 0);
            case E_UnlockType.Rank:
                // Rank comes from the game's rank manager and not from saved data.
                return GameManager.Instance.fakeRankManager.GetPlayerRank();
        }
        // Unlock types not listed above give 0.
        return 0;
    }
}
