namespace Calratec
{
    /// <summary>
    /// 唐僧消化日志
    /// </summary>
    public class CDigestionLog
    {
        public int baoshi;              // 消化后剩余的宝石之力(饱食度)
        public int exp;                 // 消化后的经验

        public CDigestionLog()
        {
        }

        public void ForTest(int strength, int curexp)
        {
            baoshi = strength;
            exp = curexp;
        }
    }
}
