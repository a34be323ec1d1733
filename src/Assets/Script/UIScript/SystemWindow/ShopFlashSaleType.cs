/// <summary>
/// 特价限购的状态
/// </summary>
public enum ShopFlashSaleType
{
    None=0,                 //没有特卖
    FlashSaleNil=None,      //没有特卖
    Selling=1,              //特卖中
    UnSellStart=2,          //特卖未开始
}
