/*
 * Keeps one born effect per slot, 0 to 5. Each is created from Resources on first show, placed at
 * that slot's PointManager position, and switched on or off.
 */
using UnityEngine;

/// <summary>
/// 站位上的出生特效
/// </summary>
public class FxManager
{
    GameObject[] bornFx = new GameObject[6];

    public void ShowBornFx(int id)
    {
        if (bornFx[id] == null)
        {
            bornFx[id] = Object.Instantiate(Resources.Load("Fx/effect_born")) as GameObject;
        }
        bornFx[id].transform.position = PointManager.Instance.getPos(id);
        bornFx[id].SetActive(true);
    }

    public void HideBornInFx(int id)
    {
        if (bornFx[id] != null)
        {
            bornFx[id].SetActive(false);
        }
    }
}
