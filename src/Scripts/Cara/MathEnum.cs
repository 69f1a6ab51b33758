/*
 * Selects how ChangeHealth applies Value: add it, subtract it, or set Health to it directly.
 */
namespace BRATENO.Cara
{
    public enum MathEnum
    {
        add,
        sub,
        val
    }
}
