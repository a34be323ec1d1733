//点击瓦片之后的选择类型
public enum EGameChoseType
{
    /// <summary>
    /// NONE is 0, the default selection state.
    /// </summary>
    NONE,           //默认状态
    CREATE_TOWER,   //创建塔
    UPGRADE_TOWER,  //升级塔
    NO_CAN_CLICK,   //不可点击
    CLICK_THING,    //可点击（即屏幕上有东西）
    CHOSE_SKILL,    // 选择技能（长按物件选择对象即为选择技能）
}
