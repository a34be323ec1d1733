namespace Calratec
{
    /// <summary>
    /// 唐僧的一项属性加点 (写进加点日志的 Point_dict)
    /// </summary>
    public class CAddPoint
    {
        public int Point_id;            // 属性序号 (从1开始)
        public int Point_num;           // 加的点数 (重置时为负)

        public CAddPoint()
        {
        }
    }
}
