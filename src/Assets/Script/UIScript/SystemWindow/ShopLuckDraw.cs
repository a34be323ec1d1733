/// <summary>
/// 抽奖结果类型（0为未抽取）
/// </summary>
public enum ShopLuckDraw
{
    GetHero=1,              //抽到英雄
    GetDebris=2,            //抽到碎片
    GetDebrisByModel=3,     //已有英雄，转为整套碎片
    GetDebrisByUnModel=4,   //英雄模型未下载，转为整套碎片
}
