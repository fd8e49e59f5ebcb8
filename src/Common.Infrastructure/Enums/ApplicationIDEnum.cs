/*
 * Lists four application IDs, numbered 0 to 3 in order.
 */
namespace Common.Infrastructure.Enums
{
    public enum ApplicationIDEnum
    {
        Aurora2018,
        Sydalin3,
        Sydalin4,
        SydalinFlex
    }
}
