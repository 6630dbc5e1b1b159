/// <summary>
/// Base for a game mode: match seconds, period count and team sizes, plus abstract hooks for dunks,
/// ending, winners and level.
/// </summary>
public abstract class ModeState
{
    //比赛时间（秒）和节数
    public float gameTypeTime = 60;
    public int gameTypeNum = 1;
    //双方人数
    public int playerNum = 3;
    public int enemyNum = 3;

    public abstract void EndDunk(Actor actor);
    public abstract bool IsOver();
    public abstract bool IsWinner(E_TeamType team);
    public abstract void EndGame();
    public abstract void Init();
    public abstract int GetLevel();
}
