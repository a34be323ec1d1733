using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh device for each test: its own persistent data folder, a clean engine, and the game started as the Player
// starts it (the streaming assets made, the scene built), with frames stepped by the test.
public static class Game
{
    public static string NewDevice()
    {
        Engine.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "tataxiyou-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", Path.Combine(dir, "StreamingAssets"));
        // As a new process would: no game singleton left from the last run.
        foreach (Type type in typeof(CGameMain).Assembly.GetTypes())
            if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(ISingleton<>))
                type.BaseType.GetMethod("Destroy").Invoke(null, null);
        return dir;
    }

    public static CGameMain Start()
    {
        NewDevice();
        Player.Scene.MakeStreamingAssets();
        return Player.Scene.Build();
    }

    // Steps frames until the condition holds; fails after the limit. A frame lasts a millisecond at least, so that
    // replies over the loopback network have the time to come.
    public static void StepUntil(Func<bool> condition, int maxFrames = 600, string what = "")
    {
        for (int i = 0; i < maxFrames && !condition(); i++) { Engine.Step(); System.Threading.Thread.Sleep(1); }
        Assert.True(condition(), what + " not reached in " + maxFrames + " frames");
    }

    public static T Find<T>() where T : Component
    {
        return Engine.rootObjects.SelectMany(r => r.GetComponentsInChildren<T>()).FirstOrDefault();
    }
}
