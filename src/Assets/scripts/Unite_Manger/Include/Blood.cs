using UnityEngine;
//血条类
public enum Blood
{
    /// <summary>
    /// EN_NULL is 0, so an unassigned Blood value reads as empty.
    /// </summary>
    EN_NULL = 0,        //空
    EN_ENEMY,           //普通敌人
    EN_BOSS,            //boss
    EN_FORTRESS,        //据点
    EN_NATURE,          //大地
    EN_CRYSTAL,         //水晶
}
