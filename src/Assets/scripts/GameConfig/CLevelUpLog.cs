namespace Calratec
{
    /// <summary>
    /// 唐僧升级日志
    /// </summary>
    public class CLevelUpLog
    {
        public int Level_num;           // 升了几级
        public int Point_num;           // 获得的属性点
        public int baoshi;              // 当前宝石之力(饱食度)
        public int exp;                 // 当前经验

        public CLevelUpLog()
        {
        }

        public void ForTest(int addlevel, int point_num, int strength, int curexp)
        {
            Level_num = addlevel;
            Point_num = point_num;
            baoshi = strength;
            exp = curexp;
        }
    }
}
