/*
 * Set stores the result and the retry callback, and hides the retry button when there is no
 * callback. Retry closes the dialog, then calls the callback. Closing the dialog ends the game
 * through GameManager.GameOver.
 */
using System;
using UnityEngine.UI;
using _Scripts.UI._UIBase;

/// <summary>
/// 最后的比分；重试按钮只在有 retry 时显示，关闭就结束比赛
/// </summary>
public class DialogScore : UIDialog
{
    public Text labelScore;
    public Button retryBtn;

    bool isWin;
    Action retry;

    public void Set(bool _isWin, Action _retry, int score0, int score1)
    {
        isWin = _isWin;
        retry = _retry;
        labelScore.text = (isWin ? "胜利 " : "失败 ") + score0 + " : " + score1;
        retryBtn.gameObject.SetActive(retry != null);
    }

    public void RetryAction()
    {
        Close();
        retry();
    }

    public override void CloseAction()
    {
        Close();
        GameManager.Instance.GameOver(isWin);
    }
}
