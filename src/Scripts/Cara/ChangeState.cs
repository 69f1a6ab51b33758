/*
 * Sequence step that writes StateValue into the shared States.Values slot at StateID and finishes
 * at once; StateID must be a valid index of that array.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Change State", 6102)]
    public class ChangeState : CaraBase
    {
        /// <summary>Сменить состояние на новое</summary>

        public int StateID;
        public bool StateValue;

        public override void Execute()
        {
            BRATENO.System.States.Values[StateID] = StateValue;
            _complete = true;
        }
    }
}
