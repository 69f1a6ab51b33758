/*
 * Sequence step that writes StateValue into States.Values at StateID only when CheckCondition
 * returns true. Either way it completes at once, so a failed condition never stalls the sequence.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Conditions/Change State", 5004)]
    public class ConditionalChangeState : CaraConditionalBase
    {
        /// <summary>Сменить состояние на новое</summary>

        public int StateID;
        public bool StateValue;

        public override void Execute()
        {
            if (CheckCondition())
            {
                BRATENO.System.States.Values[StateID] = StateValue;
            }
            _complete = true;
        }
    }
}
