/*
 * Shows one background per scene id. Every cached background is hidden first. The one for the id
 * is then shown; on first use it is loaded from Bg/<resource of that scene's inventory row> and
 * parented here.
 */
using System.Collections.Generic;
using UnityEngine;
using _Scripts.CsvDataUtil;

/// <summary>
/// 场景背景 Bg/resource，同时只显示一个
/// </summary>
public class BgManager : MonoBehaviour
{
    public static BgManager Instance;
    Dictionary<int, GameObject> bgs = new Dictionary<int, GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public void Show(int sceneId)
    {
        foreach (GameObject bg in bgs.Values)
        {
            bg.SetActive(false);
        }
        if (!bgs.ContainsKey(sceneId))
        {
            GameObject bg = Instantiate(Resources.Load("Bg/" + CsvUtils.GetInventory(E_InventoryType.Scene, sceneId).resource)) as GameObject;
            bg.transform.parent = transform;
            bgs[sceneId] = bg;
        }
        bgs[sceneId].SetActive(true);
    }
}
