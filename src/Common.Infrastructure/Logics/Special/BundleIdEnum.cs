/*
 * Lists bundle ids; DAM is the only member, with value zero.
 */
namespace Common.Infrastructure.Logics.Special
{
    public enum BundleIdEnum
    {
        DAM
    }
}
