/// <summary>
/// 关卡任务类型，任务表中的类型列
/// </summary>
public enum ETaskType
{
    EN_TOWER_OVER=1,        //指定英雄塔(3级)数量达到要求
    EN_TOWER_LESS=2,        //指定英雄塔数量不超过要求
    EN_NATURE_NUM=3,        //限时摧毁指定植物数量
    EN_MONEY_NUM=4,         //限时获得金钱数量
    EN_ENEMY_NUM=5,         //指定英雄击杀妖怪数量
    EN_WIN_SCENE=6,         //限时通关
    EN_HIDDEN_TOWER=7,      //限时开出隐藏英雄
    EN_HIDDEN_GOODS=8,      //限时开出沙漏
}
