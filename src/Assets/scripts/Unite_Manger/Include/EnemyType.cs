/// <summary>
/// 怪物类型(怪物表的"类型"列)
/// </summary>
public enum EnemyType
{
    Normal_Creeps = 1,  //普通小怪
    Strong_Creeps = 2,  //精英小怪
    TowerBoss = 3,      //英雄BOSS
    EnemyBoss = 4,      //妖怪BOSS
    RandomBoss = 5,     //随机BOSS
}
