public enum ETowerEventType
{
    EN_TOWER_SKILL_BUFF = 0,    //塔的攻击、技能作用到目标(SBattleDamage)
    EN_TOWER_KILL_ENEMY,        //塔击杀敌人(塔, 获得的能量)
    EN_TOWER_GET_POWER,         //塔获得能量(塔模板ID, 能量)
}
