namespace Calratec
{
    /// <summary>
    /// 唐僧加点日志
    /// </summary>
    public class CAddPointLog
    {
        public int Point_cost;          // 本次加(减)的点数
        public string Point_dict;       // 各属性加点详情 [{Point_id, Point_num}]
        public int RePoint;             // 是否重置加点 1 重置

        public CAddPointLog()
        {
        }

        public void ForTest(string adddetails, int costpoint, int isreset)
        {
            Point_dict = adddetails;
            Point_cost = costpoint;
            RePoint = isreset;
        }
    }
}
