/*
 * Supplies a raw hardware id string; HardwareHelper.GetHID returns its md5.
 */
namespace Common.Infrastructure.Interfaces
{
    public interface IHardwareIDGenerator
    {
        string GetHardwareId();
    }
}
