/// <summary>
/// 选塔界面中英雄塔的类型
/// </summary>
public enum SelectTowerType
{
    NormalTower,    //普通(可选)
    MustTower,      //必选
    BanTower,       //禁用
}
