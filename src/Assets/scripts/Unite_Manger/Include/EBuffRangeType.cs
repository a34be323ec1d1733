namespace Calratec
{
    /// <summary>
    /// Buff影响范围
    /// </summary>
    public enum EBuffRangeType
    {
        /// <summary>
        /// Single is 0 and therefore the default for an unset range.
        /// </summary>
        Single,//单体
        Group,//群体
    }
}
