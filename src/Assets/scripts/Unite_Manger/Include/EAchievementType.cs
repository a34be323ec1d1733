/// <summary>
/// 成就类型
/// </summary>
public enum EAchievementType
{
    /// <summary>
    /// Starts at 1, so an unassigned value of zero names no category.
    /// </summary>
    EA_SUMMONER = 1,        //召唤师
    EA_GAME = 2,            //游戏
    EA_LEVEL = 3,           //关卡挑战
    EA_TREASURE = 4,        //宝物
    EA_SPECIAL = 5,         //特别成就
}
