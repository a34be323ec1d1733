// Stand-in for NGUI's EventDelegate: a callback in a list that NGUI runs on an event (a tween's end, a button's click).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback_;

    public EventDelegate(Callback call) { callback_ = call; }

    // Adds the callback unless the list already has it; returns its entry.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) { Debug.Log("Attempting to add a callback to a list that's null"); return null; }
        foreach (EventDelegate d in list)
            if (d != null && d.callback_ == callback) return d;
        var ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    // Runs each entry of the list as it stands now.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) if (d != null && d.callback_ != null) d.callback_();
    }
}
