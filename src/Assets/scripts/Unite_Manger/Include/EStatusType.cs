/// <summary>
/// 模型动作状态
/// </summary>
public enum EStatusType
{
    Idle = 0,       //待机
    Move,           //移动
    Attack,         //攻击
    Attack2,        //攻击2(重击)
    Skill1,         //技能1
    Skill2,         //技能2
    Hurt,           //受伤
    Dead,           //死亡
    Boom,           //爆炸
    Win,            //胜利
    Vertigo,        //眩晕
}
