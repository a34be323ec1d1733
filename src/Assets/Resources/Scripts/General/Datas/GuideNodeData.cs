/*
 * Plain record for one guide node: ID, type, frame type and position, name, tower ID, guide text
 * and a Control string, with no logic.
 */
namespace Calratec
{
    /// <summary>
    /// 引导节点的基本数据类
    /// </summary> 
    public class CGuideNodeData
    {
        public int ID;
        public GuideNodeType Type;
        public GuideNodeFrameType FrameType;
        public string Name;
        public int TowerID;
        public GuideNodeFramePosition FramePosition;
        public string GuideText;

        public string Control;
    }
}
