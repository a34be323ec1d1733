/// <summary>
/// 奖章类型
/// </summary>
public enum EMedalType
{
    /// <summary>
    /// Values rise from none through normal and silver to gold.
    /// </summary>
    EN_MEDAL_NONE=0,        //无奖章
    EN_MEDAL_NORMAL=1,      //普通奖章
    EN_MEDAL_SILVER=2,      //银奖章
    EN_MEDAL_GOLD=3,        //金奖章
}
