using System.Collections.Generic;
using Xunit;

// The rules the start rests on: the game's Messenger.
public class MessengerTests
{
    [Fact]
    public void ListenersHearTheirEventsUntilRemoved()
    {
        var heard = new List<string>();
        Callback<object> config = o => heard.Add("config " + o);
        Callback<int, int> task = (a, b) => heard.Add("task " + a + "," + b);
        Messenger.AddListener<object>(config, ESystemEventType.EN_CONFIG_COMPLETE, ESystemEventType.EN_SYSTEM_PATCH_COMPLETE);
        Messenger.AddListener<int, int>(task, ESystemEventType.EN_TASK_COMPLETE_CHANGE);

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, "a");
        Messenger.Broadcast<object>(ESystemEventType.EN_SYSTEM_PATCH_COMPLETE, "b");
        Messenger.Broadcast<int, int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE, 1, 2);
        Messenger.RemoveListener<object>(config, ESystemEventType.EN_CONFIG_COMPLETE);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, "c");
        Messenger.Broadcast<object>(ESystemEventType.EN_SYSTEM_PATCH_COMPLETE, "d");
        Messenger.RemoveListener<object>(config, ESystemEventType.EN_SYSTEM_PATCH_COMPLETE);
        Messenger.RemoveListener<int, int>(task, ESystemEventType.EN_TASK_COMPLETE_CHANGE);
        Messenger.Broadcast<int, int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE, 3, 4);

        Assert.Equal(new[] { "config a", "config b", "task 1,2", "config d" }, heard);
    }
}
