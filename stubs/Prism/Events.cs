// Stand-in for Prism (Prism.Events): Prism.Wpf and Prism.Core are not served here. Only the members the project calls.
namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var e))
                    _events[typeof(TEventType)] = e = new TEventType();
                return (TEventType)e;
            }
        }
    }

    public abstract class EventBase
    {
        private readonly List<Delegate> _subscribers = new();

        protected void Add(Delegate action)
        {
            lock (_subscribers) _subscribers.Add(action);
        }

        protected Delegate[] Subscribers()
        {
            lock (_subscribers) return _subscribers.ToArray();
        }
    }

    public class PubSubEvent : EventBase
    {
        /// <summary>
        /// Subscribers are held by strong reference and Subscribe returns nothing in this stub,
        /// whereas Prism by default holds weak references and returns a SubscriptionToken.
        /// </summary>
        public void Subscribe(Action action) => Add(action);

        public void Publish()
        {
            foreach (Action a in Subscribers()) a();
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action) => Add(action);

        public void Publish(TPayload payload)
        {
            foreach (Action<TPayload> a in Subscribers()) a(payload);
        }
    }
}
