/*
 * A Prism event without payload; subscribers receive only the signal.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.UIEvents
{
    public class HideOnboarding : PubSubEvent
    {
    }
}
