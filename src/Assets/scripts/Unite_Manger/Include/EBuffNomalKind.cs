/// <summary>
/// Buff类型
/// </summary>
public enum EBuffNomalKind 
{
    /// <summary>
    /// The only member, value 0, which is also the default.
    /// </summary>
    None
}
