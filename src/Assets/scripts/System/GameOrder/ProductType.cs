/// <summary>
/// 充值商品类型，订单表中的商品类型列
/// </summary>
public enum ProductType
{
    Power=1,        //体力
    XianTao=2,      //仙桃（战斗中的技能能量）
    Food_1=3,       //粮草 单次
    Food_10=4,      //粮草 十次
    Sign=5,         //补签
    Diamond=6,      //钻石
    PrepaidPack=7,  //充值礼包
}
