/*
 * Sequence step that destroys its whole GameObject, runner included, when CheckCondition passes.
 * Unity defers Destroy to the end of the frame, so the step still marks itself complete.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Conditions/Remove Trigger", 5001)]
    public class ConditionalRemoveTrigger : CaraConditionalBase
    {
        public override void Execute()
        {
            _complete = false;

            if (CheckCondition())
            {
                Destroy(gameObject);
            }

            _complete = true;
        }
    }
}
