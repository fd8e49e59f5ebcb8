/*
 * Adjustment layers are created without an image; only Image layers can take lens correction.
 */
namespace Common.Core.Enums
{
    public enum LayerTypeEnum
    {
        Adjustment,
        Image
    }
}
