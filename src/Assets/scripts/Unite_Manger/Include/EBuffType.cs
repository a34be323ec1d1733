/// <summary>
/// Buff影响范围类型
/// </summary>
public enum EBuffType
{
    /// <summary>
    /// Normal is 0 and therefore the default; Continue is 1.
    /// </summary>
    Normal,//持续类型
    Continue,//持续类哦山西
}
