using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 唐僧等级表的一行（CTangSengTempleteConfig 逐列填写，再交给 CTangSengTemplete）
    /// </summary>
    public struct STangSengStruct
    {
        public int level;                       //等级
        public int Exp;                         //升级所需经验
        public int MaxStrength;                 //最大体力（饱食度）
        public int MaxProperty;                 //最大属性点
        public List<int> TowerList;             //解锁的英雄
        public int Skillid;                     //解锁的技能
        public Dictionary<int, int> Recharge;   //充值：钻石 -> 金钱
        public string hurtEffect_;              //受伤特效
        public string LightEffect_;             //光效
        public string TalkEffect_;              //说话特效
    }
}
