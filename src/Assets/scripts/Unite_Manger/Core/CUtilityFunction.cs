/// <summary>
/// 工具函数
/// </summary>
public static class CUtilityFunction
{
    /// <summary>
    /// 配置表的空格子当作 "0"
    /// </summary>
    public static string StringIsNullOrEmpty(this string str)
    {
        if (string.IsNullOrEmpty(str) || str.Trim().Length == 0)
        {
            return "0";
        }
        return str.Trim();
    }
}
