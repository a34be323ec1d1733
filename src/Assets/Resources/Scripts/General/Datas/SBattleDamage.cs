namespace Calratec
{
    /// <summary>
    /// 战斗伤害消息: 谁对谁施加了什么buff
    /// </summary>
    public class SBattleDamage
    {
        public CObject FromAction;  //施加者
        public CObject ToAction;    //目标
        public CBuffData Buff;      //作用的buff
    }
}
