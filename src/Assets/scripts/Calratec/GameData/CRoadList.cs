using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 一条敌人行走的路: 路点(格子中心的世界坐标)依次排列, 第一个为出怪点, 最后一个为终点
    /// </summary>
    public class CRoadList
    {
        public List<CRoadItem> list = new List<CRoadItem>();
    }
}
