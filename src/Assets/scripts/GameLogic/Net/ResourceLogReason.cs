namespace Calratec
{
    /// <summary>
    /// 资源变化日志的其它原因 (接在 ResourceChage 之后, 日志里记为 "System")
    /// </summary>
    public enum ResourceLogReason
    {
        HIND_MESSAGE = 25,  // 隐藏邮件(服务器强制发放)的附件
    }
}
