/*
 * Plain data shapes for a level's configuration. CSceneData gathers per-level limits, rewards,
 * tower restrictions, tasks and enemies, and points to a CSceneMap that carries the road, hidden
 * towers and goods, nature entries and crystal settings. Counts such as max tower, max wave, gold
 * and random boss number sit in ObscuredInt fields behind int properties that convert on every get
 * and set. The other small classes are containers for road points, path orientation, hidden towers
 * and dropped goods.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    public class CSceneData
    {
        public int ID;
        public int SceneID;
        public int Level;
        /// <summary>
        /// Each ObscuredInt backing field in this class is read and written only through its int
        /// property.
        /// </summary>
        private ObscuredInt maxtower;
        public int MaxTower
        {
            get { return (int)maxtower; }
            set { maxtower = (ObscuredInt)value; }
        }
        public ESceneType SceneType;
        public bool isRandomTower;
        private ObscuredInt maxwave;
        public int MaxWave
        {
            get { return (int)maxwave; }
            set { maxwave = (ObscuredInt)value; }
        }
        public float LimitTime_;//每关最大通关时间
        private ObscuredInt getGold_;
        public int GetGold
        {
            get { return (int)getGold_; }
            set { getGold_ = (ObscuredInt)value; }
        }
        public float MapDiff;
        private ObscuredInt randombossnum;
        public int RandomBossNum
        {
            get { return (int)randombossnum; }
            set { randombossnum = (ObscuredInt)value; }
        }
        public List<int> NatureList_;
        /// <summary>
        /// Map layout for this level, using the CSceneMap shape declared below.
        /// </summary>
        public CSceneMap SceneMap_;
        public string strDesc;
        public List<int> MustTowerList_;
        public List<int> RewardList_;
        public List<CTaskData> TaskList_;
        public List<int> TransmitPoints_;
        public int RoadLength_; //路径方格数量
        public List<int> RecommendTower_1_;
        public List<int> RecommendTower_2_;
        public List<int> RecommendTower_3_;
        public List<int> RecommendTower_4_;
        public List<int> BanTowerList_;
        public List<ClevelEnemyData> EnemyList_;
    }

    public class CScenePath
    {
        public bool bIsHorizontal_;
        public Vector3 pos;
    }

    public class CHiddenTower
    {
        public Dictionary<string, int> HiddenTower;
    }

    public class CDropGoods
    {
        public int DropGoodsId;     //道具类型  1-时间缩减，2-炸弹，3-金币
        public float DropGoodsValue;  //参数值 时间数  金币数量 攻击力
    }

    public class CRoadItem
    {
        public float x;
        public float y;
        public float z;
    }


    //大地图配置的road结构
    public class CRoad
    {
        /// <summary>
        /// Initialized to an empty list, so a CRoad built without road data still has a non-null
        /// RoadDic.
        /// </summary>
        public List<CRoadList> RoadDic = new List<CRoadList>();
    }

    public class CSceneMap
    {
        public CRoad Road;
        public Dictionary<string, int> HiddenTower;
        public Dictionary<string, int> HiddenGoods;
        public List<int> Tower;
        public Dictionary<string, int> Nature;
        public int Crystal; //0 无水晶  1～5  从第几个出现水晶
        public int Crystaltype;     //1水晶能收完 2。。收 不完 3随机生成怪

        public bool isHorizontal;
        public int EnemyTowerIndex;
        public int EnemyTowerId;
    }
}
