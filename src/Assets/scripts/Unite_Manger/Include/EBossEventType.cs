public enum EBossEventType
{
    /// <summary>
    /// Numbered implicitly from 0, so inserting a member shifts every value after it.
    /// </summary>
    EN_FORTRESS_CREATE_BLOOD=0,   //创建据点血条
    EN_BOSS_CREATE_BLOOD,         //创建BOSS血条

    EN_FORTRESS_DELETE_ACTION,    //据点被销毁
    EN_BOSS_DELETE_ACTION,        //Boss被销毁

    EN_FORTRESS_HURT_EVNET,       //据点受到攻击
    EN_BOSS_HURT_EVNET,           //boss受到攻击

    EN_BOSS_ATTACK_CRYSTAL,      //Boss攻击水晶
    EN_BOSS_DROPOUT,          //掉落事件

    EN_RANDOMBOSS_DROPOUT,    //随机boss的掉落

    EN_BOSS_START_EVENT,        // boss开始出现，结束倒计时

}
