// Stand-in for the Prism library (Prism.Events), which NuGet does not serve here: only the
// members this program calls, written from its callers.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Keeps one event instance per event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }

                return (TEventType)existing;
            }
        }
    }

    /// <summary>
    /// Holds the subscribers of one event and calls them in the order they subscribed.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<Delegate> _subscribers = new List<Delegate>();

        protected void AddSubscriber(Delegate action)
        {
            lock (_subscribers)
            {
                _subscribers.Add(action);
            }
        }

        protected Delegate[] GetSubscribers()
        {
            lock (_subscribers)
            {
                return _subscribers.ToArray();
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action) => AddSubscriber(action);

        public void Publish()
        {
            foreach (var subscriber in GetSubscribers())
            {
                ((Action)subscriber)();
            }
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action) => AddSubscriber(action);

        public void Publish(TPayload payload)
        {
            foreach (var subscriber in GetSubscribers())
            {
                ((Action<TPayload>)subscriber)(payload);
            }
        }
    }
}
