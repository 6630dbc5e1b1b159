/*
 * Runs the ball during play. While free, it goes to the first actor in the list within reach, and
 * that actor is set to Hold. While held, it rides one unit above the holder. When the holder comes
 * within reach of the attacking basket, it is freed and the dunk is reported to GameManager.
 */
using UnityEngine;

/// <summary>
/// 球：没人拿时第一个够得着的人接住，跟着持球人；持球人到了进攻的篮下就扣篮
/// </summary>
public class Ball : MonoBehaviour
{
    public static Ball Instance;
    //持球人的队伍
    public E_TeamType teamType;
    public Actor holder;

    const float reach = 2f;
    const float basketZ = 25f;

    void Awake()
    {
        Instance = this;
    }

    public bool IsBallCatcher(Actor actor)
    {
        return holder == actor;
    }

    public void ResetBall()
    {
        holder = null;
        transform.position = Vector3.zero;
    }

    void Update()
    {
        if (GameManager.Instance.State != GameManager.E_State.Game)
        {
            return;
        }
        if (holder == null)
        {
            foreach (Actor actor in GameManager.Instance.actors)
            {
                // Compared against reach squared, 4.
                if (actor.SqrDisTarget(transform.position.Flat()) < reach * reach)
                {
                    holder = actor;
                    teamType = actor.teamType;
                    actor.MoveType = E_MoveType.Hold;
                    break;
                }
            }
            return;
        }
        transform.position = holder.transform.position + Vector3.up;
        // The player team attacks z = 25 and the enemy team z = -25.
        Vector3 basket = new Vector3(0, 0, holder.teamType == E_TeamType.Player ? basketZ : -basketZ);
        if (holder.SqrDisTarget(basket) < reach * reach)
        {
            Actor dunker = holder;
            // The holder is cleared first so the ball is already free when Dunk runs.
            holder = null;
            GameManager.Instance.Dunk(dunker);
        }
    }
}
