/*
 * Selects whether ConditionalDialogue tests for an item count above zero or for a true state flag.
 */
namespace BRATENO.Cara
{
    public enum ConditionsEnum
    {
        item,
        state
    }
}
