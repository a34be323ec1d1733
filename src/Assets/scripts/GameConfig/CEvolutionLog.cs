namespace Calratec
{
    /// <summary>
    /// 英雄进化(升星)日志
    /// </summary>
    public class CEvolutionLog
    {
        public int heroid;              // 英雄ID
        public int itemid;              // 消耗的碎片ID
        public int star;                // 进化后的星级

        public CEvolutionLog()
        {
        }

        public void ForTest(int hero_id, int item_id, int hero_star)
        {
            heroid = hero_id;
            itemid = item_id;
            star = hero_star;
        }
    }
}
