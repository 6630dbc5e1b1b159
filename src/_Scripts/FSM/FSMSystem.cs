/*
 * Holds one instance of each AI state per actor, keyed by StateID, with Chase as the starting
 * state; Non has no entry, so looking it up throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace _Scripts.FSM
{
    public enum StateID { Non, Attack, Chase, Defend }

    public class FSMSystem
    {
        public FSMState State;
        public Dictionary<StateID, FSMState> States = new Dictionary<StateID, FSMState>();

        public void Init(Actor actor)
        {
            States[StateID.Attack] = new AttackState(actor);
            States[StateID.Chase] = new ChaseState(actor);
            States[StateID.Defend] = new DefendState(actor);
            State = States[StateID.Chase];
        }
    }
}
