// Stand-in for Prism 4's CompositePresentationEvent<TPayload>, written from this program's callers:
// Subscribe (with thread option, kept reference and filter), Publish and Unsubscribe.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// An event that carries a TPayload to its subscribers. Each subscriber whose filter accepts
    /// the payload gets it on the thread it asked for. Unless a subscriber asks to be kept alive,
    /// its delegate's target is held by weak reference, and the subscription goes once the target
    /// is collected.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        /// <summary>Published on the publisher's thread; the subscriber is held weakly.</summary>
        public void Subscribe(Action<TPayload> action)
        {
            Subscribe(action, ThreadOption.PublisherThread, false);
        }

        /// <summary>Published on the publisher's thread.</summary>
        public void Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        /// <summary>
        /// A UIThread subscriber needs a UI synchronization context: the one of the thread that
        /// built the aggregator, else the subscribing thread's.
        /// </summary>
        public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter = null)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            SynchronizationContext context = null;
            if (threadOption == ThreadOption.UIThread)
            {
                context = UIContext ?? SynchronizationContext.Current;
                if (context == null)
                    throw new InvalidOperationException("A UIThread subscription needs a UI synchronization context, and this thread has none.");
            }
            var subscription = new Subscription
            {
                Action = new DelegateReference(action, keepSubscriberReferenceAlive),
                Filter = filter == null ? null : new DelegateReference(filter, keepSubscriberReferenceAlive),
                ThreadOption = threadOption,
                Context = context
            };
            lock (_subscriptions)
                _subscriptions.Add(subscription);
        }

        /// <summary>
        /// Filters run on the publisher's thread. A subscription whose action or filter target was
        /// collected is removed here and gets nothing.
        /// </summary>
        public void Publish(TPayload payload)
        {
            var receivers = new List<KeyValuePair<Subscription, Action<TPayload>>>();
            var filters = new List<Predicate<TPayload>>();
            lock (_subscriptions)
            {
                for (int i = 0; i < _subscriptions.Count; i++)
                {
                    Subscription s = _subscriptions[i];
                    var action = (Action<TPayload>)s.Action.Get();
                    var filter = s.Filter == null ? null : (Predicate<TPayload>)s.Filter.Get();
                    if (action == null || (s.Filter != null && filter == null))
                    {
                        _subscriptions.RemoveAt(i--);
                        continue;
                    }
                    receivers.Add(new KeyValuePair<Subscription, Action<TPayload>>(s, action));
                    filters.Add(filter);
                }
            }

            for (int i = 0; i < receivers.Count; i++)
            {
                if (filters[i] != null && !filters[i](payload))
                    continue;
                Subscription s = receivers[i].Key;
                Action<TPayload> action = receivers[i].Value;
                switch (s.ThreadOption)
                {
                    case ThreadOption.UIThread:
                        s.Context.Post(state => action(payload), null);
                        break;
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(state => action(payload));
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }

        /// <summary>Removes the first subscription made with this delegate.</summary>
        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (_subscriptions)
            {
                int index = _subscriptions.FindIndex(s => Equals(s.Action.Get(), subscriber));
                if (index >= 0)
                    _subscriptions.RemoveAt(index);
            }
        }

        private sealed class Subscription
        {
            public DelegateReference Action;
            public DelegateReference Filter;
            public ThreadOption ThreadOption;
            public SynchronizationContext Context;
        }
    }

    /// <summary>
    /// A delegate held either as it is, or by a weak reference to its target plus its method. A
    /// static method has no target to lose, so it is always held as it is.
    /// </summary>
    internal sealed class DelegateReference
    {
        private readonly Delegate _delegate;
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        public DelegateReference(Delegate value, bool keepReferenceAlive)
        {
            if (keepReferenceAlive || value.Target == null)
            {
                _delegate = value;
                return;
            }
            _target = new WeakReference(value.Target);
            _method = value.Method;
            _delegateType = value.GetType();
        }

        /// <summary>The delegate, or null once its target has been collected.</summary>
        public Delegate Get()
        {
            if (_delegate != null)
                return _delegate;
            object target = _target.Target;
            return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
        }
    }
}
