/// <summary>
/// 单例基类: ISingleton<T>.Instance() 取得唯一实例, Destroy() 释放
/// </summary>
public class ISingleton<T> where T : new()
{
    private static T instance_;

    public static T instance
    {
        get { return Instance(); }
    }

    public static T Instance()
    {
        if (instance_ == null)
        {
            instance_ = new T();
        }
        return instance_;
    }

    public static void Destroy()
    {
        instance_ = default(T);
    }
}
