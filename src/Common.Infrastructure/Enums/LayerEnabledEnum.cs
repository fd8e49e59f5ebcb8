/*
 * Whether a layer is on; Enable is 0 and Layer's default.
 */
namespace Common.Infrastructure.Enums
{
    public enum LayerEnabledEnum
    {
        Enable,
        Disable
    }
}
