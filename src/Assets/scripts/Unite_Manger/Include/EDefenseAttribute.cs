/// <summary>
/// 属性防御类型
/// </summary>
public enum EDefenseAttribute
{
    /// <summary>
    /// Values 1 to 5 line up with EAttackAttribute; value 6 differs.
    /// </summary>
    EN_ATTRIBUTE_JIN = 1, //金属性
    EN_ATTRIBUTE_MU = 2,  //木属性
    EN_ATTRIBUTE_TU = 3,  //土属性
    EN_ATTRIBUTE_SHUI = 4,//水属性
    EN_ATTRIBUTE_HUO = 5, //火属性
    EN_ATTRIBUTE_YAO=6, //妖属性
}
