public enum EEnemyEventType 
{
    /// <summary>
    /// Numbered implicitly from 0. Inserting a member renumbers every value after it.
    /// </summary>
    EN_ENEMY_CREATE_BLOOD=0,    //敌人创建血条
    EN_ENEMY_DELETE_ACTION_TO_TOWER,
    EN_ENEMY_DELETE_ACTION,       //敌人死
    EN_ENEMY_DELETE_HALOSKILL,    //光环技能结束
    EN_ENEMY_ATTACK_CRYSTAL,        //普通敌人攻击据点
    EN_ENEMY_DROPOUT,               //敌人掉落
    EN_ENEMY_DROPOUT_ENERGY,        //敌人掉落能量
    EN_ENEMY_SKILL_BUFF,            //敌人技能buff
    EN_ENEMY_SKILL_TO_TOWER_BUFF,   //敌人技能buff 对塔产生影响
    EN_ENEMY_SKILL_TO_UI,            //敌人技能出现文字表现
    EN_ENEMY_COME_START,             //敌人出现,并开启倒计时

    EN_ENEMY_COME_END,             //GUI 提示敌人出现，并开启3秒后关闭倒计时

}
