// Stand-in for the Loom script (a thread helper for Unity): StartSingleThread runs the work on a thread of its own.
using System;
using System.Threading;

public class Loom
{
    public static Thread StartSingleThread(Action targetMethod)
    {
        var thread = new Thread(() => targetMethod()) { IsBackground = true };
        thread.Start();
        return thread;
    }
}
