/*
 * A separate interface adding a single address, UpgradeFromExpress, apart from IOnlineUrls.
 */
namespace Common.Infrastructure.Interfaces
{
    public interface IOnlineUrlsCanUpgradeFromExpress
    {
        string UpgradeFromExpress { get; }
    }
}
