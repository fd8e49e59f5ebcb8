/*
 * A Prism event without payload; publishing it is the whole signal.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.Navigation
{
    public class ResetNavigationEvent : PubSubEvent
    {
    }
}
