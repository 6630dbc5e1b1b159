/*
 * Feeds direction-controller events into actor movement. Init copies the role's speed into the
 * bump controller and subscribes; after that, input sets speed, run or idle state and run effects.
 */
using UnityEngine;

/// <summary>
/// 把方向控制器的输入交给角色：有方向就跑，松开就停；被撞的时候不改状态
/// </summary>
public class MoveController : MonoBehaviour
{
    Actor actor;

    void Awake()
    {
        actor = GetComponent<Actor>();
    }

    public void Init()
    {
        actor.bumpController.maxSpeed = actor.roleAttri.speed;
        // Init subscribes without unsubscribing, so calling it twice handles each event twice.
        actor.directionController.OnDirectionReceived += OnDirectionReceived;
        actor.directionController.OnInputUp += OnInputUp;
    }

    void OnDirectionReceived(Vector2 dir)
    {
        actor.SetMaxSpeed(dir);
        // A bumped actor keeps its Bump state; only its speed and run effect change here.
        if (actor.MoveType != E_MoveType.Bump)
        {
            actor.MoveType = E_MoveType.Runing;
        }
        actor.SetRunFx();
    }

    void OnInputUp(Vector2 dir)
    {
        actor.SetMinSpeed(dir);
        if (actor.MoveType != E_MoveType.Bump)
        {
            actor.MoveType = E_MoveType.Idle;
        }
        actor.HideRunFx();
    }

    /// <summary>
    /// 停下
    /// </summary>
    public void ResetInit()
    {
        actor.SetMinSpeed(Vector2.zero);
        actor.bumpController.speed = 0;
        actor.bumpController.bumpSpeed = 0;
    }
}
