using Prism.Events;

namespace Common.Infrastructure.Events
{
    /// <summary>
    /// Carries the id of the layout that gets the luminosity mask.
    /// </summary>
    public class CreateLuminosityMaskEvent : PubSubEvent<uint>
    {
    }
}
