/*
 * Runs a timed match split into gameTypeNum rounds of length gameTypeTime, counting dunks per
 * team. IsOver reports when gameTime passes the limit. EndGame then advances the round and either
 * resets the clock for the next one or, after the last round, shows the final score.
 */
using _Scripts.UI;
using _Scripts.UI._UIBase;
using UnityEngine;

//计时模式
public class TimeMode : ModeState
{
    //time
    float startTime;
    //times
    int quarter = 0;

    int score0 = 0;
    int score1 = 0;

    /// <summary>
    /// isOver stops IsOver from reporting again after EndGame, until a reset or retry clears it.
    /// </summary>
    bool isOver = false;
    bool isLastThree = false;

    public override void EndDunk(Actor actor)
    {
        GameManager.Instance.State = GameManager.E_State.Half;

        if (actor.teamType == E_TeamType.Player)
        {
            score0++;
        }
        else
        {
            score1++;
        }
        (ShellManager.Instance.activeMenu as GameMenu).SetTimeScore(score0, score1);
        ShellManager.Instance.ShowDialogScoreInGame(GameManager.Instance.ResetGame, score0, score1);
    }

    public override bool IsOver()
    {
        // The countdown sound plays once per round, when less than 3 of the limit remains.
        if (gameTypeTime-GameManager.Instance.gameTime < 3 && (!isLastThree))
        {
            isLastThree = true;
            AudioManager.Instance.PlaySound(SoundIds.Game_timeOut);
            Debug.Log("last 3 sec");
        }

        if (GameManager.Instance.gameTime > gameTypeTime && !isOver)
            return true;
        return false;
    }

    public override bool IsWinner(E_TeamType team)
    {
        return true;
    }

    public override void EndGame()
    {
        // Calls after the last round are ignored.
        if (quarter >= gameTypeNum)
            return;
        isOver = true;
        quarter++;

        if (quarter == gameTypeNum)
        {
            GameManager.Instance.State = GameManager.E_State.Half;
            //show score
            if (score0 > score1)
            {
                GameManager.Instance.lastWinTeamType = E_TeamType.Player;
                ShellManager.Instance.ShowDialogScore(true, null, score0, score1);
            }
            else
            {
                GameManager.Instance.lastWinTeamType = E_TeamType.Enmey;
                ShellManager.Instance.ShowDialogScore(false, RetryAction, score0, score1);
            }
        }
        else
        {
            //每次结束就继续
            GameManager.Instance.State = GameManager.E_State.Half;
            Reset();
        }
    }
    void RetryAction()
    {
        isOver = false;
        isLastThree = false;

        // Retry undoes the final round and sets the clock back 30 while keeping the scores; for
        // example, a clock at 90.5 with a limit of 90 restarts at 60.5.
        quarter--;
        GameManager.Instance.gameTime -= 30;
        GameManager.Instance.ResetGame();
        Time.timeScale = 1;
    }

    void Reset()
    {
        GameManager.Instance.ResetGame();

        GameManager.Instance.gameTime = 0;
        Time.timeScale = 1;
        isOver = false;
        isLastThree = false;

    }

    public override void Init()
    {
        GameManager.Instance.gameTime = 0;
        quarter = 0;
        score0 = 0;
        score1 = 0;
        isOver = false;
        isLastThree = false;
    }

    public override int GetLevel()
    {
        return 1;
    }
}
