/*
 * Type-keyed publish/subscribe hub. Each event type gets its own callback container, created the
 * first time Subscribe, Unsubscribe or Publish names that type. Publish calls only the callbacks
 * registered under that exact type parameter, so a handler for a base type does not run for a
 * derived event. Destroying the bus drops every subscription.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle.Events
{
    public class EventBus : Utils.Singleton<EventBus>
    {
        private Dictionary<Type, object> subscribers = new();

        private EventContainer<T> GetContainer<T>()
        {
            Type type = typeof(T);

            if (subscribers.TryGetValue(type, out var container))
            {
                // The cast holds because only this method stores values, always under typeof(T)
                // with an EventContainer<T>.
                return (EventContainer<T>)container;
            }

            var newContainer = new EventContainer<T>();
            subscribers[type] = newContainer;

            return newContainer;
        }

        public void Subscribe<T>(Action<T> callback)
        {
            GetContainer<T>().Subscribe(callback);
        }

        public void Unsubscribe<T>(Action<T> callback)
        {
            GetContainer<T>().Unsubscribe(callback);
        }

        public void Publish<T>(T eventData)
        {
            GetContainer<T>().Publish(eventData);
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            subscribers.Clear();
        }
    }

    public class EventContainer<T>
    {
        public event Action<T> Event;

        public void Subscribe(Action<T> callback)
        {
            Event += callback;
        }

        public void Unsubscribe(Action<T> callback)
        {
            Event -= callback;
        }

        public void Publish(T eventData)
        {
            // With no subscribers Event is null, and publishing does nothing.
            Event?.Invoke(eventData);
        }
    }

    public class MoveEndEvent
    {
        public Vector2Int from;
        public Vector2Int to;
    }
    
    public class MoveStartEvent
    {
        public Vector2Int from;
        public Vector2Int to;

        public MoveStartEvent(Vector2Int from, Vector2Int to)
        {
            this.from = from;
            this.to = to;
        }
    }
}
