/// <summary>
/// 商店粮草的订单号（订单表的商品ID）
/// </summary>
public enum ProductOrderType
{
    FirstBuyFood=1,     //首次购买单次粮草
    OneFood=2,          //单次粮草
    TenFood=3,          //十次粮草
}
