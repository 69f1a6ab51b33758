/*
 * Sequence step that writes ItemValue into Items.Values at ItemID only when CheckCondition returns
 * true. Either way it completes at once, so a failed condition never stalls the sequence.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Conditions/Change Item", 5004)]
    public class ConditionalChangeItem : CaraConditionalBase
    {
        /// <summary>Сменить инвертарь на новое</summary>
        public int ItemID;
        public int ItemValue;

        public override void Execute()
        {
            if (CheckCondition())
            {
                BRATENO.System.Items.Values[ItemID] = ItemValue;
            }
            _complete = true;

        }
    }
}
