/*
 * Loads every table once, on the first lookup, from text assets under Resources/Csv, then answers
 * queries by id or key from the cached lists. Read maps each header cell to a same-named public
 * field by reflection; it parses int arrays from |-separated cells and other values with the
 * invariant culture. Roles, balls and scenes share one array indexed by E_InventoryType, so the
 * equip, unlock and key queries all go through it. GlobalCsv keeps its own one-row cache.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using _Scripts.CsvData;

namespace _Scripts.CsvDataUtil
{
    /// <summary>
    /// 读 Resources/Csv 下的表，只读一次；第一行是列名，数组用 | 分隔
    /// </summary>
    public static class CsvUtils
    {
        static List<Team> teams;
        static List<RoleAttri> roleAttris;
        static List<RoleActionAttri> roleActionAttris;
        static List<Rank> ranks;
        static List<InventoryItem>[] inventories;

        static void Load()
        {
            // teams serves as the loaded flag for all five tables.
            if (teams != null)
            {
                return;
            }
            teams = Read<Team>("Team");
            roleAttris = Read<RoleAttri>("RoleAttri");
            roleActionAttris = Read<RoleActionAttri>("RoleActionAttri");
            ranks = Read<Rank>("Rank");
            // This order fixes the index used by (int)E_InventoryType: 0 for roles, 1 for balls, 2
            // for scenes.
            inventories = new List<InventoryItem>[]
            {
                Read<Role>("Role").ConvertAll(r => (InventoryItem)r), Read<InventoryItem>("Ball"), Read<InventoryItem>("Scene")
            };
        }

        public static List<T> Read<T>(string file) where T : new()
        {
            // Carriage returns are dropped and outer whitespace is trimmed, so Windows line ends
            // and a trailing newline add no empty row.
            string[] lines = Resources.Load<TextAsset>("Csv/" + file).text.Replace("\r", "").Trim().Split('\n');
            string[] head = lines[0].Split(',');
            List<T> list = new List<T>();
            for (int i = 1; i < lines.Length; i++)
            {
                // Cells are split on plain commas, so a value cannot contain a comma; a row with
                // fewer cells than the header throws an index exception.
                string[] cells = lines[i].Split(',');
                T row = new T();
                for (int j = 0; j < head.Length; j++)
                {
                    FieldInfo f = typeof(T).GetField(head[j]);
                    if (f == null)
                    {
                        // Columns with no matching public field are skipped.
                        continue;
                    }
                    if (f.FieldType == typeof(int[]))
                    {
                        f.SetValue(row, Array.ConvertAll(cells[j].Split('|'), int.Parse));
                    }
                    else
                    {
                        // The invariant culture keeps "2.5" parsing as the float 2.5 whatever the
                        // device locale.
                        f.SetValue(row, Convert.ChangeType(cells[j], f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                list.Add(row);
            }
            return list;
        }

        public static Team GetTeam(int teamId, int teamPlayerId)
        {
            Load();
            // Returns null when no row matches; the same holds for the other Find lookups here.
            return teams.Find(t => t.teamId == teamId && t.teamPlayerId == teamPlayerId);
        }

        public static RoleAttri GetRoleAttri(int id)
        {
            Load();
            return roleAttris.Find(r => r.id == id);
        }

        public static RoleActionAttri GetRoleActionAttri(int id)
        {
            Load();
            return roleActionAttris.Find(r => r.id == id);
        }

        /// <summary>
        /// 超过最高段位返回 null
        /// </summary>
        public static Rank GetRank(int id)
        {
            Load();
            return ranks.Find(r => r.id == id);
        }

        /// <summary>
        /// 经验达到的最高段位
        /// </summary>
        public static Rank GetRankByScore(int exp)
        {
            Load();
            // Relies on rows sorted by rankExp. With thresholds 0, 100 and 300, an exp of 150
            // gives the 100 row; an exp below every threshold gives null.
            return ranks.FindLast(r => r.rankExp <= exp);
        }

        public static InventoryItem GetInventory(E_InventoryType type, int id)
        {
            Load();
            return inventories[(int)type].Find(r => r.id == id);
        }

        public static Role GetRole(int id)
        {
            // The cast holds because the role list contains Role objects upcast in Load.
            return (Role)GetInventory(E_InventoryType.Role, id);
        }

        /// <summary>
        /// 这一类物品的 id，按表里的顺序
        /// </summary>
        public static List<int> GetInventoryKey(E_InventoryType type)
        {
            Load();
            // Builds a new list on each call; LocalDataManager treats index 0 as the default owned
            // and equipped item.
            return inventories[(int)type].ConvertAll(r => r.id);
        }

        public static int GetUnlockType(E_InventoryType type, int id)
        {
            // An unknown id makes GetInventory return null, so this line throws
            // NullReferenceException; GetUnlockNum does the same.
            return GetInventory(type, id).unlockType;
        }

        public static int GetUnlockNum(E_InventoryType type, int id)
        {
            return GetInventory(type, id).unlockNum;
        }
    }

    public class GlobalCsv
    {
        public int diaCountAD;
        static GlobalCsv global;

        public static GlobalCsv Get()
        {
            if (global == null)
            {
                // Only the first data row of Global is used.
                global = CsvUtils.Read<GlobalCsv>("Global")[0];
            }
            return global;
        }
    }
}
