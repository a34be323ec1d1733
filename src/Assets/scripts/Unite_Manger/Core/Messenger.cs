using System;
using System.Collections.Generic;

/// <summary>
/// 消息中心: 以事件枚举为键, 注册、移除、广播回调
/// </summary>
public static class Messenger
{
    private static Dictionary<Enum, Delegate> eventTable_ = new Dictionary<Enum, Delegate>();

    private static void Add(Delegate handler, Enum[] eventTypes)
    {
        foreach (Enum eventType in eventTypes)
        {
            Delegate d;
            eventTable_.TryGetValue(eventType, out d);
            eventTable_[eventType] = Delegate.Combine(d, handler);
        }
    }

    private static void Remove(Delegate handler, Enum[] eventTypes)
    {
        foreach (Enum eventType in eventTypes)
        {
            Delegate d;
            if (!eventTable_.TryGetValue(eventType, out d))
            {
                continue;
            }
            d = Delegate.Remove(d, handler);
            if (d == null)
            {
                eventTable_.Remove(eventType);
            }
            else
            {
                eventTable_[eventType] = d;
            }
        }
    }

    private static T Get<T>(Enum eventType) where T : class
    {
        Delegate d;
        if (!eventTable_.TryGetValue(eventType, out d))
        {
            return null;
        }
        T handler = d as T;
        if (handler == null)
        {
            throw new InvalidOperationException("Broadcast " + eventType + ": listeners take " + d.GetType() + ", not " + typeof(T));
        }
        return handler;
    }

    public static void AddListener(Callback handler, params Enum[] eventTypes) { Add(handler, eventTypes); }
    public static void AddListener<T>(Callback<T> handler, params Enum[] eventTypes) { Add(handler, eventTypes); }
    public static void AddListener<T, U>(Callback<T, U> handler, params Enum[] eventTypes) { Add(handler, eventTypes); }
    public static void AddListener<T, U, V>(Callback<T, U, V> handler, params Enum[] eventTypes) { Add(handler, eventTypes); }

    public static void AddListener(Enum eventType, Callback handler) { Add(handler, new Enum[] { eventType }); }
    public static void AddListener<T>(Enum eventType, Callback<T> handler) { Add(handler, new Enum[] { eventType }); }
    public static void AddListener<T, U>(Enum eventType, Callback<T, U> handler) { Add(handler, new Enum[] { eventType }); }
    public static void AddListener<T, U, V>(Enum eventType, Callback<T, U, V> handler) { Add(handler, new Enum[] { eventType }); }

    public static void RemoveListener(Callback handler, params Enum[] eventTypes) { Remove(handler, eventTypes); }
    public static void RemoveListener<T>(Callback<T> handler, params Enum[] eventTypes) { Remove(handler, eventTypes); }
    public static void RemoveListener<T, U>(Callback<T, U> handler, params Enum[] eventTypes) { Remove(handler, eventTypes); }
    public static void RemoveListener<T, U, V>(Callback<T, U, V> handler, params Enum[] eventTypes) { Remove(handler, eventTypes); }

    public static void RemoveListener(Enum eventType, Callback handler) { Remove(handler, new Enum[] { eventType }); }
    public static void RemoveListener<T>(Enum eventType, Callback<T> handler) { Remove(handler, new Enum[] { eventType }); }
    public static void RemoveListener<T, U>(Enum eventType, Callback<T, U> handler) { Remove(handler, new Enum[] { eventType }); }
    public static void RemoveListener<T, U, V>(Enum eventType, Callback<T, U, V> handler) { Remove(handler, new Enum[] { eventType }); }

    public static void Broadcast(Enum eventType)
    {
        Callback handler = Get<Callback>(eventType);
        if (handler != null) handler();
    }

    public static void Broadcast<T>(Enum eventType, T arg1)
    {
        Callback<T> handler = Get<Callback<T>>(eventType);
        if (handler != null) handler(arg1);
    }

    public static void Broadcast<T, U>(Enum eventType, T arg1, U arg2)
    {
        Callback<T, U> handler = Get<Callback<T, U>>(eventType);
        if (handler != null) handler(arg1, arg2);
    }

    public static void Broadcast<T, U, V>(Enum eventType, T arg1, U arg2, V arg3)
    {
        Callback<T, U, V> handler = Get<Callback<T, U, V>>(eventType);
        if (handler != null) handler(arg1, arg2, arg3);
    }
}
