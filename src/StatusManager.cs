/*
 * Records match statistics in LocalDataManager and feeds the new totals to UnlockManager. Each
 * counter method reads a stored value, changes it and writes it back. For unlockable stats, it
 * then passes the new total so items tied to that count can unlock.
 */
using UnityEngine;

public class StatusManager : MonoBehaviour
{
    /// <summary>
    /// Adds rankAdd on a win or loseGameAddExp on a loss to the stored exp, flags the rank reached
    /// and passes the new exp total to the exp unlock. It then counts the rank refresh periods
    /// passed since the stored RankTime by dividing the current tick count by rankRefreshTime. That
    /// count goes to the fake rank manager, and the player's resulting rank drives the rank unlock.
    /// </summary>
    public void ResultGame(bool isWin)
    {
        //fake rank update
        int currentExp = LocalDataManager.GetLocalData(LocalDataType.Exp);
        if (isWin)
            currentExp += GameManager.Instance.rankData.rankAdd;
        else
            currentExp += GameManager.Instance.loseGameAddExp;
        LocalDataManager.SetLocalData(LocalDataType.Exp, currentExp);
        FlurryRank();
        UnlockManager.Instance.Unlock(E_UnlockType.Exp, currentExp);
        //排名
        int checktime = (int)(System.DateTime.Now.Ticks / HelpUtil.rankRefreshTime) - LocalDataManager.GetLocalData(LocalDataType.RankTime);
        GameManager.Instance.fakeRankManager.GetRankList(checktime);
        int currentRank = GameManager.Instance.fakeRankManager.GetPlayerRank();
        UnlockManager.Instance.Unlock(E_UnlockType.Rank, currentRank);
    }
    public void StatusScore()
    {
        int currentScore = LocalDataManager.GetLocalData(LocalDataType.Score);
        currentScore += 1;
        LocalDataManager.SetLocalData(LocalDataType.Score, currentScore);
        UnlockManager.Instance.Unlock(E_UnlockType.Score, currentScore);
    }
    /// <summary>
    /// Counts player scores but, unlike StatusScore, unlocks nothing.
    /// </summary>
    public void StatusScorePlayer()
    {
        int currentScore = LocalDataManager.GetLocalData(LocalDataType.ScoreByPlayer);
        currentScore += 1;
        LocalDataManager.SetLocalData(LocalDataType.ScoreByPlayer, currentScore);
    }
    /// <summary>
    /// A win raises total wins and the streak, and raises MaxStreak when the streak beats it; a
    /// loss resets the streak to 0 and leaves MaxStreak as it is.
    /// </summary>
    public void StatusWin(bool isWin)
    {
        if (isWin)
        {
            int currentWin = LocalDataManager.GetLocalData(LocalDataType.Win);
            currentWin += 1;
            LocalDataManager.SetLocalData(LocalDataType.Win, currentWin);
            //唯一解锁条件
            UnlockManager.Instance.Unlock(E_UnlockType.Win, currentWin);
            //连胜
            int winStreak = LocalDataManager.GetLocalData(LocalDataType.WinStreak);
            winStreak += 1;
            LocalDataManager.SetLocalData(LocalDataType.WinStreak, winStreak);
            //最大连胜
            int max = LocalDataManager.GetLocalData(LocalDataType.MaxStreak);
            if(winStreak>max)
                LocalDataManager.SetLocalData(LocalDataType.MaxStreak, winStreak);
        }
        else
        {
            LocalDataManager.SetLocalData(LocalDataType.WinStreak, 0);
        }
    }

    public void StatusGame()
    {
        int currentGame = LocalDataManager.GetLocalData(LocalDataType.Game);
        LocalDataManager.SetLocalData(LocalDataType.Game, currentGame + 1);
    }
    /// <summary>
    /// Looks up the rank for the current exp and sets its flag key, RankFlag followed by the rank
    /// id, to 1 the first time that rank is reached.
    /// </summary>
    public void FlurryRank()
    {
        //rank
        _Scripts.CsvData.Rank rank = _Scripts.CsvDataUtil.CsvUtils.GetRankByScore(LocalDataManager.GetLocalData(LocalDataType.Exp));
        if (LocalDataManager.GetLocalData(LocalDataType.RankFlag + rank.id.ToString()) == 0)
        {
            LocalDataManager.SetLocalData(LocalDataType.RankFlag + rank.id.ToString(), 1);
        }
    }
}
