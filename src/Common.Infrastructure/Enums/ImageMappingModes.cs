/*
 * StretchFill, value 0, is the only member and Layer's default.
 */
namespace Common.Infrastructure.Enums
{
    public enum ImageMappingModes
    {
        StretchFill
    }
}
