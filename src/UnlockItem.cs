/*
 * Plays a two-step unlock effect. Show restarts this object's UITweener and shows the lock object.
 * One second later, Update swaps in the unlock object. After another second, it turns the lock
 * object off again.
 */
using UnityEngine;

public class UnlockItem : MonoBehaviour
{
    /// <summary>
    /// lock物体
    /// </summary>
    public GameObject lockObj;
    /// <summary>
    /// unlock物体
    /// </summary>
    public GameObject unlockObj;
    /// <summary>
    /// 是否开始倒计时
    /// </summary>
    bool isShow;
    /// <summary>
    /// lockl物体是否隐藏
    /// </summary>
    bool isHide;
    /// <summary>
    /// 显示计时
    /// </summary>
    float fTime;
    /// <summary>
    /// 显示unlcok物体
    /// </summary>
    public void Show()
    {
        UITweener tweener = GetComponent<UITweener>();
        tweener.ResetToBeginning();
        tweener.PlayForward();

        lockObj.SetActive(true);
        unlockObj.SetActive(false);

        isShow = true;
        // Uses realtimeSinceStartup, so the one-second delays ignore Time.timeScale and still run
        // while the game is paused.
        fTime = Time.realtimeSinceStartup + 1;
    }

    public void Update()
    {
        //倒计时结束，隐藏lock物体
        if (isShow && fTime < Time.realtimeSinceStartup)
        {
            isShow = false;
            isHide = true;
            lockObj.SetActive(false);
            unlockObj.SetActive(true);
            // Starts the second one-second wait, which ends the effect through the isHide branch
            // below.
            fTime = Time.realtimeSinceStartup + 1;
        }

        //倒计时结束，隐藏lock物体
        if (isHide && fTime < Time.realtimeSinceStartup)
        {
            isHide = false;
            lockObj.SetActive(false);
        }
    }
}
