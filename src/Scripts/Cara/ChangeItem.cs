/*
 * Sequence step that writes ItemValue into the shared Items.Values slot at ItemID and finishes at
 * once; ItemID must be a valid index of that array.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Change Item", 6101)]
    public class ChangeItem : CaraBase
    {
        /// <summary>Сменить инвертарь на новое</summary>
        public int ItemID;
        public int ItemValue;

        public override void Execute()
        {
            BRATENO.System.Items.Values[ItemID] = ItemValue;
            _complete = true;
        }
    }
}
