/*
背包中物品的类型 0
*/

public enum EGoodsType
{
    /// <summary>
    /// Zero marks an empty slot and is also the default value.
    /// </summary>
    EN_GOODS_NULL = 0,       //背包为空
    EN_GOODS_CONSUME =1,    //具有消耗物品的东西
    EN_GOODS_FOOD    =2     ,//具有粮草消耗的
    EN_GOODS_TOWER = 3,     //塔
    EN_GOODS_TOWERCHIP=4,    //碎片类型的物品

}
