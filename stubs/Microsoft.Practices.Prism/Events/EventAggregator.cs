// Stand-in for Prism 4's event aggregator (IEventAggregator, EventAggregator, EventBase), written
// from this program's callers: GetEvent<T>() hands out one event instance per event type.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Base of the aggregator's events. It carries the synchronization context of the thread that
    /// built the aggregator, used for subscribers that ask for the UI thread.
    /// </summary>
    public abstract class EventBase
    {
        internal SynchronizationContext UIContext { get; set; }
    }

    /// <summary>
    /// Keeps one instance of each event type. The aggregator is normally built on the UI thread, so
    /// the context captured here is the UI thread's (none under a console or service host).
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType { UIContext = _uiContext };
                    _events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }
}
