/*
 * Picks the movement direction for an AI-controlled actor by asking a state machine which state
 * fits the current situation. It then pushes that state's direction, kept off the pitch edges, to
 * the base DirectionController. Init must run before GetDirection, because the state machine is
 * only created there.
 */
using UnityEngine;
using _Scripts.FSM;

public class AIDirection : DirectionController
{
    Actor actor;
    FSMSystem fsm;
    Ball ball;

    float changeTime;
    float changeX;
    void Awake()
    {
        actor = GetComponent<Actor>();
        ball = Ball.Instance;
    }

    /// <summary>
    /// Checks one step ahead on each axis and reverses it if the step would enter the 15-unit
    /// margin. The pitch's z axis is matched with dir.y. For example, with sizeX 50, x 34.5 and
    /// dir.x 1, the sum 35.5 is past 35, so dir.x becomes -1.
    /// </summary>
    private void ClampDirectionInPitch(ref Vector2 dir)
    {
        if (actor.transform.position.x + dir.x > HelpUtil.sizeX - 15f)
        {
            dir.x = -1;
        }
        if (actor.transform.position.x + dir.x < -HelpUtil.sizeX + 15f)
        {
            dir.x = 1;
        }

        if (actor.transform.position.z + dir.y > HelpUtil.sizeY - 15f)
        {
            dir.y = -1;
        }
        if (actor.transform.position.z + dir.y < -HelpUtil.sizeY + 15f)
        {
            dir.y = 1;
        }
    }

    protected override void GetDirection()
    {
        if (GameManager.Instance.isTest)
        {
            return;
        }

        // The current state decides whether to switch, using both teams, whether this actor holds
        // the ball, and its AI group. Non means no direction is sent this tick.
        StateID stateId = fsm.State.GetStateID(
            actor.teamType, ball.teamType, ball.IsBallCatcher(actor), actor.aiGroup);

        if (stateId != StateID.Non)
        {
            fsm.State = fsm.States[stateId];

            Vector2 dir = fsm.State.GetDirection();
            ClampDirectionInPitch(ref dir);
            OnDirectionReceived(dir);
        }
    }

    /// <summary>
    /// Actor.Init calls this right after AddComponent, and Awake has already run at that point, so
    /// actor is set before the state machine receives it.
    /// </summary>
    public void Init()
    {
        fsm = new FSMSystem();

        fsm.Init(actor);
    }
}
