/*
 * Holds one map record: ID, name, max level, needed level, unlock price, three UnlockDerisList
 * lists and a list of CSceneData levels. The level values and the price sit in ObscuredInt backing
 * fields. The lists are plain references returned without copying, so edits made through a getter
 * change the map's own list.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 战斗地图数据类
    /// </summary>
    public class CMapData
    {
        public int ID;
        public string strName;
        private ObscuredInt maxLevel_;
        public int MaxLevel
        {
            get
            {
                return maxLevel_;
            }
            set
            {
                maxLevel_ = value;
            }
        }
        private ObscuredInt needLevel_;
        public int NeedLevel
        {
            get
            {
                return needLevel_;
            }
            set
            {
                needLevel_ = value;
            }
        }

        private ObscuredInt unlockPrice_;
        public int UnlockPrice_
        {
            get
            {
                return unlockPrice_;
            }
            set
            {
                unlockPrice_ = value;
            }
        }

        /// <summary>
        /// The three UnlockDerisList properties are independent of each other, and each is null
        /// until assigned.
        /// </summary>
        private List<int> UnlockDerisList_1_;
        public List<int> UnlockDerisList_1
        {
            get
            {
                return UnlockDerisList_1_;
            }
            set
            {
                UnlockDerisList_1_ = value;
            }
        }

        private List<int> UnlockDerisList_2_;
        public List<int> UnlockDerisList_2
        {
            get
            {
                return UnlockDerisList_2_;
            }
            set
            {
                UnlockDerisList_2_ = value;
            }
        }

        private List<int> UnlockDerisList_3_;
        public List<int> UnlockDerisList_3
        {
            get
            {
                return UnlockDerisList_3_;
            }
            set
            {
                UnlockDerisList_3_ = value;
            }
        }
        /// <summary>
        /// A public field, null until assigned.
        /// </summary>
        public List<CSceneData> LevelList_;
    }
}
