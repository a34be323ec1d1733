namespace Calratec
{
    /// <summary>
    /// 限时抢购日志
    /// </summary>
    public class CLimitBuyLog
    {
        public int item_id;             // 抢购的商品ID

        public CLimitBuyLog()
        {
        }

        public void ForTest(int id)
        {
            item_id = id;
        }
    }
}
