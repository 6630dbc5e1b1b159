/*
 * Entering plays the game music and starts the match, then zeroes the score label; exiting undoes
 * both. Each frame, the time label shows the mode's match length minus GameManager's elapsed game
 * time.
 */
using UnityEngine;

namespace _Scripts.UI
{
    /// <summary>
    /// 比赛界面：进入开始比赛，离开结束比赛，显示剩余时间和比分
    /// </summary>
    public class GameMenu : _UIBase.ShellMenu
    {
        public UILabel labelTime;
        public UILabel labelScore;

        public override void OnEnter()
        {
            base.OnEnter();
            AudioManager.Instance.PlaySound(SoundIds.Bgm_game);
            GameManager.Instance.StartGame();
            SetTimeScore(0, 0);
        }

        public override void OnExit()
        {
            base.OnExit();
            AudioManager.Instance.StopSound(SoundIds.Bgm_game);
            GameManager.Instance.StopGame();
        }

        public void SetTimeScore(int score0, int score1)
        {
            // Only the score label is set; the time label is updated in Update.
            labelScore.text = score0 + " : " + score1;
        }

        void Update()
        {
            float left = GameManager.Instance.modeManager.modeState.gameTypeTime - GameManager.Instance.gameTime;
            // Rounded up and floored at zero, so 59.2 seconds left shows 60 and overrun time shows
            // 0.
            labelTime.text = Mathf.CeilToInt(Mathf.Max(left, 0)).ToString();
        }
    }
}
