namespace Calratec
{
    /// <summary>
    /// 资源变化日志
    /// </summary>
    public static class ResourceChangeLog
    {
        /// <summary>
        /// 资源变化的原因 (CGameLogManager.CreateResourceChangeLog 的 type)
        /// </summary>
        public static class ResourceType
        {
            public const int SucculentConsumption = (int)ResourceChage.Feed;   // 唐僧吃掉食物
        }
    }
}
