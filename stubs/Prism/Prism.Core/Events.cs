// Stand-in for Prism's event aggregator (Prism.Core: IEventAggregator, PubSubEvent), which is not served here.
// It is not the real library: only the members this repo calls, written from those callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Prism.Events
{
    /// <summary>
    /// Where a subscriber runs: on the publishing thread, or posted to the synchronization context
    /// (the UI thread's dispatcher) that was current when it subscribed.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Hands out one instance of each event type.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                    events[typeof(TEventType)] = existing = new TEventType();
                return (TEventType)existing;
            }
        }
    }

    /// <summary>
    /// Keeps the subscribers' delegates, and so the subscribers, until they unsubscribe.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<KeyValuePair<Delegate, SynchronizationContext>> subscriptions = new List<KeyValuePair<Delegate, SynchronizationContext>>();

        protected void InternalSubscribe(Delegate action, ThreadOption threadOption)
        {
            var context = threadOption == ThreadOption.UIThread ? SynchronizationContext.Current : null;
            lock (subscriptions)
                subscriptions.Add(new KeyValuePair<Delegate, SynchronizationContext>(action ?? throw new ArgumentNullException(nameof(action)), context));
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Key.Equals(action));
        }

        /// <summary>
        /// Calls every subscriber, in the order they subscribed, on the thread each asked for.
        /// </summary>
        protected void InternalPublish(Action<Delegate> invoke)
        {
            List<KeyValuePair<Delegate, SynchronizationContext>> current;
            lock (subscriptions)
                current = subscriptions.ToList();
            foreach (var subscription in current)
            {
                var context = subscription.Value;
                if (context == null || context == SynchronizationContext.Current)
                    invoke(subscription.Key);
                else
                    context.Post(_ => invoke(subscription.Key), null);
            }
        }
    }

    /// <summary>
    /// An event without a payload.
    /// </summary>
    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action, ThreadOption threadOption = ThreadOption.PublisherThread) => InternalSubscribe(action, threadOption);
        public void Unsubscribe(Action action) => InternalUnsubscribe(action);
        public void Publish() => InternalPublish(action => ((Action)action)());
    }

    /// <summary>
    /// An event that hands its payload to each subscriber.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action, ThreadOption threadOption = ThreadOption.PublisherThread) => InternalSubscribe(action, threadOption);
        public void Publish(TPayload payload) => InternalPublish(action => ((Action<TPayload>)action)(payload));
    }
}
