//自然资源事件类型  诸如 金币 钻石的矿石
public enum ENatureEventType
{
    /// <summary>
    /// Numbered implicitly from 0; EN_BUY_SKILL_DROPOUT is 5.
    /// </summary>
    EN_NATURE_CREATE_BLOOD = 0,   //自然资源血量
    EN_NATURE_DELETE_ACTION,       //自然资源被销毁
    EN_NATURE_DROPOUT,             //自然资源掉落
    EN_TIME_DROPOUT,               //时间掉落
    EN_TOWER_DROPOUT,              //塔熔炼掉落
    EN_BUY_SKILL_DROPOUT,          //购买技能块触发掉落      // 2014.12.09 功能取消
}
