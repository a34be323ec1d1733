public enum EDropOutKind
{
    /// <summary>
    /// Hundreds digit groups kinds: 1xx gold and diamond, 2xx food, 3xx energy. Time is 1.
    /// </summary>
    EN_DROPOUT_NULLVALUE=0,        //无掉落
    EN_DROPOUT_GOLD = 100,        //金币掉落
    EN_DROPOUT_DIAMOND = 101,     //钻石掉落

    EN_DROPOUT_FOOD1 = 201,       //金
    EN_DROPOUT_FOOD2 = 202,       //木
    EN_DROPOUT_FOOD3 = 203,       //水
    EN_DROPOUT_FOOD4 = 204,       //火

    EN_DROPOUT_ENERGY = 301,    //能量

    EN_DROPOUT_TIME  = 1  ,       //时间
}
