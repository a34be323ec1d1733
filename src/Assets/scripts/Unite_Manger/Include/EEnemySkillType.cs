/// <summary>
/// 怪物技能类型
/// </summary>
public enum EEnemySkillType
{
    /// <summary>
    /// Values 0 to 31 with no gaps. Each High variant is one above its base, from Treasure 3 to
    /// HighArmor 22.
    /// </summary>
    None=0,//无技能
    Teleport=1,//传送
    Metamorphosis=2,//变身
    Treasure=3,//窃宝
    HighTreasure=4,//强化窃宝
    Nirvana=5,//涅磐
    HighNirvana=6,//强化涅磐
    Resurgence=7,//复生
    HighResurgence=8,//强化复生
    Rebirth=9,//轮回
    HighRebirth=10,//强化轮回
    Cure=11,//治疗
    HighCure=12,//强化治疗
    Dodge=13,//闪避
    HighDodge=14,//强化闪避
    Enrage=15,//狂攻
    HighEnrage=16,//强化狂攻
    Defense=17,//忤逆
    HighDefense=18,//强化忤逆
    Shield=19,//法罩
    HighShield=20,//强化法罩
    Armor=21,//甲壳
    HighArmor=22,//强化甲壳
    Bully=23,//强凌
    AttributeImmune=24,//五行免疫
    Kaiten=25,//高速旋转技能
    ScorpionVenom=26,//毒蝎技能
    Submerge=27,//无敌技能 隐身技能（宝物剑三）
    Unyielding=28,//无敌技能(宝物剑气)
    GreatLordFate=29,//法界终局高速冲刺
    Blessing = 30,     //祈祷技能
    WarDrum = 31,      //鸣鼓吹号
}
