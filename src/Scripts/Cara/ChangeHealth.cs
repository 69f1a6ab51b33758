/*
 * Sequence step that adds to, subtracts from, or sets the shared GameInfo.Health, keeping the
 * result within 0 to 4. It reports completion before Execute returns, so the runner only ever sees
 * it as complete.
 */
using UnityEngine;

namespace BRATENO.Cara
{
    [AddComponentMenu("BRATENO/Change Health", 6106)]
    public class ChangeHealth : CaraBase
    {
        public MathEnum ChangingType;
        public int Value;

        public override void Execute()
        {
            _complete = false;

            switch (ChangingType)
            {
                case MathEnum.add: // Add value

                    // Example: Health 3 and Value 2 give 5, which is over 4, so Health becomes 4.
                    if (BRATENO.System.GameInfo.Health + Value <= 4)
                    {
                        BRATENO.System.GameInfo.Health += Value;
                    }
                    else
                    {
                        BRATENO.System.GameInfo.Health = 4;
                    }
                    break;

                case MathEnum.sub: // Substract value

                    // Example: Health 1 and Value 3 give -2, so Health becomes 0.
                    if (BRATENO.System.GameInfo.Health - Value >= 0)
                    {
                        BRATENO.System.GameInfo.Health -= Value;
                    }
                    else
                    {
                        BRATENO.System.GameInfo.Health = 0;
                    }
                    break;

                case MathEnum.val: // Set value

                    // Set mode clamps the given value itself, so -1 becomes 0 and 7 becomes 4.
                    if (Value >= 0 && Value <= 4)
                    {
                        BRATENO.System.GameInfo.Health = Value;
                    }
                    else if (Value < 0)
                    {
                        BRATENO.System.GameInfo.Health = 0;
                    }
                    else // Value > 4
                    {
                        BRATENO.System.GameInfo.Health = 4;
                    }
                    break;
            }

            _complete = true;
        }
    }
}
