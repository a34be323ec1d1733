/*
 * Holds one player's saved game state behind a single static instance: diamonds split into free
 * and bought pools, life points with a recovery countdown, achievement totals, owned towers, and
 * references to progress, log and order records. A CGameData is built with defaults, and then
 * SetInstance installs it and loads each sub-record from CGameDataConfig in a fixed order; the
 * getters, resource changes and pending-item counters below depend on that loaded state. Game logs
 * live in numbered files tracked by a read index and a write index. The write side moves to a new
 * file at 100 entries, and the read side deletes its file and moves forward once that file's
 * buffer is empty. Life recovery runs as a per-call countdown in UpdateTime and as an elapsed-time
 * catch-up in IsHaveFreeLottery, and both use DataTime. SaveTime writes every loaded part back
 * through CGameDataConfig.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//游戏数据类
namespace Calratec
{
    public class CGameData
    {
        /// <summary>
        /// Set only by SetInstance and cleared by Destroy, so Instance() returns null before
        /// loading and after Destroy.
        /// </summary>
        private static CGameData Instance_ = null;

        /// <summary>
        /// ObscuredInt from the anti-cheat library keeps the value masked in memory and converts
        /// implicitly to and from int, which is how the plain int properties below read and write
        /// these fields.
        /// </summary>
        private ObscuredInt BuyDiamond_ = 0;//购买的钻石
        private ObscuredInt FreeDiamond_ = 100;//赠送的钻石
        private ObscuredInt LifeNum_ = 5;//当前活力值

        /// <summary>
        /// Countdown to the next life point. UpdateTime lowers it by one per call and
        /// IsHaveFreeLottery subtracts elapsed seconds from it, so it is handled as seconds; zero
        /// means no countdown is running.
        /// </summary>
        private ObscuredFloat LifeRecoverTime_ = 0;//活力值恢复时间
        private ObscuredBool bIsGetLimitedTime_ = false;//是否处于限时满活力状态
        /// <summary>
        /// Written with DateTime.Now.ToString() and read back with DateTime.Parse, so both steps
        /// use the current culture's date format. It marks the last life-timer update and is the
        /// starting point for IsHaveFreeLottery's elapsed time.
        /// </summary>
        public String DataTime = null;//时间日期
        /// <summary>
        /// Time of the last daily-task reset, which IsChangeDayTaskData compares against the 5 AM
        /// day boundary.
        /// </summary>
        public String DayTaskTime = null;//每日任务的时间日期

        private ObscuredInt TotalDiamond_ = 0;//获得的总钻石   //成就
        private ObscuredInt TotalBoss_ = 0;              //击杀的总Boss数   //成就
        private ObscuredInt TotalBattlaGold_ = 0;       //获得总战斗金币   //成就
        private ObscuredInt TotalEnemyNumber_ = 0;       //击杀总敌人数   //成就
        private ObscuredInt TotalNatureNumber_ = 0;       //击杀总野怪数   //成就

        /// <summary>
        /// Template IDs whose details have been viewed; AddLookEnemy keeps it free of duplicates.
        /// </summary>
        public List<int> AllGetLookEnemy_;//对于已经查看过的敌人图鉴id记录

        public List<CTowerData> TowerList_;//当前用户拥有的传包数据
        /// <summary>
        /// Cache of template IDs whose tower is owned. SetSceneProgress and SetHaveTowerList
        /// rebuild it from TowerList_, and AddTower extends it.
        /// </summary>
        List<int> IsHaveTowerList = new List<int>();//一个拥有的传包ID列表
        public int DownLoadGift = 0;//下载礼包随机数
        public bool IsDownLoadLater = false;//下载礼包是否可以开始领取
        public bool IsDownLoadTower = false;//下载礼包是否可以领取

        /// <summary>
        /// Starts at 3, and AddMaxEnergyNum raises it one step at a time up to 5.
        /// </summary>
        public int MaxEnergyNum;//最大次数获取活力值
        private int CurChoseSceneIndex_;//当前选择的场景
        private int CurChoseLevelIndex_;//当前选择的关卡

        private CPlayerData PlayerDeviceData_;//角色设备数据
        private CTangSengData CrystalData_;//角色数据

        private CPlayerSceneProgress SceneProgress_;//场景通关进度
        /// <summary>
        /// Log buffer for the file at the read index. When the read and write indices match, this
        /// field and WriteGameLogMgr_ refer to the same object.
        /// </summary>
        private CGameLogManager ReadGameLogMgr_;//当前打包方式的游戏日志
        /// <summary>
        /// Log buffer for the file at the write index, which SaveWriteGameLogData moves to the next
        /// file at 100 entries.
        /// </summary>
        private CGameLogManager WriteGameLogMgr_;//当前打包方式的游戏日志
        private CPlayerGameLog GameLogList_;//游戏日志的列表
        private CPlayerIosOrderMessage IosOrderMessage_;//IOS内购最近10的订单列表
        private CPlayerGameShopLog PlayerGameShopLog_;//支付日志
        private CAchievementDataManager Achievement_;//成就
        private CNewbieGuideProgress NewbieGuideProgress_;//新手引导进度
        private CDayTaskDataManager DayTask_;//日任务

        /// <summary>
        /// Builds a fresh profile with 100 free diamonds, 5 life points and one CTowerData per
        /// tower template. Scene progress, achievements, logs and the other loaded parts stay null
        /// until SetInstance loads them.
        /// </summary>
        public CGameData()
        {
            FreeDiamond_=100;
            BuyDiamond_=0;
            LifeNum_=5;

            MaxEnergyNum=3;
            LifeRecoverTime_=0;

            IsDownLoadLater=false;
            IsDownLoadTower=false;
            DataTime=DateTime.Now.ToString();
            DayTaskTime=DateTime.Now.ToString();

            TowerList_=new List<CTowerData>();
            IsHaveTowerList=new List<int>();

            List<CTowerTemplete> towerList=ISingleton<CTowerTempleteConfig>.Instance().GetTowerTemplete();
            for (int i=0;i<towerList.Count;i++)
            {
                // Template ID 0 is skipped, so no tower entry exists for it.
                if (towerList[i].ID_==0)
                {
                    continue;
                }
                CTowerData towerdata=new CTowerData();
                towerdata.TowerStar=towerList[i].InitialStar_;
                towerdata.templeteID=towerList[i].ID_;
                towerdata.ChipNumber_=0;
                towerdata.NeedChipNum_=towerList[i].GetNeedNumber_;
                towerdata.ChipNumber_=0;
                // Ownership is decided by position in the template list, not by ID: only the
                // template at index 1 starts owned, whatever its ID.
                towerdata.IsHave_=i==1;

                TowerList_.Add(towerdata);
            }

            AllGetLookEnemy_=new List<int>();

            PlayerDeviceData_=new CPlayerData();
        }

        /// <summary>
        /// Returns null until SetInstance has been called.
        /// </summary>
        public static CGameData Instance()
        {
            return Instance_;
        }

        /// <summary>
        /// Makes data the global instance and then loads each saved part. Instance_ is assigned
        /// first because later steps, such as SetDayTaskData, write through Instance_.
        /// SetGameLogList must run before the log-manager setters because they read its indices.
        /// SetAchievementData and SetDayTaskData must run before AddDiamond or CoustDiamond, which
        /// call into those managers.
        /// </summary>
        public static void SetInstance(CGameData data)//加载数据
        {
            Instance_=data;

            // Also rebuilds IsHaveTowerList from TowerList_, so data must already hold its tower
            // list.
            Instance_.SetSceneProgress();//场景积分
            Instance_.SetAchievementData();//成就
            Instance_.SetDayTaskData();//每日任务
            Instance_.SetIosOrderMessage();//Ios的订单信息
            Instance_.SetReadCrystalData();//印章塔的基础属性

            Instance_.SetPlayerDeviceData();
            Instance_.SetDayCheckData();
            Instance_.SetGameLogList();//游戏的日志列表
            Instance_.SetPlayerGameShopLog();//支付日志

            Instance_.SetLastOrderID();//订单号
            // When both indices name the same log file, one loaded buffer serves as both reader
            // and writer, so new entries are visible to the reader without reloading the file.
            if(Instance_.GameLogList_.CurReadLogIndex==Instance_.GameLogList_.CurWriteLogIndex)//当前读写操作
            {
                Instance_.SetReadGameLogMgr();
                Instance_.WriteGameLogMgr_=Instance_.ReadGameLogMgr_;
            }
            else
            {
                Instance_.SetReadGameLogMgr();
                Instance_.SetWriteGameLogMgr();
            }

            Instance_.SetNewbieGuideProgress();//新手引导
        }

        /// <summary>
        /// Clears the static instance and drops the references to the loaded parts, then forces a
        /// garbage collection. After this, Instance() returns null until SetInstance runs again.
        /// </summary>
        public void Destroy()
        {
            Instance_=null;
            SceneProgress_=null;
            Achievement_ = null;
            PlayerDeviceData_ = null;
            CrystalData_=null;
            GameLogList_=null;
            ReadGameLogMgr_=null;
            WriteGameLogMgr_=null;
            NewbieGuideProgress_=null;
            System.GC.Collect();
        }

	//======================================================================【设置/获得变量】

        //----------------------------------------------------------------------【设置/获得 购买钻石】
        public int BuyDiamond
        {
            get {return BuyDiamond_;}
            set {BuyDiamond_=value;}
        }

        //----------------------------------------------------------------------【设置/获得 免费钻石】
        public int FreeDiamond
        {
            get {return FreeDiamond_;}
            set {FreeDiamond_=value;}
        }

        //----------------------------------------------------------------------【设置/获得 活力值】
        public int LifeNum
        {
            get {return LifeNum_;}
            set {LifeNum_=value;}
        }

        //----------------------------------------------------------------------【设置/获得 活力值恢复时间】
        public float LifeRecoverTime
        {
            get {return LifeRecoverTime_;}
            set {LifeRecoverTime_=value;}
        }

        //----------------------------------------------------------------------【设置/获得 限时满活力状态】
        public bool IsGetLimitedTime
        {
            get {return bIsGetLimitedTime_;}
            set {bIsGetLimitedTime_=value;}
        }

        //----------------------------------------------------------------------【设置/获得 获得总钻石】
        public int TotalDiamond
        {
            get {return TotalDiamond_;}
            set {TotalDiamond_=value;}
        }
        //----------------------------------------------------------------------【设置/获得 击杀总Boss数】
        public int TotalBoss
        {
            get { return TotalBoss_; }
            set { TotalBoss_ = value; }
        }
        //----------------------------------------------------------------------【设置/获得 获得总战斗金币】
        public int TotalBattleGold
        {
            get { return TotalBattlaGold_; }
            set { TotalBattlaGold_ = value; }
        }
        //----------------------------------------------------------------------【设置/获得 击杀总敌人数】
        public int TotalEnemyNumber
        {
            get { return TotalEnemyNumber_; }
            set { TotalEnemyNumber_ = value; }
        }
        //----------------------------------------------------------------------【设置/获得 击杀总野怪数】
        public int TotalNatureNumber
        {
            get { return TotalNatureNumber_; }
            set { TotalNatureNumber_ = value; }
        }
	//======================================================================【数据获取/保存】

	//----------------------------------------------------------------------【团队印记读取】
        public void SetPlayerDeviceData()
        {
            PlayerDeviceData_=ISingleton<CGameDataConfig>.Instance().ReadPlayerDeviceData();
        }
        /// <summary>
        /// Loads the device data on first use if it is still null, so callers get a value even
        /// before SetInstance has reached SetPlayerDeviceData.
        /// </summary>
        public CPlayerData GetPlayerDeviceData()
        {
            if (PlayerDeviceData_==null)
            {
                SetPlayerDeviceData();
            }

            return PlayerDeviceData_;
        }

	//----------------------------------------------------------------------【印记塔读取】
        public void SetReadCrystalData()
        {
            // InitTemplete and then InitSkill run on the freshly read record before anything can
            // reach it through GetCrystalData.
            CrystalData_=ISingleton<CGameDataConfig>.Instance().ReadCrystalData();
            CrystalData_.InitTemplete();
            CrystalData_.InitSkill();
        }
        public CTangSengData GetCrystalData()
        {
            return CrystalData_;
        }

	//----------------------------------------------------------------------【团队读取游戏日志】
        public CGameLogManager GetReadGameLogMgr()
        {
            return ReadGameLogMgr_;
        }

        public void SetReadGameLogMgr()
        {
            // Reads the log file for the current read index, so GameLogList_ must be loaded first.
            ReadGameLogMgr_=ISingleton<CGameDataConfig>.Instance().ReadGameLog(GameLogList_.CurReadLogIndex);
        }

	//----------------------------------------------------------------------【团队游戏日志编写】
        public CGameLogManager GetWriteGameLogMgr()
        {
            return WriteGameLogMgr_;
        }

        public void SetWriteGameLogMgr()
        {
            WriteGameLogMgr_=ISingleton<CGameDataConfig>.Instance().ReadGameLog(GameLogList_.CurWriteLogIndex);
        }

	//----------------------------------------------------------------------【IOS内购订单列表】
        public CPlayerIosOrderMessage GetIosOrderMessage()
        {
            return IosOrderMessage_;
        }

        public void SetIosOrderMessage()
        {
            IosOrderMessage_=ISingleton<CGameDataConfig>.Instance().ReadLastIOSOrderIds();
        }

	//----------------------------------------------------------------------【游戏日志列表】
        public CPlayerGameLog GetGameLogList()
        {
            return GameLogList_;
        }

        public void SetGameLogList()
        {
            GameLogList_=ISingleton<CGameDataConfig>.Instance().ReadGameLogList();
        }

	//----------------------------------------------------------------------【支付日志】
        public void SetPlayerGameShopLog()
        {
            PlayerGameShopLog_=ISingleton<CGameDataConfig>.Instance().ReadGameShopLog();
        }
        public CPlayerGameShopLog GetPlayerGameShopLog()
        {
            return PlayerGameShopLog_;
        }

	//----------------------------------------------------------------------【团队成就数据读取】
        public Dictionary<int, CAchievementCompleteData> GetAchievementData()
        {
            // Returns the dictionary held by the shared CAchievementDataManager; before
            // SetAchievementData has run, Achievement_ is null and this throws a
            // NullReferenceException.
            return Achievement_.AchievementList_;
        }

        public void SetAchievementData()
        {
            // The loaded dictionary is stored in the manager singleton, and this class keeps a
            // reference to that same manager, so a change made through either one is seen by both.
            ISingleton<CAchievementDataManager>.Instance().AchievementList_=ISingleton<CGameDataConfig>.Instance().ReadAchievementData();
            Achievement_=ISingleton<CAchievementDataManager>.Instance();
        }


	//----------------------------------------------------------------------【新手引导】
        public CNewbieGuideProgress GetNewbieGuideProgress()
        {
            return NewbieGuideProgress_;
        }

        public void SetNewbieGuideProgress()
        {
            NewbieGuideProgress_=ISingleton<CGameDataConfig>.Instance().ReadNewbieGuideProgress();
        }

	//----------------------------------------------------------------------【团队订单数据读取】
        public void SetLastOrderID()
        {
            // Loads the order IDs straight into the CGameOrderManager singleton's queue; this
            // class keeps no copy.
            ISingleton<CGameOrderManager>.Instance().QueueInfos=ISingleton<CGameDataConfig>.Instance().ReadLastOrderIds();
        }
	//================================== 每日任务 ============================================================================
        public Dictionary<int, CDayTaskCompleteData> GetDayTaskData()
        {
            return DayTask_.DayTaskList_;
        }
        //----------------------------------- 每日任务清零 ---------------------------------------------------
        public void ResetDayTask()
        {
            // Sets each task's completion from its current count against the config target, and
            // marks every task as already rewarded, so GetDayTaskCanDevelop returns zero right
            // afterwards.
            foreach (KeyValuePair<int, CDayTaskCompleteData> item in DayTask_.DayTaskList_)
            {
                CDayTaskData data=ISingleton<CDayTaskConfig>.Instance().GetDayTasklByItemID(item.Key);
                if (item.Value.CurNum>=data.Data)
                {
                    item.Value.IsComplete=true;
                }
                else
                {
                    item.Value.IsComplete=false;
                }
                item.Value.IsGetDiamond=true;
            }
        }
        /// <summary>
        /// Decides whether a 5 AM boundary has passed since DayTaskTime. On the same date it is
        /// true only if the stored hour was before 5 and the current hour is 5 or later: 03:00 to
        /// 06:00 gives true, and 06:00 to 09:00 gives false. On a later date it is false only when
        /// the stored time was 5 or later and now is before 5 on the very next day, as with 23:00
        /// to 02:00; every other later date gives true. A current date earlier than the stored one
        /// gives false.
        /// </summary>
        public bool IsChangeDayTaskData()//根据时间，判断今天是否需要清零
        {
            DateTime data1=DateTime.Parse(DayTaskTime);
            DateTime data2=DateTime.Now;

            if (data1.Date==data2.Date)
            {
                if (data1.Hour<5&&data2.Hour>=5)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (data2.Date>data1.Date)//第二天
            {
                if (data2.Hour<5&&data2.Date==data1.Date.AddDays(1)&&data1.Hour>=5)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
        //-------------------------------------- 【团队】每日任务读取 -----------------------------------------------
        public void SetDayTaskData()
        {
            // On a new day, the fresh timestamp is saved with the player data before the day-task
            // file is deleted and the task data is read again. In both branches DayTask_ ends up
            // pointing at the shared CDayTaskDataManager.
            if (IsChangeDayTaskData())
            {
                DayTaskTime=DateTime.Now.ToString();
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(Instance_);
                ISingleton<CGameDataConfig>.Instance().DeleteDayFile();
                ISingleton<CDayTaskDataManager>.Instance().DayTaskList_=ISingleton<CGameDataConfig>.Instance().ReadDayTaskData();
                DayTask_=ISingleton<CDayTaskDataManager>.Instance();
            }
            else
            {
                ISingleton<CDayTaskDataManager>.Instance().DayTaskList_=ISingleton<CGameDataConfig>.Instance().ReadDayTaskData();
                DayTask_=ISingleton<CDayTaskDataManager>.Instance();
            }
        }


	//----------------------------------------------------------------------【团队每日登陆数据读取】
        public void SetDayCheckData()
        {
            // Works on the record held by CSystemDayCheckDataManager, so that manager must already
            // hold its data.
            CDayCheckDataProgress dayCheck=ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_;
            DateTime data1=DateTime.Parse(dayCheck.DayCheckTime);
            // data2 becomes the most recent 5 AM: at 03:00 it moves back to 05:00 of the previous
            // day, and at 10:00 it stays at 05:00 today.
            DateTime data2=DateTime.Now.Date.AddHours(5);//每天5点换天
            if (DateTime.Now.Hour<5)
            {
                data2=data2.AddDays(-1);
            }
            if (data1<data2)//上次签到之后已经换天，今天还没签到
            {
                // Only clears the flags in memory; nothing is saved here.
                dayCheck.IsGetToday=false;
                dayCheck.TodayAddNumber_=0;
            }
        }

	//----------------------------------------------------------------------【团队场景通关数据读取】
        public void SetSceneProgress()
        {
            // Besides loading progress, this starts a new owned-tower cache list rather than
            // clearing the old one, so a list obtained earlier through GetHaveTowerList is no
            // longer updated.
            SceneProgress_=ISingleton<CGameDataConfig>.Instance().ReadSceneProgressData();
            IsHaveTowerList=new List<int>();
            for (int i=0;i<TowerList_.Count;i++)
            {
                if (TowerList_[i].IsHave_)
                {
                    IsHaveTowerList.Add(TowerList_[i].templeteID);
                }
            }
        }

        public CPlayerSceneProgress GetSceneProgress()
        {
            return SceneProgress_;
        }

	//----------------------------------------------------------------------【添加对于敌人图标Tips的记录】
        public void AddLookEnemy(int id)
        {
            // Adding an ID that is already present does nothing.
            if (!AllGetLookEnemy_.Contains(id))
            {
                AllGetLookEnemy_.Add(id);
            }
        }

	//----------------------------------------------------------------------【判断时候对于图标记录】
        public bool IsGetLookEnemy(int id)
        {
            if (AllGetLookEnemy_.Contains(id))
            {
                return true;
            }

            return false;
        }

	//----------------------------------------------------------------------【设置增加活动最大次数】
        public void AddMaxEnergyNum(int number=1)
        {
            // Each call adds one and then caps the value at 5: 4 becomes 5, and 5 stays 5.
            MaxEnergyNum=MaxEnergyNum+1;
            if (MaxEnergyNum>=5)
            {
                MaxEnergyNum=5;
            }
        }

        /// <summary>
        /// Writes every loaded part through CGameDataConfig. Achievement_, DayTask_ and the game
        /// log buffers are dereferenced, so SetInstance must have run first.
        /// </summary>
        public void SaveTime()//特殊的转向时
        {
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(Instance_);

            ISingleton<CGameDataConfig>.Instance().WriteSceneProgressData(SceneProgress_);
            ISingleton<CGameDataConfig>.Instance().WriteAchievementData(Achievement_.AchievementList_);
            ISingleton<CGameDataConfig>.Instance().WriteDayTaskData(DayTask_.DayTaskList_);
            ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CrystalData_);
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(PlayerGameShopLog_);
            ISingleton<CGameDataConfig>.Instance().WriteLastIosOrderIds(IosOrderMessage_);

            // SaveWriteGameLogData can advance CurWriteLogIndex. GameLogList_ is written after it,
            // so the saved list carries the new index.
            SaveWriteGameLogData();
            ISingleton<CGameDataConfig>.Instance().WritePlayerDeviceData(PlayerDeviceData_);
            ISingleton<CGameDataConfig>.Instance().WritePlayerGameLogList(GameLogList_);
            ISingleton<CGameDataConfig>.Instance().WriteNewbieGuideProgress(NewbieGuideProgress_);
        }

        /// <summary>
        /// Writes the read-side buffer back to its file, and moves on only if that buffer is empty.
        /// It returns true only when the empty file is also the write file, meaning nothing is left
        /// to read. In that case the completion event is broadcast and the reader is pointed at the
        /// write buffer.
        /// </summary>
        public bool SaveReadGameLogData()
        {
            // The file path is the log directory, then the index number, then the value
            // CheckIsLogin returns, joined as strings; the write side builds its path the same
            // way.
            ISingleton<CGameDataConfig>.Instance().WriteGameLogData(ReadGameLogMgr_,ISingleton<CGameDataConfig>.Instance().GetGamelogPath()+GameLogList_.CurReadLogIndex+ISingleton<CGameDataConfig>.Instance().CheckIsLogin());

            if (ReadGameLogMgr_.LogList.Count==0)
            {
                if (GameLogList_.CurReadLogIndex==GameLogList_.CurWriteLogIndex)
                {
                    Messenger.Broadcast(ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
                    ReadGameLogMgr_=WriteGameLogMgr_;
                    return true;
                }
                else if (GameLogList_.CurReadLogIndex<GameLogList_.CurWriteLogIndex)
                {
                    // When the empty file lies behind the write index, that file is deleted and
                    // the read index moves up by one. With read 2 and write 4, file 2 is deleted,
                    // the read index becomes 3, the list is saved and file 3 is loaded. With read
                    // 3 and write 4, the read index becomes 4 and the reader shares the write
                    // buffer.
                    ISingleton<CGameDataConfig>.Instance().DeleteLogFile(GameLogList_.CurReadLogIndex);
                    GameLogList_.CurReadLogIndex=GameLogList_.CurReadLogIndex+1;

                    if (GameLogList_.CurReadLogIndex==GameLogList_.CurWriteLogIndex)
                    {
                        ReadGameLogMgr_=WriteGameLogMgr_;
                    }
                    else if (GameLogList_.CurReadLogIndex<GameLogList_.CurWriteLogIndex)
                    {
                        ISingleton<CGameDataConfig>.Instance().WritePlayerGameLogList(GameLogList_);
                        Instance_.SetReadGameLogMgr();
                    }
                }
            }
            // Also returned whenever the read buffer still holds entries.
            return false;
        }

        public void SaveWriteGameLogData()
        {
            // Always writes the current buffer to its file. At 100 or more entries the index moves
            // to the next file, the list is saved so the new index survives a restart, and a
            // buffer for the new index is loaded. For example, 100 entries at index 3 cause file 3
            // to be written, and writing continues in file 4.
            if (WriteGameLogMgr_.LogList.Count<100)
            {
                ISingleton<CGameDataConfig>.Instance().WriteGameLogData(WriteGameLogMgr_,ISingleton<CGameDataConfig>.Instance().GetGamelogPath()+GameLogList_.CurWriteLogIndex+ISingleton<CGameDataConfig>.Instance().CheckIsLogin());
            }
            else
            {
                ISingleton<CGameDataConfig>.Instance().WriteGameLogData(WriteGameLogMgr_,ISingleton<CGameDataConfig>.Instance().GetGamelogPath()+GameLogList_.CurWriteLogIndex+ISingleton<CGameDataConfig>.Instance().CheckIsLogin());
                GameLogList_.CurWriteLogIndex=GameLogList_.CurWriteLogIndex+1;
                ISingleton<CGameDataConfig>.Instance().WritePlayerGameLogList(GameLogList_);

                Instance_.SetWriteGameLogMgr();
            }
        }

	//----------------------------------------------------------------------【重新设置钻石】
        public void SetAllDiamond(int buydiamond,int freediamond)//设置钻石数
        {
            // Replaces both balances directly, with no zero floor, change event or achievement
            // credit.
            BuyDiamond_=buydiamond;
            FreeDiamond_=freediamond;
        }

        public int GetAllDiamond()
        {
            // The spendable total is the sum of the two pools.
            return BuyDiamond_+FreeDiamond_;
        }

	//----------------------------------------------------------------------【增加钻石】
        public void AddDiamond(int diamond,bool isfree=true)
        {
            // Adds to one pool, then floors both pools at 0, so a negative amount can remove
            // diamonds without going below zero: free 10 with diamond −15 ends at 0. The
            // achievement counter receives the amount as passed, including negative values.
            if (isfree)
            {
                FreeDiamond_=FreeDiamond_+diamond;
            }
            else
            {
                BuyDiamond_=BuyDiamond_+diamond;
            }

            if (FreeDiamond_<0)
            {
                FreeDiamond_=0;
            }
            if (BuyDiamond_<0)
            {
                BuyDiamond_=0;
            }
            Messenger.Broadcast(ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
            Achievement_.AddDataforType(EAchievementKind.EN_GET_DIAMOND,diamond);
        }

        /// <summary>
        /// Same pool update as AddDiamond, but with no zero floor, no change event and no
        /// achievement credit.
        /// </summary>
        public void AddHindDiamond(int diamond,bool isfree=true)
        {
            if (isfree)
            {
                FreeDiamond_=FreeDiamond_+diamond;
            }
            else
            {
                BuyDiamond_=BuyDiamond_+diamond;
            }
        }

        /// <summary>
        /// Spends free diamonds first and takes the rest from bought ones. It returns the amount
        /// taken from the free pool. With free 30, bought 50 and a cost of 40, it returns 30,
        /// bought becomes 40 and free becomes 0. With free 60 and a cost of 40, it returns 40 and
        /// free becomes 20. The daily-task counter is credited with the full cost.
        /// </summary>
        public int CoustDiamond(int diamond)
        {
            int coustDiamond=0;
            if (diamond>FreeDiamond_)
            {
                coustDiamond=FreeDiamond_;
                BuyDiamond_=BuyDiamond_+FreeDiamond_-diamond;
                FreeDiamond_=0;
            }
            else
            {
                coustDiamond=diamond;
                FreeDiamond_=FreeDiamond_-diamond;
            }

            Messenger.Broadcast(ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
            DayTask_.AddDataforType(EDayTaskType.EN_COUST_DAMOND,diamond);
            return coustDiamond;
        }

	//----------------------------------------------------------------------【活力值恢复】
        public void UpdateTime()
        {
            // Counts down one unit per call. Once the timer drops below zero, either life is full
            // and the timer parks at 0, or one point is granted. For example, with the timer at 0
            // and life below the maximum, the timer becomes −1, one life is added, a resource log
            // entry is made, player data and the log are saved, the logs are sent, and the
            // countdown restarts at MaxLifeTime.
            if (LifeRecoverTime_>=0)
            {
                LifeRecoverTime_--;
            }
            if (LifeRecoverTime_<0)
            {
                if (LifeNum_>=CGlobleConfig.maxLifeNum)
                {
                    LifeRecoverTime_=0;
                    Messenger.Broadcast(ESystemEventType.EN_LIFE_NUM_CHANGE);
                    return;
                }
                else
                {
                    LifeNum_++;
                    Instance().GetWriteGameLogMgr().CreateResourceChangeLog(2,string.Empty,"[]",0,1,"[]",string.Empty);
                    ISingleton<CGameDataConfig>.Instance().WritePlayerData(Instance());
                    Instance().SaveWriteGameLogData();
                    ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                    Messenger.Broadcast(ESystemEventType.EN_LIFE_NUM_CHANGE);
                    LifeRecoverTime_=(int)CGlobleConfig.MaxLifeTime;
                }
            }
            
            // Refreshed on every call, so IsHaveFreeLottery measures away time from the last
            // update.
            DataTime=DateTime.Now.ToString();

        }

	//----------------------------------------------------------------------【增加活力值】
        public bool AddLife(int num=1)
        {
            // Returns true only when life was already at or above the maximum before the add. The
            // add still happens in that case, so life can go above the maximum this way.
            // Otherwise, reaching the maximum stops the countdown and the method returns false.
            if (LifeNum_>=CGlobleConfig.maxLifeNum)
            {
                LifeNum=LifeNum+num;
                LifeRecoverTime_=0;
                Messenger.Broadcast(ESystemEventType.EN_LIFE_NUM_CHANGE);
                return true;
            }

            LifeNum_=LifeNum_+num;
            if (LifeNum>=CGlobleConfig.maxLifeNum)
            {
                LifeRecoverTime_=0;
            }
            Messenger.Broadcast(ESystemEventType.EN_LIFE_NUM_CHANGE);

            return false;
        }

	//----------------------------------------------------------------------【扣除活力值】
        public void UserLife(int num=1)
        {
            // While the limited full-life state is on, no life is spent and life is set to the
            // maximum.
            if (bIsGetLimitedTime_)
            {
                LifeNum_=CGlobleConfig.maxLifeNum;
            }
            else
            {
                // Timer rules after the deduction: if life is still at or above the maximum, no
                // countdown runs; the first point below the maximum starts a fresh full countdown;
                // for further points, an idle timer at zero is started and a running one keeps
                // going. If the maximum were 5, going from 5 to 4 restarts the countdown, and
                // going from 4 to 3 leaves it running.
                LifeNum_=LifeNum_-num;
                if (LifeNum_>=CGlobleConfig.maxLifeNum)
                {
                    LifeRecoverTime_=0;
                }
                else if (LifeNum_==CGlobleConfig.maxLifeNum-1)
                {
                    LifeRecoverTime_=(int)CGlobleConfig.MaxLifeTime;
                }
                else if (LifeRecoverTime_==0)
                {
                    LifeRecoverTime_=(int)CGlobleConfig.MaxLifeTime;
                }

                DataTime = DateTime.Now.ToString();
                // Life is floored at zero after the deduction.
                if (LifeNum_<=0)
                {
                    LifeNum_=0;
                }
            }
            
            Messenger.Broadcast(ESystemEventType.EN_LIFE_NUM_CHANGE);
        }

	//----------------------------------------------------------------------【判断免费抽取是否恢复】
        public void IsHaveFreeLottery()
        {
            // Catches up life recovery for the time since DataTime. If life is already full, only
            // the countdown is stopped.
            if (LifeNum_>=CGlobleConfig.maxLifeNum)
            {
                LifeRecoverTime_=0;
                return;
            }
            DateTime data1=DateTime.Parse(DataTime);
            // Duration() keeps the gap positive even if the clock has moved backwards.
            TimeSpan ts=DateTime.Now.Subtract(data1).Duration();

            // DataTime moves to now before the calculation, so the next call measures only from
            // this point.
            DataTime = DateTime.Now.ToString();
            // Being away a full day or more fills life.
            if (ts.Days>0)
            {
                LifeNum_=CGlobleConfig.maxLifeNum;
                LifeRecoverTime_=0;
            }
            else
            {
                // Uses whole hours only. If they already cover the seconds needed to refill every
                // missing point at MaxLifeTime each, life is filled; shorter gaps fall through to
                // the exact second count.
                if (ts.Hours*3600>CGlobleConfig.MaxLifeTime*(CGlobleConfig.maxLifeNum-LifeNum))
                {
                    LifeNum_=CGlobleConfig.maxLifeNum;
                    LifeRecoverTime_=0;
                }
                else
                {
                    // Both mins and re hold the elapsed seconds; days are zero in this branch.
                    int mins=ts.Hours*3600+ts.Minutes*60+ts.Seconds;
                    float re=mins;

                    // Three cases compare elapsed seconds re with the running timer T and the
                    // period M. If re lies between T and M, the running point completes: with M
                    // 300, T 100 and re 250, one life is added and T becomes 300 − 150 = 150; with
                    // no timer running, T becomes M − re and no life is added. If re is below T,
                    // the timer just shrinks. If re is at least M, one life is added per whole
                    // period, plus one more if the remainder exceeds T: with T 100 and re 700, two
                    // lives are added, the remainder 100 is not above 100, and T becomes 0.
                    if (re>=LifeRecoverTime_ && re<CGlobleConfig.MaxLifeTime)
                    {
                        if (LifeRecoverTime_!=0)
                        {
                            LifeNum_++;
                            LifeRecoverTime_=CGlobleConfig.MaxLifeTime-(re-LifeRecoverTime_);
                        }
                        else
                        {
                            LifeRecoverTime_=CGlobleConfig.MaxLifeTime-re;

                        }
                    }
                    else if (re<LifeRecoverTime_)
                    {
                        LifeRecoverTime_=LifeRecoverTime_-re;
                    }
                    else if (re>=CGlobleConfig.MaxLifeTime)
                    {
                        LifeNum_=LifeNum_+(int)(re/CGlobleConfig.MaxLifeTime);
                        if (re % CGlobleConfig.MaxLifeTime>LifeRecoverTime_)
                        {
                            LifeNum_++;
                            LifeRecoverTime_=CGlobleConfig.MaxLifeTime-re % CGlobleConfig.MaxLifeTime+LifeRecoverTime_;
                        }
                        else
                        {
                            LifeRecoverTime_=LifeRecoverTime_-re % CGlobleConfig.MaxLifeTime;
                        }
                    }
                }

                // Caps life at the maximum and saves the player data; the one-day branch above
                // does not reach this save.
                if (LifeNum_>=CGlobleConfig.maxLifeNum)
                {
                    LifeNum_=CGlobleConfig.maxLifeNum;
                    LifeRecoverTime_=0;
                }
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(Instance_);
            }
        }

	//----------------------------------------------------------------------【判断当前所在的关卡和场景信息】
        public int GetChoseSceneId()
        {
            return CurChoseSceneIndex_;
        }
        public void SetChoseSceneId(int index)
        {
            CurChoseSceneIndex_=index;
        }
        public int GetChoseLevelId()
        {
            return CurChoseLevelIndex_;
        }
        public void SetChoseLevelId(int index)
        {
            CurChoseLevelIndex_=index;
        }

	//----------------------------------------------------------------------【印记塔Id】
        public List<int> GetHaveTowerList()
        {
            // Returns the cache list itself rather than a copy, so callers see later changes to
            // it.
            return IsHaveTowerList;
        }

        public void SetHaveTowerList()
        {
            // Rebuilds the owned-ID cache from TowerList_ in list order, keeping the same list
            // object.
            IsHaveTowerList.Clear();
            for (int i=0;i<TowerList_.Count;i++)
            {
                if (TowerList_[i].IsHave_)
                {
                    IsHaveTowerList.Add(TowerList_[i].templeteID);
                }
            }
        }

	//----------------------------------------------------------------------【印记塔数据接口】
        public void AddTowerChip(int towerid,int number=1)
        {
            // Applies to every entry with this template ID. A negative number removes chips, and
            // the count is floored at 0.
            for (int i=0;i<TowerList_.Count;i++)
            {
                if (TowerList_[i].templeteID==towerid)
                {
                    TowerList_[i].ChipNumber_=TowerList_[i].ChipNumber_+number;
                    if (TowerList_[i].ChipNumber_<0)
                    {
                        TowerList_[i].ChipNumber_=0;
                    }
                }
            }
        }

        public bool IsHaveTower(int towerid)
        {
            // True only when an entry with this ID exists and is owned.
            for (int i=0;i<TowerList_.Count;i++)
            {
                if (TowerList_[i].templeteID==towerid&&TowerList_[i].IsHave_)
                {
                    return true;
                }
            }

            return false;
        }

        public bool AddTower(int towerid)
        {
            // Returns false only when the matching tower is already owned. An ID with no entry
            // also returns true without changing anything. Otherwise the tower is marked owned and
            // its ID is added to the cache once.
            for (int i=0;i<TowerList_.Count;i++)
            {
                if (TowerList_[i].templeteID==towerid)
                {
                    if (TowerList_[i].IsHave_)
                    {
                        return false;
                    }
                    else
                    {
                        TowerList_[i].IsHave_=true;
                        if (!IsHaveTowerList.Contains(towerid))
                        {
                            IsHaveTowerList.Add(towerid);
                        }
                    }
                }
            }

            return true;
        }

        public void ResetTowerData()
        {
            // Clears ownership and chips for every tower. IsHaveTowerList keeps its contents until
            // SetHaveTowerList or SetSceneProgress rebuilds it.
            for (int i=0;i<TowerList_.Count;i++)
            {
                TowerList_[i].IsHave_=false;
                TowerList_[i].ChipNumber_=0;
            }
        }

        public void ResetTower(int id)
        {
            for (int i=0;i<TowerList_.Count;i++)
            {
                if (TowerList_[i].templeteID==id)
                {
                    TowerList_[i].IsHave_=false;
                    TowerList_[i].ChipNumber_=0;
                }
            }
        }

        public CTowerData GetTowerData(int towerid)
        {
            // Returns the first entry with this template ID, or null if there is none.
            for (int i=0;i<TowerList_.Count;i++)
            {
                if (towerid==TowerList_[i].templeteID)
                {
                    return TowerList_[i];
                }
            }
            return null;
        }

	//----------------------------------------------------------------------【成就】
        public void AddTotalDiamond(int diamond)
        {
            // These totals only add the argument, with no clamp, so a negative argument lowers
            // them.
            TotalDiamond_=TotalDiamond_+diamond;
        }
        public void AddTotalBoss(int number=1)
        {
            TotalBoss_=TotalBoss_+number;
        }
        public void AddTotalBattleGold(int number)
        {
            TotalBattlaGold_=TotalBattlaGold_+number;
        }
        public void AddTotalEnemy(int number=1)
        {
            TotalEnemyNumber_=TotalEnemyNumber_+number;
        }
        public void AddTotalNature(int number=1)
        {
            TotalNatureNumber_=TotalNatureNumber_+number;
        }
	//----------------------------------------------------------------------【获得残留升级数目】
        public int GetTangSengDevelop()
        {
            // Counts up to two pending items for the crystal record: one when PropertyCount is
            // non-zero and one when Strength is zero. SetReadCrystalData must have run first.
            int number=0;

            if (CrystalData_.PropertyCount!=0)
            {
                number++;
            }

            if (CrystalData_.Strength==0)
            {
                number++;
            }

            return number;
        }

	//----------------------------------------------------------------------【获得印记塔残留升级数目】
        public int GetTowerListCanDevelop(bool isSellChip=true)
        {
            // Each tower can add up to two: one when CanHave is true and one when CanAdvanced is
            // true.
            int number=0;

            for (int i=0;i<TowerList_.Count;i++)
            {
                if (TowerList_[i].CanHave())
                {
                    number++;
                }
                if (TowerList_[i].CanAdvanced())
                {
                    number++;
                }
            }

            return number;
        }
	//----------------------------------------------------------------------【获得每日任务残留升级数目】
        public int GetDayTaskCanDevelop()
        {
            // Counts completed tasks whose reward has not been taken; right after ResetDayTask
            // this is zero.
            int number=0;
            foreach (KeyValuePair<int, CDayTaskCompleteData> item in DayTask_.DayTaskList_)
            {
                if (item.Value.IsComplete&&!item.Value.IsGetDiamond)
                {
                    number++;
                }
            }
            return number;
        }
	//----------------------------------------------------------------------【获得每日登录残留升级数目】
        public int GetDayCheckCanDevelop()
        {
            // Returns 1 when today's check-in has not been taken and 0 otherwise; SetDayCheckData
            // clears that flag once the 5 AM boundary has passed.
            int number=0;
            if (!ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.IsGetToday)
            {
                number++;
            }
            return number;
        }
	//----------------------------------------------------------------------【获得成就残留升级数目】
        public int GetAchievementCanDevelop()
        {
            // Counts completed achievements whose reward has not been taken.
            int number=0;
            foreach (KeyValuePair<int, CAchievementCompleteData> item in Achievement_.AchievementList_)
            {
                if (item.Value.IsComplete&&!item.Value.IsGetDiamond)
                {
                    number++;
                }
            }

            return number;
        }
	//----------------------------------------------------------------------【邮件残留升级数目】
        public int GetMailCountCanDevelop()
        {
            int number=0;

            // Counts mails whose IsCheck flag is still false.
            for (int i=0;i<ISingleton<CSystemMailDataManager>.Instance().MailDataList.Count;i++)
            {
                if (!ISingleton<CSystemMailDataManager>.Instance().MailDataList[i].IsCheck)
                {
                    number++;
                }
            }

            return number;

        }
	//----------------------------------------------------------------------【友情点残留升级数目】
        public int GetShopCanDevelop()
        {
            // Always returns 0.
            int number=0;
            return number;
        }
	//----------------------------------------------------------------------【首冲残留升级数目】
        public int GetRechargeCanDevelop()
        {
            // Returns 1 only when a recharge has happened but its reward has not been received.
            if (!Instance().GetPlayerGameShopLog().IsReceiveRecharge&&Instance().GetPlayerGameShopLog().IsRecharge)
            {
                return 1;
            }

            return 0;
        }
	//----------------------------------------------------------------------【每日签到残留升级数目】
        public int GetEveryDayRewardCanDevelop()
        {
            // Counts only when the chosen scene index is one less than the reward manager's scene
            // ID. It then checks reward slots 0, 1 and 2, and counts each slot that is not
            // completed and can be received.
            if (Instance().GetChoseSceneId()!=ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetSceneID()-1)
            {
                return 0;
            }

            int number=0;
            for (int i=0;i<3;i++)
            {
                if (!ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(i)&&ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(i))
                {
                    number++;
                }
            }

            return number;
        }
    }
}
