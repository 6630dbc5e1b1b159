/*
 * Row types filled by CsvUtils.Read, which matches CSV header names to these public fields by
 * exact name, so renaming a field stops its column from loading.
 */
namespace _Scripts.CsvData
{
    /// <summary>
    /// 队伍表的一行：一个队伍里一个位置的玩家
    /// </summary>
    public class Team
    {
        public int teamId;
        public int teamPlayerId;
        /// <summary>
        /// AI 在四种局面下的状态：持球、本队持球、对方持球、球没人拿
        /// </summary>
        public int[] aiGroup;
        public int attriID;
        public int actionAttriID;
    }

    public class RoleAttri
    {
        public int id;
        public float speed;
    }

    public class RoleActionAttri
    {
        public int id;
    }

    public class Rank
    {
        public int id;
        public string stepName;
        public int rankExp;
        public int award;
        public int rankAdd;
    }

    /// <summary>
    /// 球和场景表的一行，也是角色表的基础
    /// </summary>
    public class InventoryItem
    {
        public int id;
        public string resource;
        public int unlockType;
        public int unlockNum;
    }

    /// <summary>
    /// CsvUtils stores these in the same list as balls and scenes, typed as InventoryItem, so
    /// GetRole casts them back.
    /// </summary>
    public class Role : InventoryItem
    {
        public int modelType;
        /// <summary>
        /// Read from a single cell of |-separated ints, for example "1|4|2".
        /// </summary>
        public int[] cheerAct;
        public int standAct;
    }
}
