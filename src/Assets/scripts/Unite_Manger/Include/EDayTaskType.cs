/// <summary>
/// 每日任务
/// </summary>
public enum EDayTaskType 
{
    /// <summary>
    /// Starts at 1 and counts up, so EN_FRIEND_GIFT is 6 and zero names no task.
    /// </summary>
    EN_LEVEL=1,         //闯关数
    EN_NOHURT_LEVEL,    //无伤闯关数
    EN_NATURE_DESTROY,  //银币触发数量
    EN_TANGSENG_BAOSHI, //堂僧宝石
    EN_COUST_DAMOND,    //人生巅峰消费
    EN_FRIEND_GIFT,     ///摇一摇
}
