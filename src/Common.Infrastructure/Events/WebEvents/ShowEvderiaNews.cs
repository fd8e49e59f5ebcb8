using Prism.Events;

namespace Common.Infrastructure.Events.WebEvents
{
    /// <summary>
    /// Carries the number of the current launch.
    /// </summary>
    public class ShowEvderiaNews : PubSubEvent<int>
    {
    }
}
