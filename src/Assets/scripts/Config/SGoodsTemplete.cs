namespace Calratec
{
    /// <summary>
    /// 游戏物品表的一行（CGoodsTempleteConfig 逐列填写，再交给 CGoodsTemplete）
    /// </summary>
    public struct SGoodsTemplete
    {
        public int id;              //物品ID（ID/100 为物品类型）
        public string strName;      //名字
        public string strDesc;      //描述
        public int data;            //物品数据（如碎片对应的英雄ID）
    }
}
