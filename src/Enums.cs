/// <summary>
/// Shared enums for teams, actor kinds, movement states, inventory kinds, unlock conditions, modes,
/// UI states, sound ids and saved-data keys.
/// </summary>
public enum E_TeamType { Player, Enmey }

public enum E_ActorType { MyPlayer, AIPlayer }

/// <summary>
/// AnimatorController plays animator states named exactly like these values.
/// </summary>
public enum E_MoveType { Idle, Runing, Sprinting, Hold, Bump }

public enum E_InventoryType { Role = 0, Ball = 1, Scene = 2 }

public enum E_UnlockType { Money, Steal, Bump, Score, Win, Exp, Rank }

public enum E_ModeStateType { Tutorial, Time }

public enum UIState { MainUI, ShopUI, GameUI }

public enum SoundIds { Ui_click, Ui_open, Bgm_ui, Bgm_game, Bgm_gameover, Game_win, Game_lose, Game_timeOut }

/// <summary>
/// 本地存储的键，枚举名就是 PlayerPrefs 的键
/// </summary>
public enum LocalDataType
{
    Money, Exp, Sound, Vibrating, Tutor, FirstGame, VideoTime,
    Win, WinStreak, MaxStreak, Game, Score, ScoreByPlayer, Steal, Bump, FiveWin,
    RankFirst, RankTime, RankFlag, NewRole, NewBall, NewScene
}
