using UnityEngine;

/// <summary>
/// 日志: i 信息, w 警告, e 错误, setLogger 记录数据错误
/// </summary>
public static class Logger
{
    public static void i(object message)
    {
        Debug.Log(message);
    }

    public static void w(object message)
    {
        Debug.Log("[W] " + message);
    }

    public static void e(object message)
    {
        Debug.LogError(message);
    }

    public static void setLogger(object message)
    {
        Debug.LogError(message);
    }
}
