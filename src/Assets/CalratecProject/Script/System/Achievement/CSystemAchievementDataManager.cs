/*
 * Holds the player's achievement state. It keeps five category lists of achievement definitions,
 * taken from CAchievementConfig when the singleton is built, and the per-ID completion records
 * that InitData loads. It also keeps running tallies of claimed and finished achievements per
 * category. Grid items read AchievementList_ to show progress, and they add to the tallies as they
 * display claimed or finished entries. The config singleton must be filled before this singleton
 * is first created, and InitData must run before any lookup into AchievementList_.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Calratec;

//系统成就数据管理器
public class CSystemAchievementDataManager : ISingleton<CSystemAchievementDataManager>
{
    public List<CAchievementModelData> SummonerList = null;        //召唤师成就
    public List<CAchievementModelData> GameList = null;            //战斗成就
    public List<CAchievementModelData> LevelList = null;           //关卡成就
    public List<CAchievementModelData> TreasureList = null;        //财宝成就
    public List<CAchievementModelData> SpecialList = null;         //特殊成就

    /// <summary>
    /// Counts are stored as ObscuredInt so the in-memory value stays encoded. The int properties
    /// below convert on each get and set.
    /// </summary>
    private ObscuredInt _summonerCount = 0;           //召唤师成就数量
    private ObscuredInt _GameCount = 0;               //战斗成就数量
    private ObscuredInt _LevelCount = 0;              //关卡成就数量
    private ObscuredInt _TreasureCount = 0;           //财宝成就数量
    private ObscuredInt _SpecialCount = 0;            //特殊成就数量

    /// <summary>
    /// Five slots raised by the grid item's FinishDiamondUpdate, in the order summoner 0, game 1,
    /// level 2, treasure 3, special 4. A type outside these five adds to none of them.
    /// </summary>
    public List<int> FinishAchievementCount = new List<int>(5) { 0, 0, 0, 0, 0 };            //完成数量

    /// <summary>
    /// Keyed by achievement ID. It stays null until InitData runs.
    /// </summary>
    public Dictionary<int, CAchievementCompleteData> AchievementList_;      //成就数据

    //召唤师
    public int SummonerCount
    {
        get { return _summonerCount; }
        set { _summonerCount = value; }
    }

    //战斗
    public int GameCount
    {
        get { return _GameCount; }
        set { _GameCount = value; }
    }

    //关卡
    public int LevelCount
    {
        get { return _LevelCount; }
        set { _LevelCount = value; }
    }

    //财宝
    public int TreasureCount
    {
        get { return _TreasureCount; }
        set { _TreasureCount = value; }
    }

    //特殊
    public int SpecialCount
    {
        get { return _SpecialCount; }
        set { _SpecialCount = value; }
    }

    public CSystemAchievementDataManager()
    {
        // The config's list references are read once here, so if the config later assigns a new
        // list to one of its fields, this manager keeps the earlier one.
        SummonerList = ISingleton<CAchievementConfig>.Instance().SummonerList_;
        GameList = ISingleton<CAchievementConfig>.Instance().GameList_;
        LevelList = ISingleton<CAchievementConfig>.Instance().LevelList_;
        TreasureList = ISingleton<CAchievementConfig>.Instance().TreasureList_;
        SpecialList = ISingleton<CAchievementConfig>.Instance().SpecialList_;
    }

    //初始化数据
    public void InitData()
    {
        AchievementList_ = CGameData.Instance().GetAchievementData();
    }

    //获取某类成就的次数
    public int GetNumberByKind(int kind)
    {
        // Returns 0 for an ID with no record. If InitData has not been called, the dictionary is
        // null and ContainsKey throws.
        if (AchievementList_.ContainsKey(kind))
        {
            return AchievementList_[kind].Number;
        }
        return 0;
    }

    //获取召唤师成就的数量
    public int GetSummonerAllNumber()
    {
        if (SummonerList != null)
        {
            return SummonerList.Count;
        }
        return 0;
    }

    //获取战斗成就的数量
    public int GetGameAllNumber()
    {
        if (GameList != null)
        {
            return GameList.Count;
        }
        return 0;
    }

    //获取关卡成就的数量
    public int GetLevelAllNumber()
    {
        if (LevelList != null)
        {
            return LevelList.Count;
        }
        return 0;
    }

    //获取财宝成就的数量
    public int GetTreasureAllNumber()
    {
        if (TreasureList != null)
        {
            return TreasureList.Count;
        }
        return 0;
    }


    //获取特殊成就的数量
    public int GetSpecialAllNumber()
    {
        if (SpecialList != null)
        {
            return SpecialList.Count;
        }
        return 0;
    }

    //获取成就的总数量
    public int GetAllNumber()
    {
        // The total comes from the config rather than being summed from the five lists held here.
        return ISingleton<CAchievementConfig>.Instance().GetAchievementCount();
    }


    public int GetAllCount()
    {
        // Sums the claimed tallies of all five categories, e.g. 2+1+0+3+1 = 7, to compare against
        // GetAllNumber.
        return SummonerCount + GameCount + LevelCount + TreasureCount + SpecialCount;
    }


}
