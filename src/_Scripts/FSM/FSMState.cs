/*
 * AI movement states. Each computes a unit x/z direction through the shared To helper, toward the
 * attacked basket, the ball or the defended basket. GetStateID picks which state applies from the
 * game state, who holds the ball and the given aiGroup.
 */
using UnityEngine;

namespace _Scripts.FSM
{
    public abstract class FSMState
    {
        protected Actor actor;

        protected FSMState(Actor actor)
        {
            this.actor = actor;
        }

        /// <summary>
        /// 比赛外是 Non；比赛中按 aiGroup 取：持球、本队持球、对方持球、球没人拿
        /// </summary>
        public StateID GetStateID(E_TeamType team, E_TeamType ballTeam, bool isCatcher, int[] aiGroup)
        {
            if (GameManager.Instance.State != GameManager.E_State.Game)
            {
                return StateID.Non;
            }
            // isCatcher is checked first, so a catcher gets index 0 even with no holder.
            // Otherwise: 3 with no holder, 1 when the actor's own team has the ball, 2 otherwise.
            // For example, an opponent holding the ball gives aiGroup[2].
            int situation = isCatcher ? 0 : Ball.Instance.holder == null ? 3 : team == ballTeam ? 1 : 2;
            return (StateID)aiGroup[situation];
        }

        /// <summary>
        /// x/z 平面上的单位方向，到了就是零
        /// </summary>
        public abstract Vector2 GetDirection();

        protected Vector2 To(Vector3 target)
        {
            Vector3 d = target - actor.transform.position;
            // Within 1 unit (squared flat distance under 1) this gives zero; otherwise only the x
            // and z components set the direction.
            return d.Flat().sqrMagnitude < 1 ? Vector2.zero : new Vector2(d.x, d.z).normalized;
        }

        /// <summary>
        /// 自己队进攻 z = +25 的篮筐，对方进攻 -25
        /// </summary>
        protected Vector3 Basket(bool isAttack)
        {
            // The player team attacking, or the other team defending, gives +25; for example, an
            // enemy actor with isAttack false heads to z = +25.
            return new Vector3(0, 0, (actor.teamType == E_TeamType.Player) == isAttack ? 25 : -25);
        }
    }

    public class AttackState : FSMState
    {
        public AttackState(Actor actor) : base(actor)
        {
        }

        public override Vector2 GetDirection()
        {
            return To(Basket(true));
        }
    }

    public class ChaseState : FSMState
    {
        public ChaseState(Actor actor) : base(actor)
        {
        }

        public override Vector2 GetDirection()
        {
            return To(Ball.Instance.transform.position);
        }
    }

    public class DefendState : FSMState
    {
        public DefendState(Actor actor) : base(actor)
        {
        }

        public override Vector2 GetDirection()
        {
            return To(Basket(false));
        }
    }
}
