/*
 * Application types, with Main as a second name for Normal.
 */
namespace Common.Infrastructure.Enums
{
    public enum ApplicationTypeEnum
    {
        Normal,
        Main = Normal,
        Express
    }
}
