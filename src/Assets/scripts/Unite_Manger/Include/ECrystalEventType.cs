public enum ECrystalEventType 
{
    /// <summary>
    /// Numbered implicitly from 0; EN_CRYSTAL_RECOVER_BLOOD is 4.
    /// </summary>
    EN_CRYSTAL_CREATE_BLOOD=0,    //创建水晶血条
    EN_CRYSTAL_DELETE_ACTION,       //水晶被销毁

    EN_ENEMY_ATTACK_CRYSTAL,        //普通敌人攻击据点
    EN_BOSS_ATTACK_CRYSTAL,         //Boss攻击水晶
    EN_CRYSTAL_RECOVER_BLOOD,       //恢复水晶的血量
}
