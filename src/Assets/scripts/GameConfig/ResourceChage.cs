namespace Calratec
{
    /// <summary>
    /// 资源变化日志的原因 (CGameLogManager.CreateResourceChangeLog 的 type)
    /// </summary>
    public enum ResourceChage
    {
        Sell = 0,           // 出售
        BuyStamina,         // 购买体力
        ResReStamina,       // 体力恢复
        WeekLogin,          // 签到
        BuWeekLogin,        // 补签
        Achievement,        // 成就奖励
        DailyTask,          // 每日任务奖励
        Gife,               // 充值礼包
        Mail,               // 邮件
        Dungeon,            // 关卡
        HeroCraft,          // 英雄合成
        Guard,              // 关卡结算
        Feed,               // 喂食
        LimitBuy,           // 限时抢购
        DrawCard,           // 抽卡
        GM,                 // GM
        Evolution,          // 英雄进化
        DailyDungeon,       // 每日关卡
        PrepaidPackage,     // 特惠礼包
        xinshou,            // 新手奖励
        LevelUp,            // 唐僧升级
        BuyFood,            // 购买食物
        BuyHero,            // 购买英雄
        BuyChip,            // 购买碎片
        ZenvalorGift,       // 礼包码
    }
}
