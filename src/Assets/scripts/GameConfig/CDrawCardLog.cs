namespace Calratec
{
    /// <summary>
    /// 抽卡日志
    /// </summary>
    public class CDrawCardLog
    {
        public int type;                // 抽卡方式 1 单抽 10 十连抽

        public CDrawCardLog()
        {
        }

        public void ForTest(int drawtype)
        {
            type = drawtype;
        }
    }
}
