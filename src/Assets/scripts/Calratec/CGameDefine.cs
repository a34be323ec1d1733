namespace Calratec
{
    /// <summary>
    /// 游戏中的公共定义
    /// </summary>
    public class CGameDefine
    {
        /// <summary>
        /// 对象资源的载入方式(CObject.DownloadType)
        /// </summary>
        public enum ResourceType
        {
            Prefab = 1,     //按预设名载入
            Skin = 2,       //按外皮名载入
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public enum ActionType
        {
            Tower = 2,      //塔(以外皮载入)
        }

        /// <summary>
        /// 塔身上的特效(CTowerParts.Effect_ 的下标)
        /// </summary>
        public enum ETowerPlayEffect
        {
            e_state = 0,    //技能状态特效
        }
    }
}
