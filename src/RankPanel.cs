/*
 * Fills a looping scroll list with leaderboard rows. Set fetches the list and the player's rank,
 * creates a pool of ten rows once, and hands row filling to OnUpdateItem through UIWrapContent.
 * The scroll indices run from 0 down to a negative minimum and are negated back into row numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : MonoBehaviour
{
    public GameObject wrapContent;
    private int firstRank;
    private GameObject _prefab;
    private List<RankNode> nowList;
    private bool isTop100; private RankNode outNode;
    private int currentRank;
    private GameObject[] loopItemArry;



    void Start()
    {
    }
    void Update()
    {

    }
    public void Set()
    {
        // The list is keyed by the current tick count divided by rankRefreshTime, minus the stored
        // RankTime, cast to int.
        nowList = GameManager.Instance.fakeRankManager.GetRankList((int)(DateTime.Now.Ticks / HelpUtil.rankRefreshTime) - LocalDataManager.GetLocalData(LocalDataType.RankTime));
        currentRank = GameManager.Instance.fakeRankManager.GetPlayerRank();
        // Rank 100 still counts as inside the top 100.
        isTop100 = currentRank <= 100;
        // A single scratch node, reused for every marker and placeholder row.
        outNode = new RankNode();
        if (loopItemArry == null)
        {
            SetItem();
        }
        // Top 100 rows; outside it, also the marker row and 50 rows around the player.
        UIWrapContent wrap = wrapContent.GetComponent<UIWrapContent>();
        wrap.minIndex = isTop100 ? -99 : -150;
        wrap.maxIndex = 0;
        wrap.onInitializeItem = OnUpdateItem;
        wrap.SortBasedOnScrollMovement();
    }

    void SetItem()
    {
        loopItemArry = new GameObject[10];
        _prefab = Resources.Load("UI/Item/RankItem") as GameObject;
        for (int i = 0; i < 10; i++)
        {
            loopItemArry[i] = GameObject.Instantiate(_prefab);
            loopItemArry[i].transform.parent = wrapContent.transform;
            loopItemArry[i].transform.localScale = Vector3.one;
            loopItemArry[i].transform.localPosition = Vector3.zero;
            loopItemArry[i].name = "Item_" + i;
        }
    }

    /// <summary>
    /// Both branches read nowList[0..99] directly, so the list needs at least 100 entries.
    /// </summary>
    void OnUpdateItem(GameObject go, int index, int realIndex)
    {
        realIndex = -realIndex;

        if (isTop100)
        {
            go.GetComponent<RankItem>().Set(realIndex, nowList[realIndex], true);
        }
        else
        {
            if (realIndex < 100)
            {
                go.GetComponent<RankItem>().Set(realIndex, nowList[realIndex], true);
            }
            else if (realIndex == 100)
            {

                // The marker shows the rank 25 places above the player minus 100. For example,
                // rank 300 gives 175.
                outNode.id = currentRank - 100 - 25;
                go.GetComponent<RankItem>().Set(realIndex, outNode, false);
            }
            else
            {
                // Rows 101 to 150 cover 50 ranks starting 25 above the player. With rank 300, row
                // 101 maps to 274 and row 150 to 323.
                int num = realIndex - 101 + currentRank - 25;
                // Past the end of the list, a placeholder with score 0 is shown instead.
                if (num >= nowList.Count)
                {
                    outNode.id = realIndex + currentRank - 25;
                    outNode.score = 0;
                    go.GetComponent<RankItem>().Set(num, outNode, true);
                }
                else
                {
                    go.GetComponent<RankItem>().Set(num, nowList[num], true);
                }
            }
        }
    }



}
