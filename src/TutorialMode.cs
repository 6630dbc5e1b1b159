/*
 * Runs a two-step tutorial, with progress kept in modeManager.tutorNum so it outlives each Init.
 * Init sets one player and no enemies for step 0 and one against one for step 1, leaving the
 * counts unchanged from step 2 on. Each player dunk advances the step, and reaching 2 marks the
 * tutorial done. IsOver always returns false, and each dunk re-enters the game menu.
 */
using UnityEngine;
using _Scripts.UI._UIBase;

public class TutorialMode : ModeState
{
    int tutorNum = 0;
    public override void EndDunk(Actor actor)
    {
        if(actor.teamType==E_TeamType.Player)
        {
            GameManager.Instance.modeManager.tutorNum++;
            if (GameManager.Instance.modeManager.tutorNum >= 2)
            {
                //标记教学完
                LocalDataManager.SetLocalData(LocalDataType.Tutor, true);
            }

        }
        ShellManager.Instance.menuMap[E_MenuType.GameMenu].OnEnter();
    }

    public override bool IsOver()
    {
        return false;
    }
    public override bool IsWinner(E_TeamType team)
    {
        return true;
    }
    public override void EndGame()
    {
    }
    public override void Init()
    {
        tutorNum = GameManager.Instance.modeManager.tutorNum;

        if(tutorNum==0)
        {
            playerNum = 1;
            enemyNum = 0;
        }
        else if(tutorNum==1)
        {
            //两个人
            playerNum = 1;
            enemyNum = 1;
        }
    }

    public override int GetLevel()
    {
        return 1;
    }
}
