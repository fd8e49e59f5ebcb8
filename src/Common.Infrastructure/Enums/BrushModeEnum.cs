/*
 * Two brush modes: Hide is 0, Reveal is 1.
 */
namespace Common.Infrastructure.Enums
{
    public enum BrushModeEnum
    {
        Hide,
        Reveal
    }
}
