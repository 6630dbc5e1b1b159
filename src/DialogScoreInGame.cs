/*
 * Shows the score after a goal. It closes itself 1.5 seconds later and then calls the given
 * callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using _Scripts.UI._UIBase;

/// <summary>
/// 进球后的比分，显示一会自己关掉
/// </summary>
public class DialogScoreInGame : UIDialog
{
    public Text labelScore;

    public void Set(Action done, int score0, int score1)
    {
        labelScore.text = score0 + " : " + score1;
        StartCoroutine(AutoClose(done));
    }

    IEnumerator AutoClose(Action done)
    {
        yield return new WaitForSeconds(1.5f);
        Close();
        done();
    }
}
