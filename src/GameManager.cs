/*
 * Runs matches. StartGame clears old actors, sets up the mode, spawns both teams and enters the
 * Game state. While in that state, Update adds to gameTime and ends the game once the mode reports
 * it over. Dunks from Ball are recorded in StatusManager and handed to the mode. GameOver runs
 * when the final score dialog closes: it records the result, takes the fake rank and opens the
 * result panel. Ball and the host screen read the static Instance, State and actors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using _Scripts.CsvData;
using _Scripts.CsvDataUtil;
using _Scripts.UI._UIBase;

/// <summary>
/// 比赛的管理：开始和结束比赛、计时、进球、比赛结果
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public enum E_State { UI, Game, Half }
    public E_State State;

    /// <summary>
    /// 测试时 AI 不动
    /// </summary>
    public bool isTest;
    public ModeManager modeManager = new ModeManager();
    public FxManager fxManager = new FxManager();
    public FakeRankManager fakeRankManager;
    public StatusManager statusManager;
    public Transform shopRoot;
    //玩家的方向标记
    public GameObject dirObj;

    public float gameTime;
    public E_TeamType lastWinTeamType;
    //比赛开始时的段位和经验
    public Rank rankData;
    public int exp;
    //比赛结束前的排名
    public int currentRank;
    public int loseGameAddExp = 3;

    public List<Actor> actors = new List<Actor>();

    void Awake()
    {
        Instance = this;
        fakeRankManager = new FakeRankManager();
        statusManager = GetComponent<StatusManager>();
    }

    void Update()
    {
        if (State != E_State.Game)
        {
            return;
        }
        // Time counts only in the Game state, so gameTime pauses whenever State is UI or Half.
        gameTime += Time.deltaTime;
        if (modeManager.modeState.IsOver())
        {
            modeManager.modeState.EndGame();
        }
    }

    /// <summary>
    /// 没做完教学就是教学模式，否则是计时模式
    /// </summary>
    public void StartGame()
    {
        // Stopping first puts the state in UI and frees the ball while the actors are replaced.
        StopGame();
        foreach (Actor actor in actors)
        {
            // Old actors are destroyed, not just hidden, before the list is cleared.
            Destroy(actor.gameObject);
        }
        actors.Clear();
        modeManager.Init();
        LocalDataManager.SetLocalData(LocalDataType.FirstGame, true);
        exp = LocalDataManager.GetLocalData(LocalDataType.Exp);
        rankData = CsvUtils.GetRankByScore(exp);
        for (int i = 0; i < modeManager.modeState.playerNum; i++)
        {
            CreateActor(i);
        }
        for (int i = 0; i < modeManager.modeState.enemyNum; i++)
        {
            // Enemy ids always start at 3, so with two players and two enemies the ids are 0, 1, 3
            // and 4.
            CreateActor(3 + i);
        }
        State = E_State.Game;
    }

    /// <summary>
    /// 0-2 是自己队，3-5 是对方；0 是玩家
    /// </summary>
    void CreateActor(int actorId)
    {
        bool isEnemy = actorId >= 3;
        // Every actor, enemy or not, uses the role picked in the inventory. Only the skin tells
        // the teams apart.
        Role role = CsvUtils.GetRole(LocalDataManager.GetInventoryId(E_InventoryType.Role));
        GameObject obj = Instantiate(Resources.Load("Actor/" + role.resource)) as GameObject;
        obj.name = "Actor" + actorId;
        SetActorSkin(obj, isEnemy);
        Actor actor = obj.AddComponent<Actor>();
        actor.actorId = actorId;
        actor.teamId = isEnemy ? 2 : 1;
        // Gives the index within the team, so id 4 becomes 1.
        actor.teamPlayerId = actorId % 3;
        actor.teamType = isEnemy ? E_TeamType.Enmey : E_TeamType.Player;
        // Only id 0 is the user's player.
        actor.actorType = actorId == 0 ? E_ActorType.MyPlayer : E_ActorType.AIPlayer;
        actor.Init();
        actor.ResetPos(true);
        actors.Add(actor);
    }

    /// <summary>
    /// 离开比赛界面
    /// </summary>
    public void StopGame()
    {
        State = E_State.UI;
        HideAllActor();
        dirObj.SetActive(false);
        Ball.Instance.ResetBall();
    }

    public void HideAllActor()
    {
        foreach (Actor actor in actors)
        {
            actor.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Puts every actor back through ResetHalf, frees the ball and resumes play.
    /// </summary>
    public void ResetGame()
    {
        foreach (Actor actor in actors)
        {
            actor.ResetHalf();
        }
        Ball.Instance.ResetBall();
        State = E_State.Game;
    }

    /// <summary>
    /// 扣篮：本队得分和玩家得分记下来，再交给模式
    /// </summary>
    public void Dunk(Actor actor)
    {
        if (actor.teamType == E_TeamType.Player)
        {
            statusManager.StatusScore();
        }
        // A dunk by actor 0 counts for both the team score and the player's own score.
        if (actor.actorType == E_ActorType.MyPlayer)
        {
            statusManager.StatusScorePlayer();
        }
        modeManager.modeState.EndDunk(actor);
    }

    /// <summary>
    /// 关掉最后的比分以后：记下结果，打开结算界面
    /// </summary>
    public void GameOver(bool isWin)
    {
        exp = LocalDataManager.GetLocalData(LocalDataType.Exp);
        // serverTime is the current hour count minus the one stored at first use. For example,
        // stored 1000 and now 1005 gives 5.
        fakeRankManager.GetRankList((int)(DateTime.Now.Ticks / HelpUtil.rankRefreshTime) - LocalDataManager.GetLocalData(LocalDataType.RankTime));
        // The rank is taken before the status calls below, so it uses saved Exp as it stood before
        // them.
        currentRank = fakeRankManager.GetPlayerRank();
        statusManager.StatusWin(isWin);
        statusManager.StatusGame();
        statusManager.ResultGame(isWin);
        ResultPanel.rp.gameObject.SetActive(true);
        ShellManager.Instance.dialogResult.Show();
        ShellManager.Instance.dialogResult.Set(isWin);
    }

    public void SetActorSkin(GameObject obj, bool isEnemy)
    {
        Material skin = Resources.Load<Material>(isEnemy ? "Skin/Enemy" : "Skin/Player");
        // One material is applied to all renderers, inactive ones included.
        foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true))
        {
            r.material = skin;
        }
    }
}
