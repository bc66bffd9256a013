// Stand-in for the Prism library (Prism.Events and Prism.Mvvm), which no package registry here serves.
// It holds only the members this code base calls: an event aggregator with one event instance per type,
// publish/subscribe events (publisher-thread or thread-pool delivery, unsubscribe by delegate or token),
// and BindableBase for property-change notification.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Prism.Events
{
    /// <summary>
    /// The thread on which a subscriber is called.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread,
        BackgroundThread
    }

    /// <summary>
    /// Identifies one subscription to an event.
    /// </summary>
    public class SubscriptionToken
    {
    }

    /// <summary>
    /// Hands out one event instance per event type.
    /// </summary>
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
    }

    /// <summary>
    /// A thread-safe event aggregator: the first request for an event type creates it, later ones return the same instance.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _Events = new Dictionary<Type, EventBase>();

        public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
        {
            lock (_Events)
            {
                if (!_Events.TryGetValue(typeof(TEvent), out EventBase existing))
                {
                    existing = new TEvent();
                    _Events[typeof(TEvent)] = existing;
                }
                return (TEvent)existing;
            }
        }
    }

    /// <summary>
    /// The base of every event: keeps the subscriptions under a lock.
    /// </summary>
    public abstract class EventBase
    {
        /// <summary>
        /// One subscriber: its delegate, the thread it wants and its token.
        /// </summary>
        protected sealed class Subscription
        {
            public Delegate Action;
            public ThreadOption ThreadOption;
            public SubscriptionToken Token;
        }

        private readonly List<Subscription> _Subscriptions = new List<Subscription>();

        protected SubscriptionToken InternalSubscribe(Delegate action, ThreadOption threadOption)
        {
            var subscription = new Subscription { Action = action, ThreadOption = threadOption, Token = new SubscriptionToken() };
            lock (_Subscriptions)
            {
                _Subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        /// <summary>
        /// Removes the subscription that the token identifies.
        /// </summary>
        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_Subscriptions)
            {
                _Subscriptions.RemoveAll(s => s.Token == token);
            }
        }

        /// <summary>
        /// Removes the subscriptions of the delegate (a new delegate of the same method on the same target matches).
        /// </summary>
        protected void InternalUnsubscribe(Delegate action)
        {
            lock (_Subscriptions)
            {
                _Subscriptions.RemoveAll(s => Equals(s.Action, action));
            }
        }

        /// <summary>
        /// A copy of the subscriptions, so subscribers may subscribe or unsubscribe while they are called.
        /// </summary>
        protected Subscription[] GetSubscriptions()
        {
            lock (_Subscriptions)
            {
                return _Subscriptions.ToArray();
            }
        }
    }

    /// <summary>
    /// An event that carries a payload to its subscribers.
    /// </summary>
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return InternalSubscribe(action, threadOption);
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        /// <summary>
        /// Calls every subscriber: on the publisher's thread, or on the thread pool for BackgroundThread.
        /// </summary>
        public void Publish(TPayload payload)
        {
            foreach (var subscription in GetSubscriptions())
            {
                var action = (Action<TPayload>)subscription.Action;
                if (subscription.ThreadOption == ThreadOption.BackgroundThread)
                {
                    Task.Run(() => action(payload));
                }
                else
                {
                    action(payload);
                }
            }
        }
    }
}

namespace Prism.Mvvm
{
    /// <summary>
    /// Implements INotifyPropertyChanged for models and view models.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the storage and raises PropertyChanged when the value changes; returns whether it changed.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) { return false; }
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChanged?.Invoke(this, args);
        }
    }
}
