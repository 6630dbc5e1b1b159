/*
 * Builds a made-up leaderboard of 300 fake entries plus the player's entry, sorted highest first.
 * Fake scores come from a Random seeded by id, so each id always gets the same base and growth.
 * The player's rank is read from the last list built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 假的排行榜：几百个假玩家，分数按 id 固定，随 serverTime 增长；再加上玩家自己
/// </summary>
public class FakeRankManager
{
    const int fakeCount = 300;
    List<RankNode> list = new List<RankNode>();
    RankNode playerNode;

    public FakeRankManager()
    {
        // 第一次用的时候记下时间，serverTime 从这时算起
        if (!PlayerPrefs.HasKey(LocalDataType.RankTime.ToString()))
        {
            // Stores the hour count. GameManager subtracts it from the current hour count to get
            // serverTime.
            LocalDataManager.SetLocalData(LocalDataType.RankTime, (int)(DateTime.Now.Ticks / HelpUtil.rankRefreshTime));
        }
    }

    /// <summary>
    /// 分数高的在前
    /// </summary>
    public List<RankNode> GetRankList(int serverTime)
    {
        list = new List<RankNode>();
        for (int id = 1; id <= fakeCount; id++)
        {
            System.Random random = new System.Random(id);
            // The base is -40 to 399, and growth is 0, 1 or 2 points per hour. At serverTime 10, a
            // growth of 2 adds 20.
            list.Add(new RankNode { id = id, score = random.Next(-40, 400) + random.Next(0, 3) * serverTime });
        }
        playerNode = new RankNode
        {
            id = LocalDataManager.GetLocalData(LocalDataType.RankFirst, 0),
            score = LocalDataManager.GetLocalData(LocalDataType.Exp, 0)
        };
        list.Add(playerNode);
        list.Sort((a, b) => b.score.CompareTo(a.score));
        return list;
    }

    /// <summary>
    /// 玩家的名次，从 1 开始
    /// </summary>
    public int GetPlayerRank()
    {
        // Finds the player node by reference in the last sorted list. Before any GetRankList call,
        // this gives 0.
        return list.IndexOf(playerNode) + 1;
    }

    public string GetNameById(int id)
    {
        return "玩家" + id;
    }
}
