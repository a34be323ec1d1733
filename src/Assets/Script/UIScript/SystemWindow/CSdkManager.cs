using System;
using System.Reflection;
using NtUniSdk.Unity3d;

/// <summary>
/// 调用安卓层接口(微信分享, 打开网页, 客服 ...).
/// 接口名是 UniSDK(SdkU3d) 的方法时交给 SdkU3d; 其余是游戏 Activity 自己的方法, 这里没有安卓层, 只记日志.
/// </summary>
public class CSdkManager
{
    public static void CallAndroidAPI(string apiName, params object[] args)
    {
        foreach (MethodInfo method in typeof(SdkU3d).GetMethods(BindingFlags.Public | BindingFlags.Static))
        {
            if (method.Name == apiName && method.GetParameters().Length == args.Length)
            {
                method.Invoke(null, args);
                return;
            }
        }

        Logger.i("CallAndroidAPI " + apiName + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")");
    }
}
