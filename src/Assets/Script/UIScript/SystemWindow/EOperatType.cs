/// <summary>
/// 成就详情日志的类型（CreateAchievementDetailsLog 的 type）
/// 1:关卡 2:获得元宝 4:充值 由调用处直接传数字
/// </summary>
public enum EOperatType
{
    AddTowerChip=3,         //获得英雄碎片
}
