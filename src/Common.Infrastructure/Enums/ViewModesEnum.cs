/*
 * Names the two views, Gallery (alias Library, same value) and SingleImage.
 */
namespace Common.Infrastructure.Enums
{
    public enum ViewModesEnum
    {
        Gallery,
        Library = Gallery,
        SingleImage
    }
}
