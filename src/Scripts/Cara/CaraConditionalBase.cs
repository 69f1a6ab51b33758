/*
 * Adds a condition check to the base behaviour, reading either an item count or a state flag
 * selected by ConditionID.
 */
using BRATENO.System;
using UnityEngine;

namespace BRATENO.Cara
{
    public class CaraConditionalBase : CaraBase
    {
        // Conditional
        public ConditionsEnum ConditionsType;
        public int            ConditionID;

        /// <summary>
        /// True when the chosen source passes: an item count above zero or a set state flag; any
        /// other ConditionsType gives false.
        /// </summary>
        protected bool CheckCondition()
        {
            switch (ConditionsType)
            {
                case ConditionsEnum.item:
                    if (Items.Values[ConditionID] > 0)
                    {
                        return true;
                    }
                    break;

                case ConditionsEnum.state:
                    if (States.Values[ConditionID])
                    {
                        return true;
                    }
                    break;
            }
            
            return false;
        }
    }
}
