/// <summary>
/// 新手引导的触发点，GuideModel_Config 表中的触发列，数据列为触发条件值
/// </summary>
public enum GuideModelTriggerType
{
    MainScene_TSLevel=1,        //主界面，唐僧等级达到数据值
    SceneLevel_Complete=2,      //关卡加载完成开始战斗，关卡为数据值
    Settlement_Complete=3,      //胜利结算，关卡为数据值
    Settlement_TSLevel=4,       //胜利结算，唐僧等级达到数据值
    Battle_GetEnergy=5,         //战斗中获得能量
    SelectTower_Choice=6,       //选塔界面，关卡为数据值
    LastEnemy_Come=7,           //一波的最后一个妖怪出现，波数为数据值
    Level_Complete=8,           //通关，关卡为数据值
    SceneLevel_Select=9,        //选关界面，场景为数据值
}
