/*
 * Sends an analytics event, tagged with the trial state and optional extra data, returning a bool
 * asynchronously.
 */
using System.Threading.Tasks;
using Common.Infrastructure.Logics.Special;

namespace Common.Web.Interfaces
{
    public interface IAnalyticsHelper
    {
        Task<bool> SendAnalyticsAsync(AnalyticsEventsEnum analyticsEvent, bool isTrial, object additionalData = null);
    }
}
