/*
 * Runs one tower-defence battle from setup to teardown as a shared controller reached through
 * ISingleton. StartGame resets the battle state, builds the road paths and the lists of tower,
 * nature and buff bundles, then starts a callback chain. That chain loads towers, the crystal, the
 * tower box, nature and buffs one bundle at a time. After the last buff bundle it places the
 * fortress, scene, tower boxes, nature and uncovered hidden towers, and attaches a CBattleManager.
 * Placing the first tower starts the enemy manager, and the battle ends through the fortress or
 * crystal events or NextWave, leading to WinBattle or FailBattle. Gold, energy, wave and speed
 * live in this object with each change broadcast through Messenger, and EndGame clears it all for
 * the next StartGame.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Per-battle state lives in instance fields. The constructor only builds the root objects, so
/// SceneData_, SelectTowerList_ and RandomTowerList_ must be assigned before StartGame, because
/// InitSceneData reads all three.
/// </summary>
public class CGameSceneControl : ISingleton<CGameSceneControl>
{
    /// <summary>
    /// Scene object named GameRoot, found once in the constructor. All root transforms, the enemy
    /// managers and the battle manager component are attached to it.
    /// </summary>
    public GameObject SceneObj_ = null;

    /// <summary>
    /// Set true on every path through WinBattle and false by FailBattle, InitSceneData and EndGame.
    /// It is passed with the medal to UpdateLevelProcess when a numbered scene is won.
    /// </summary>
    public ObscuredBool IsBattleWin_;
    /// <summary>
    /// Medal of the current battle. WinBattle picks it from crystal health, and it is EN_MEDAL_NONE
    /// after a loss or a fresh InitSceneData. Its int value is compared with LevelProcess_.isGM to
    /// count newly earned stars.
    /// </summary>
    public EMedalType BattleWinType_;
    /// <summary>
    /// Counts hidden time drops revealed this battle. CreateHiddenGoods raises it for goods value
    /// 2, GetOpenHiddenTime reads it, and InitSceneData resets it to 0.
    /// </summary>
    private int GetHiddenTimeNumber_ = 0;

    /// <summary>
    /// One of seven root transforms under GameRoot. InitRoot builds all seven together and EndGame
    /// destroys them together, and SceneRoot_ also serves as the built-or-not flag.
    /// </summary>
    private Transform NatureRoot_ = null;
    public Transform TowerRoot_ = null;
    private Transform TowerBoxRoot_ = null;
    private Transform EnemyRoot_ = null;
    private Transform SceneRoot_ = null;
    private Transform CrystalRoot_ = null;
    private Transform RoadRoot_ = null;

    /// <summary>
    /// Battle manager component added once every bundle has loaded. It is stopped on win or loss
    /// and destroyed in EndGame, so WinBattle and FailBattle need loading to have finished.
    /// </summary>
    private CBattleManager Manager_ = null;

    /// <summary>
    /// Spendable gold, raised by AddGold and lowered by DelGold. It is separate from getGold_,
    /// which only totals gold earned through AddGetGold.
    /// </summary>
    private ObscuredInt iGold_;
    private ObscuredInt getGold_;
    /// <summary>
    /// Number of waves started so far. NextWave advances it and clamps it at SceneData_.MaxWave.
    /// </summary>
    private ObscuredInt iWave_ = 0;
    /// <summary>
    /// Current speed code, one of 2, 1, 0 or -1, which SetGameSpeed maps onto Time.timeScale.
    /// </summary>
    private ObscuredInt iGameSpeed_ = 1;
    private ObscuredInt iRoadLength_;
    private ObscuredInt crystalExp_;

    /// <summary>
    /// Time.time at which enemies started coming. It is set by StartEnemyCome and again by
    /// StartGame.
    /// </summary>
    public ObscuredFloat fStartTime_;

    /// <summary>
    /// Speed code that was active before the last SetGameSpeed call; ResumsGameSpeed restores it.
    /// </summary>
    private int GameSpeed_;

    public CSceneData SceneData_;
    public List<CBuffData> BuffDataList_ = new List<CBuffData>();
    /// <summary>
    /// Maps a road index to the point-by-point path built by InitPath. Keys run from 0 to the road
    /// count minus one. EndGame clears it so that InitPath can Add the same keys again without a
    /// duplicate-key exception.
    /// </summary>
    public Dictionary<int, List<CScenePath>> AllPathDic = new Dictionary<int, List<CScenePath>>();
    /// <summary>
    /// Towers chosen for a normal battle, and the pool used for random battles. InitSceneData seeds
    /// TowerSkillTimeList from one of the two according to SceneData_.isRandomTower. CreateTower
    /// draws from RandomTowerList_ for template id 0. EndGame clears both lists, so they must be
    /// refilled before the next battle.
    /// </summary>
    public List<int> SelectTowerList_;
    public List<int> RandomTowerList_;
    /// <summary>
    /// Per-task done flags sent with the level result and filled in WinBattle. Its three slots
    /// limit how many level tasks WinBattle can index.
    /// </summary>
    public bool[] TaskListData = new bool[3];

    /// <summary>
    /// Skill energy. AddEnergyNum respects MaxEnergyNumber unless told to bypass it, and UseEnergy
    /// spends one at a time.
    /// </summary>
    private ObscuredInt energyNumber_;
    public ObscuredInt MaxEnergyNumber;
    /// <summary>
    /// Recoveries left after the crystal is lost. InitSceneData sets it to 1, and OverBattle offers
    /// the recover panel while it is above zero.
    /// </summary>
    private int RecoverNum = 0;

    /// <summary>
    /// Cell indices covered by nature objects. InitHiddenTower skips hidden towers on these cells,
    /// so those towers appear only when CreateHiddenTower runs after the nature above them is
    /// destroyed.
    /// </summary>
    public List<int> NatureStatusList_ = new List<int>();
    /// <summary>
    /// Maps a cell index to its clickable tower box. Entries are filled by InitTowerBox and
    /// NatureAddStatus, and SetTowerBoxActive and CreateTower find boxes only through this
    /// dictionary.
    /// </summary>
    public Dictionary<int, CTowerBoxAciton> TowerBoxList = new Dictionary<int, CTowerBoxAciton>();
    /// <summary>
    /// Kill count per tower id. NatureDestroyList below counts destroyed nature per id, and both
    /// counts feed the scene task check.
    /// </summary>
    private Dictionary<int, int> TowerAttackEnmeyList = new Dictionary<int,int>();
    public Dictionary<int, int> NatureDestroyList = new Dictionary<int, int>();

    /// <summary>
    /// Bundle names with their own cursor. Each cursor starts at -1 because the download methods
    /// increment before indexing, so the first call loads entry 0 and a call past the end moves to
    /// the next stage.
    /// </summary>
    public List<string> NatureResourceList_ = new List<string>();
    private int NatureResourceCount_ = -1;

    public List<CObjectResource> TowerResourceList_ = new List<CObjectResource>();
    private int TowerResourceCount_ = -1;

    public List<string> BuffResourceList_ = new List<string>();
    private int BuffResourceCount_ = -1;

    /// <summary>
    /// Maps a tower id to a skill time. InitSceneData seeds it with -100 for every tower that can
    /// appear in this battle.
    /// </summary>
    public Dictionary<int, float> TowerSkillTimeList = new Dictionary<int, float>();

    /// <summary>
    /// Wave that received the random boss, or -1 when none was added. EndGame uses it to take the
    /// boss back out of the shared wave list.
    /// </summary>
    private ObscuredInt RandomWave = -1;

    /// <summary>
    /// Pairs a tower template id with its prefab name, queued for bundle loading by
    /// InitTowerResourceData.
    /// </summary>
    public class CObjectResource
    {
        public int towerid = 0;
        public string towerprefab;
    }

    //构造
    public CGameSceneControl()
    {
        // GameRoot must already exist when the first instance is made, because InitRoot parents
        // every new root under its transform.
        SceneObj_ = GameObject.Find("GameRoot");

        InitRoot();
    }

    /// <summary>
    /// Int views over the obscured fields; reads and writes convert implicitly between int and the
    /// obscured type.
    /// </summary>
    public int iGold
    {
        get { return iGold_; }
        set { iGold_ = value; }
    }

    public int GetGold
    {
        get { return getGold_; }
        set { getGold_ = value; }
    }

    public int iGameSpeed
    {
        get { return iGameSpeed_; }
        set { iGameSpeed_ = value; }
    }

    public int iWave
    {
        get { return iWave_; }
        set { iWave_ = value; }
    }

    public int iRoadLength
    {
        get { return iRoadLength_; }
        set { iRoadLength_ = value; }
    }

    public int CrystalExp_
    {
        get { return crystalExp_; }
        set { crystalExp_ = value; }
    }

    public ObscuredInt EnergyNumber_
    {
        get { return energyNumber_; }
        set { energyNumber_ = value; }
    }
    /// <summary>
    /// 检索炮塔资源是否已加载
    /// </summary>
    /// <param name="name">塔名</param>
    /// <returns>是否已加载</returns>
    public bool IsContainsTowerResource(string name)
    {
        // Linear scan by exact prefab name. InitTowerResourceData uses it to keep one bundle entry
        // per prefab even when several hidden towers share that prefab.
        for (int i = 0; i < TowerResourceList_.Count; i++)
        {
            if (TowerResourceList_[i].towerprefab == name)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Remaining recoveries. InitSceneData starts it at 1, and DeleteRecoverNum lowers it by one
    /// with no floor.
    /// </summary>
    public int GetRecoverNum()
    {

        return RecoverNum;
    }

    public void DeleteRecoverNum()
    {
        RecoverNum--;
    }

    /// <summary>
    /// 能量是否达到上限
    /// </summary>
    /// <returns></returns>
    public bool IsEnergyMax()
    {
        // Energy at or above the cap counts as full. Energy pushed past the cap by AddEnergyNum
        // with duandai set still reports true here.
        if (EnergyNumber_ < MaxEnergyNumber)
        {
            return false;
        }

        return true;
    }

    //初始化根节点
    public void InitRoot()
    {
        // Returns early while the roots exist, so the constructor's call and the one in StartGame
        // build them only once. EndGame nulls SceneRoot_ so that the next StartGame rebuilds them.
        if (SceneRoot_ != null)
        {
            return;
        }

        GameObject Sceneroot = new GameObject("SceneRoot");
        Sceneroot.transform.parent = SceneObj_.transform;

        GameObject Natureroot = new GameObject("NatureRoot");
        Natureroot.transform.parent = SceneObj_.transform;

        GameObject Towerroot = new GameObject("TowerRoot");
        Towerroot.transform.parent = SceneObj_.transform;

        GameObject TowerBoxroot = new GameObject("TowerBoxRoot");
        TowerBoxroot.transform.parent = SceneObj_.transform;

        GameObject Enemyroot = new GameObject("EnemyRoot");
        Enemyroot.transform.parent = SceneObj_.transform;

        GameObject crystalroot = new GameObject("CrystalRoot");
        crystalroot.transform.parent = SceneObj_.transform;

        GameObject Roadroot = new GameObject("RoadRoot");
        Roadroot.transform.parent = SceneObj_.transform;

        SceneRoot_ = Sceneroot.transform;
        NatureRoot_ = Natureroot.transform;
        TowerRoot_ = Towerroot.transform;
        TowerBoxRoot_ = TowerBoxroot.transform;
        EnemyRoot_ = Enemyroot.transform;
        CrystalRoot_ = crystalroot.transform;
        RoadRoot_ = Roadroot.transform;
    }

    /// <summary>
    /// 初始化关卡数据
    /// </summary>
    private void InitSceneData()
    {
        // EndGame removes exactly these three handlers, so the two lists must stay matched.
        Messenger.AddListener<bool, int>(OnUpgradeOrDestroyHandleEvent, ESystemEventType.EN_UPGRADE_DESTROY_TOWER);
        Messenger.AddListener<CObject>(OnFortnessDestroyHandleEvent, EBossEventType.EN_FORTRESS_DELETE_ACTION);
        Messenger.AddListener<CObject>(OnCrystalDestroyHandleEvent, ECrystalEventType.EN_CRYSTAL_DELETE_ACTION);

        // Stays false until the first tower is created, which starts the enemies through
        // CreateTower. OnNatureDestroy ignores any nature destroyed before then.
        CGlobleConfig.isStartGame_ = false;
        iGold_ = SceneData_.GetGold;
        GetGold = 0;
        iWave_ = 0;
        // One recovery per battle; OverBattle reads this value through GetRecoverNum.
        RecoverNum = 1;
        iGameSpeed_ = 1;
        GameSpeed_ = 1;
        iRoadLength = SceneData_.RoadLength_;
        Time.timeScale = 1;
        BuffResourceCount_ = -1;
        EnergyNumber_ = 0;
        RandomWave = -1;
        GetHiddenTimeNumber_ = 0;
        // The cap comes from CGameData for each battle, replacing the 3 that EndGame leaves
        // behind.
        MaxEnergyNumber = CGameData.Instance().MaxEnergyNum;
        IsBattleWin_ = false;
        BattleWinType_ = EMedalType.EN_MEDAL_NONE;
        ISingleton<CSceneDataManager>.Instance().IsChoseSkill_ = false;
        ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_ = false;
        ISingleton<CSceneDataManager>.Instance().AddListen();
        // The tower and nature bundle lists are built here, before StartGame sums their sizes for
        // the loading total.
        InitPath();
        InitTowerResourceData();
        InitNatureResourceData();
        // A fresh CBattleData per battle records this run. Tower, nature and task events feed it,
        // and CreateGuardLog writes it out at the end.
        BattleData = new CBattleData();
        BattleData.SetCustomsInfo(SceneData_.ID, SceneData_.SceneID, SceneData_.SceneType.ToString(), System.DateTime.Now);

        // Runs after InitPath; it may append a boss to one wave of the shared
        // SceneData_.EnemyList_.
        InitHiddenBoss();

        // Scene tasks are set up only for scenes with a nonzero SceneID. WinBattle applies the
        // same test before handing out task rewards.
        if (SceneData_.SceneID != 0)
        {
            ISingleton<CSystemSceneTaskDataManager>.Instance().InitData();
        }
        // Every tower that may be placed gets an entry at -100. The chosen or random pool comes
        // first, then each hidden tower, with duplicates skipped. For SceneData_.ID 0, hidden
        // tower values are divided by 100, so a stored 1203 gives key 12, matching how the other
        // hidden tower code reads them.
        TowerSkillTimeList.Clear();
        if (!SceneData_.isRandomTower)
        {
            for (int i = 0; i < SelectTowerList_.Count; i++)
            {
                if (!TowerSkillTimeList.ContainsKey(SelectTowerList_[i]))
                {
                    TowerSkillTimeList.Add(SelectTowerList_[i],-100);
                }
            }

            foreach (var item in SceneData_.SceneMap_.HiddenTower)
            {
                if (SceneData_.ID == 0)
                {
                    if (!TowerSkillTimeList.ContainsKey(item.Value / 100))
                    {
                        TowerSkillTimeList.Add(item.Value / 100, -100);
                    } 
                }
                else
                {
                    if (!TowerSkillTimeList.ContainsKey(item.Value))
                    {
                        TowerSkillTimeList.Add(item.Value, -100);
                    }
                }
            }
        }
        else {
            for (int i = 0; i < RandomTowerList_.Count; i++)
            {
                if (!TowerSkillTimeList.ContainsKey(RandomTowerList_[i]))
                {
                    TowerSkillTimeList.Add(RandomTowerList_[i], -100);
                }
            }

            foreach (var item in SceneData_.SceneMap_.HiddenTower)
            {
                if (SceneData_.ID == 0)
                {

                    if (!TowerSkillTimeList.ContainsKey(item.Value / 100))
                    {
                        TowerSkillTimeList.Add(item.Value / 100, -100);

                    }
                }
                else
                {
                    if (!TowerSkillTimeList.ContainsKey(item.Value))
                    {
                        TowerSkillTimeList.Add(item.Value, -100);

                    }
                }
            }
        }

        Debug.Log("TowerSkillTimeList   "+ TowerSkillTimeList.Count);
    }

    /// <summary>
    /// Builds AllPathDic: one CScenePath per road point, holding its position and a bIsHorizontal_
    /// flag. Each road needs at least two points, and index 0 must not be a transmit point, because
    /// both of those cases read a neighbour before the start of the road.
    /// </summary>
    public void InitPath()
    {
        int index = SceneData_.SceneMap_.Road.RoadDic.Count;

        for (int i = 0; i < index; i++)
        {
            CRoadList road = SceneData_.SceneMap_.Road.RoadDic[i];

            List<CScenePath> pathList = new List<CScenePath>();

            for (int j = 0; j < road.list.Count; j++)
            {
                CScenePath path = new CScenePath();

                // TransmitPoints_ holds point indices and is checked against j for every road. A
                // transmit point takes its flag from the point before it: an even position in
                // TransmitPoints_ flips that flag, an odd position copies it. With TransmitPoints_
                // [4, 5], point 4 flips point 3's flag and point 5 copies point 4's.
                if (SceneData_.TransmitPoints_.Contains(j))
                {
                    if (SceneData_.TransmitPoints_.IndexOf(j) % 2 == 0)
                    {
                        path.bIsHorizontal_ = !pathList[pathList.Count - 1].bIsHorizontal_;
                    }
                    else
                    {
                        path.bIsHorizontal_ = pathList[pathList.Count - 1].bIsHorizontal_;
                    }
                }
                else
                {
                    // A point whose x equals its neighbour's x gets the flag true; the last point
                    // compares with the one before it. For the points (0,0,0), (0,0,5), (3,0,5)
                    // the flags come out true, false, false.
                    if (j < road.list.Count - 1)
                    {
                        if (road.list[j].x == road.list[j + 1].x)
                        {
                            path.bIsHorizontal_ = true;
                        }
                        else
                        {
                            path.bIsHorizontal_ = false;
                        }
                    }
                    else
                    {
                        if (road.list[j - 1].x == road.list[j].x)
                        {
                            path.bIsHorizontal_ = true;
                        }
                        else
                        {
                            path.bIsHorizontal_ = false;
                        }
                    }
                }

                path.pos = new Vector3(road.list[j].x, road.list[j].y, road.list[j].z);
                pathList.Add(path);

            }

            // Add throws if the road index is already present, so AllPathDic must be empty on
            // entry.
            AllPathDic.Add(i, pathList);
        }
    }

    /// <summary>
    /// Queues one bundle per distinct hidden tower prefab. For SceneData_.ID 0 the stored value is
    /// divided by 100 before the template lookup, as everywhere else hidden towers are read.
    /// </summary>
    private void InitTowerResourceData()
    {
        foreach (var item in SceneData_.SceneMap_.HiddenTower)
        {
            if (SceneData_.ID == 0)
            {
                int towerid = item.Value / 100;
                CTowerTemplete towerTemplete = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(towerid);

                if (!IsContainsTowerResource(towerTemplete.PrefabName_))
                {
                    CObjectResource ObjectResource = new CObjectResource();
                    ObjectResource.towerid = towerTemplete.ID_;
                    ObjectResource.towerprefab = towerTemplete.PrefabName_;

                    TowerResourceList_.Add(ObjectResource);
                }
            }
            else
            {
                CTowerTemplete towerTemplete = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(item.Value);

                if (!IsContainsTowerResource(towerTemplete.PrefabName_))
                {
                    CObjectResource ObjectResource = new CObjectResource();
                    ObjectResource.towerid = towerTemplete.ID_;
                    ObjectResource.towerprefab = towerTemplete.PrefabName_;

                    TowerResourceList_.Add(ObjectResource);
                }
            }
        }
    }

    /// <summary>
    /// Queues each distinct nature prefab named by the map and skips ids that have no nature data.
    /// The lair prefab is added whenever the map has a nonzero enemy tower id, without the
    /// duplicate check.
    /// </summary>
    private void InitNatureResourceData()
    {
        foreach (var item in SceneData_.SceneMap_.Nature)
        {
            CNatureData natureData = ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(item.Value);

            if (natureData != null)
            {
                if (!NatureResourceList_.Contains(natureData.PrefabName))
                {
                    NatureResourceList_.Add(natureData.PrefabName);
                }
            }
        }

        if (SceneData_.SceneMap_.EnemyTowerId != 0)
        {
            NatureResourceList_.Add("prefab_nature_lair");
        }
    }

    /// <summary>
    /// 初始化场景数据
    /// </summary>
    private void InitScene()
    {
        // The prefab name is the SceneID followed by the level padded to two digits, so SceneID 3
        // and Level 7 give prefab_scene_307.
        CSceneAction SceneAction = new CSceneAction("prefab_scene_" + SceneData_.SceneID + SceneData_.Level.ToString("D2"), Vector3.zero);
        ISingleton<CSceneDataManager>.Instance().SceneAction_ = SceneAction;

        // The effect is placed at the first point of every road, raised 0.5 on y. If the asset is
        // not in the resource manager, no road gets the effect.
        Object obj = ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj("Effects_chuansongzhen");

        for (int i = 0; i < SceneData_.SceneMap_.Road.RoadDic.Count; i++)
        {
            Vector3 pos = new Vector3(SceneData_.SceneMap_.Road.RoadDic[i].list[0].x, 
                                                  SceneData_.SceneMap_.Road.RoadDic[i].list[0].y,
                                                  SceneData_.SceneMap_.Road.RoadDic[i].list[0].z);

            if (obj != null)
            {
                GameObject go = Object.Instantiate(obj) as GameObject;
                go.transform.parent = SceneRoot_;
                go.transform.position = pos + new Vector3(0,0.5f,0);
            }
        }
    }

    /// <summary>
    /// 初始化堡垒
    /// </summary>
    private void InitFortRess()
    {
        // A fortress is made only for a positive EnemyTowerIndex with known nature data. It is
        // registered both with the object manager and as CSceneDataManager.FortressAction_.
        if (SceneData_.SceneMap_.EnemyTowerIndex > 0)
        {
            CNatureData natureData = ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(SceneData_.SceneMap_.EnemyTowerId);

            if (natureData != null)
            {
                Vector3 pos = CGlobleConfig.GetRealPoint(SceneData_.SceneMap_.EnemyTowerIndex);
                CFortressAction FortressAction = new CFortressAction(natureData.PrefabName,natureData, SceneData_.SceneMap_.EnemyTowerIndex, pos);
                ISingleton<CObjectDataManager>.Instance().AddAction(FortressAction);
                ISingleton<CSceneDataManager>.Instance().FortressAction_ = FortressAction;
            }
        }
    }

    /// <summary>
    /// 初始化自然物体
    /// </summary>
    private void InitNature()
    {
        // Map keys are cell indices stored as strings. Each nature object claims cells according
        // to its Size: 1 takes index, 2 adds index+1, 3 adds index-13, and 4 adds index-13,
        // index+1 and index-12. For index 40 and Size 4 the claimed cells are 40, 27, 41 and 28.
        foreach (var item in SceneData_.SceneMap_.Nature)
        {
            int index = int.Parse(item.Key);
            Vector3 pos = CGlobleConfig.GetRealPoint(index);
            CNatureData natureData = ISingleton<CNatureDataConfig>.Instance().GetNatureByItemID(item.Value);

            if (natureData != null)
            {
                CNatureAction natureAction = new CNatureAction(natureData.PrefabName, natureData, index, pos);
                ISingleton<CObjectDataManager>.Instance().AddAction(natureAction);

                switch (natureData.Size)
                {
                    case 1:
                        NatureAddStatus(index);
                        break;
                    case 2:
                        NatureAddStatus(index);
                        NatureAddStatus(index + 1);
                        break;
                    case 3:
                        NatureAddStatus(index);
                        NatureAddStatus(index - 13);
                        break;
                    case 4:
                        NatureAddStatus(index);
                        NatureAddStatus(index - 13);
                        NatureAddStatus(index + 1);
                        NatureAddStatus(index - 13 + 1);
                        break;
                }

                // The boxes under the footprint are hidden as soon as the cells are claimed, so no
                // tower can be placed on nature. A Size outside 1 to 4 claims and hides nothing.
                SetTowerBoxActive(index, natureData.Size, false);
            }
        }
    }

    /// <summary>
    /// Marks one cell as covered and makes sure it has a tower box, creating one when InitTowerBox
    /// did not. This lets SetTowerBoxActive and CreateTower find the box once the nature is gone.
    /// </summary>
    void NatureAddStatus(int status)
    {
        if (!NatureStatusList_.Contains(status))
        {
            NatureStatusList_.Add(status);
        }

        if (!TowerBoxList.ContainsKey(status))
        {
            Vector3 pos = CGlobleConfig.GetRealPoint(status);
            CTowerBoxAciton TowerBoxAciton = new CTowerBoxAciton("prefab_tower_box", status, pos);
            ISingleton<CObjectDataManager>.Instance().AddAction(TowerBoxAciton);
            if (!TowerBoxList.ContainsKey(status))
            {
                TowerBoxList.Add(status, TowerBoxAciton);
            }
        }
    }

    /// <summary>
    /// 初始化隐藏炮塔
    /// </summary>
    private void InitHiddenTower()
    {
        // Only hidden towers on cells not covered by nature appear now, which relies on InitNature
        // having run first. The rest appear through CreateHiddenTower when OnNatureDestroy clears
        // their cell. For SceneData_.ID 0 they start at level 3, otherwise at level 1.
        foreach (var item in SceneData_.SceneMap_.HiddenTower)
        {
            int index = int.Parse(item.Key);

            if (!NatureStatusList_.Contains(index))
            {
                if (SceneData_.ID == 0)
                {
                    CTowerData TowerData = new CTowerData();
                    TowerData.SetTemplete(ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(item.Value / 100));
                    TowerData.templeteID = item.Value / 100;
                    // Through CreateTower, the first tower placed here also sets isStartGame_ and
                    // starts the enemy manager during loading.
                    CreateTower(TowerData, index, 3);
                }
                else
                {
                    CTowerData TowerData = new CTowerData();
                    TowerData.SetTemplete(ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(item.Value));
                    TowerData.templeteID = item.Value;
                    CreateTower(TowerData, index, 1);
                }
            }
        }
    }

    /// <summary>
    /// 生成隐藏BOSS
    /// </summary>
    private void InitHiddenBoss()
    {
        // No boss is added when RandomBossNum is -1 or the scene is limit-time. Otherwise a wave
        // from 0 to RandomBossNum-1 is drawn, and the boss joins it only if that wave exists. A
        // draw above MaxWave-1 means no boss this battle, and RandomWave stays -1.
        if (SceneData_.RandomBossNum == -1 || SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
        {
            return;
        }

        int index = Random.Range(0, SceneData_.RandomBossNum);

        if (index <= SceneData_.MaxWave - 1)
        {
            RandomWave = index;

            CEnemyData BossData = new CEnemyData();
            // Integer Random.Range excludes its upper bound, so the boss id is 501 or 502.
            BossData.ID = Random.Range(501, 503);

            int num = 0;
            float time = 0;

            // Boss HP is the wave's total HP, the sum of Hp times Amount, scaled by MapDiff. Its
            // appear time is the sum of IntervalTime times Amount. A wave of 10 enemies at 50 HP
            // with interval 1, plus 5 at 200 HP with interval 2, gives 1500 HP, 1800 at MapDiff
            // 1.2, and an appear time of 20.
            for (int i = 0; i < SceneData_.EnemyList_[RandomWave].EnemyList.Count; i++)
            {
                num = num + (SceneData_.EnemyList_[RandomWave].EnemyList[i].Hp_ * SceneData_.EnemyList_[RandomWave].EnemyList[i].Amount_);
                time = time + (SceneData_.EnemyList_[RandomWave].EnemyList[i].IntervalTime_ * SceneData_.EnemyList_[RandomWave].EnemyList[i].Amount_);
            }

            num = (int)((float)num * SceneData_.MapDiff);
            BossData.Hp_ = num;
            BossData.enemyTempleteId_ = BossData.ID;
            BossData.templete_ = ISingleton<CEnemyTempleteConfig>.Instance().GetEnemyTempleteByItemID(BossData.ID);
            // Interval and road come from the wave's first enemy, so the chosen wave must not be
            // empty.
            BossData.IntervalTime_ = SceneData_.EnemyList_[RandomWave].EnemyList[0].IntervalTime_ ;
            BossData.IsGetEnergy_ = false;
            BossData.SilverCoin_ = 0;
            BossData.EnemyRoadId_ = SceneData_.EnemyList_[RandomWave].EnemyList[0].EnemyRoadId_;
            BossData.AppearTime_ = time;
            BossData.Amount_ = 1;

            // The boss is appended to the shared SceneData_ list and stays there until EndGame
            // removes it.
            SceneData_.EnemyList_[RandomWave].EnemyList.Add(BossData);
        }
    }

    /// <summary>
    /// 自然物改变
    /// </summary>
    public void OnNatureDestroy(int index, int size)
    {
        // Nature destroyed before the battle has started is ignored entirely: nothing is revealed,
        // recorded or task-checked.
        if (!CGlobleConfig.isStartGame_)
        {
            return;
        }

        BattleData.DestroyNatureInfo();
        ISingleton<CGameDataManager>.Instance().AddNatureHandleEvent();

        int Size = size;

        // Reveals any hidden tower and hidden goods under every cell of the footprint, using the
        // same offsets as InitNature. For index 40 and size 4 the cells 40, 27, 41 and 28 are
        // checked.
        switch (Size)
        {
            case 1:
                CreateHiddenTower(index);
                CreateHiddenGoods(index);
                break;
            case 2:
                CreateHiddenTower(index);
                CreateHiddenTower(index + 1);
                CreateHiddenGoods(index);
                CreateHiddenGoods(index + 1);
                break;
            case 3:
                CreateHiddenTower(index);
                CreateHiddenTower(index - 13);
                CreateHiddenGoods(index);
                CreateHiddenGoods(index - 13);
                break;
            case 4:
                CreateHiddenTower(index);
                CreateHiddenTower(index - 13);
                CreateHiddenTower(index + 1);
                CreateHiddenTower(index - 13 + 1);
                CreateHiddenGoods(index);
                CreateHiddenGoods(index - 13);
                CreateHiddenGoods(index + 1);
                CreateHiddenGoods(index - 13 + 1);
                break;
        }
        ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();

        // EN_NATURE_DESTROY_ALL is broadcast when the object manager reports exactly one nature
        // left.
        if (ISingleton<CObjectDataManager>.Instance().GetNatureCount() == 1)
        {
            Messenger.Broadcast(ESystemEventType.EN_NATURE_DESTROY_ALL);
        }
    }

    /// <summary>
    /// Builds the hidden tower stored for this cell, if there is one, at level 1. For SceneData_.ID
    /// 0 the stored value is divided by 100 first. CreateTower returns the tower id, and it is
    /// broadcast as EN_CREATE_EVENT_TOWER when positive.
    /// </summary>
    public void CreateHiddenTower(int index)
    {
        string key = index.ToString();
                   
        if (SceneData_.SceneMap_.HiddenTower.ContainsKey(key))
        {
            if (SceneData_.ID == 0)
            {
                CTowerData TowerData = new CTowerData();
                int towerid = SceneData_.SceneMap_.HiddenTower[key];
                TowerData.SetTemplete(ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(towerid / 100));
                // templeteID comes from the looked-up template's ID_, not from the stored value
                // itself.
                TowerData.templeteID = TowerData.GetTemplete().ID_;
                int num = CreateTower(TowerData, index, 1);

                if (num > 0)
                {
                    Messenger.Broadcast<int>(ESystemEventType.EN_CREATE_EVENT_TOWER, num);
                }
            }
            else
            {
                CTowerData TowerData = new CTowerData();
                int towerid = SceneData_.SceneMap_.HiddenTower[key];
                TowerData.SetTemplete(ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(towerid));
                TowerData.templeteID = TowerData.GetTemplete().ID_;
                int num = CreateTower(TowerData, index, 1);

                if (num > 0)
                {
                    Messenger.Broadcast<int>(ESystemEventType.EN_CREATE_EVENT_TOWER, num);
                }
            }
        }
    }

    /// <summary>
    /// Hidden goods value 2 counts one time drop and broadcasts EN_TIME_DROPOUT with amount 1 at
    /// the cell. Value 1 spawns a scene goods action with data id 2, placed 0.5 toward -z. Any
    /// other value does nothing.
    /// </summary>
    public void CreateHiddenGoods(int index)
    {
        string key = index.ToString();

        if (SceneData_.SceneMap_.HiddenGoods.ContainsKey(key))
        {
            if (SceneData_.SceneMap_.HiddenGoods[key] == 2)
            {
                GetHiddenTimeNumber_++;
                Vector3 pos = CGlobleConfig.GetRealPoint(index);
                Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_TIME_DROPOUT, 1, pos);
            }
            else if (SceneData_.SceneMap_.HiddenGoods[key] == 1)
            {
                CSceneGoodsData sceneGoodsData = new CSceneGoodsData();
                sceneGoodsData.ID = 2;
                sceneGoodsData.InitData();

                Vector3 pos = CGlobleConfig.GetRealPoint(index);
                pos = pos + new Vector3(0, 0, -0.5f);

                CSceneGoodsAction goodsAction = new CSceneGoodsAction(sceneGoodsData.ResourcePrefab_, sceneGoodsData, index, pos);
                ISingleton<CObjectDataManager>.Instance().AddAction(goodsAction);
            }
        }
    }

    /// <summary>
    /// 每关允许临近开启炮塔数量
    /// </summary>
    public int GetOpenHiddenTower(int towerid)
    {
        // Counts hidden tower entries whose stored value equals towerid and whose cell currently
        // holds a tower. The raw stored value is compared, with no division by 100.
        int num = 0;

        foreach (var item in SceneData_.SceneMap_.HiddenTower)
        {
            if (item.Value == towerid && ISingleton<CObjectDataManager>.Instance().isHaveTower(int.Parse(item.Key)))
            {
                num++;
            }
        }

        return num;
    }

    public int GetOpenHiddenTime()
    {
        return GetHiddenTimeNumber_;
    }

    /// <summary>
    /// 瓦片点击附近
    /// </summary>
    public void InitTowerBox()
    {
        // Creates a box on every buildable cell in the map's Tower list. A cell listed twice still
        // gets a second box action, but only the first is kept in TowerBoxList and can be switched
        // later.
        int num = SceneData_.SceneMap_.Tower.Count;

        for (int i = 0; i < num; i++)
        {
            Vector3 pos = CGlobleConfig.GetRealPoint(SceneData_.SceneMap_.Tower[i]);
            CTowerBoxAciton TowerBoxAciton = new CTowerBoxAciton("prefab_tower_box", SceneData_.SceneMap_.Tower[i], pos);
            ISingleton<CObjectDataManager>.Instance().AddAction(TowerBoxAciton);
            if (!TowerBoxList.ContainsKey(SceneData_.SceneMap_.Tower[i]))
            {
                TowerBoxList.Add(SceneData_.SceneMap_.Tower[i], TowerBoxAciton);
            }
        }
    }

    /// <summary>
    /// type is a footprint size using the same cell offsets as InitNature, and cells without a box
    /// are skipped. iscreate_tower marks only the box at id as holding a tower.
    /// </summary>
    public void SetTowerBoxActive(int id, int type, bool active, bool iscreate_tower = false)
    {
        switch (type)
        {
            case 1:
                if (TowerBoxList.ContainsKey(id))
                {
                    TowerBoxList[id].SetActive(active);
                }
                break;
            case 2:
                if (TowerBoxList.ContainsKey(id))
                {
                    TowerBoxList[id].SetActive(active);
                }

                if (TowerBoxList.ContainsKey(id + 1))
                {
                    TowerBoxList[id + 1].SetActive(active);
                }
                break;
            case 3:
                if (TowerBoxList.ContainsKey(id))
                {
                    TowerBoxList[id].SetActive(active);
                }

                if (TowerBoxList.ContainsKey(id - 13))
                {
                    TowerBoxList[id - 13].SetActive(active);
                }
                break;
            case 4:
                if (TowerBoxList.ContainsKey(id))
                {
                    TowerBoxList[id].SetActive(active);
                }

                if (TowerBoxList.ContainsKey(id - 13))
                {
                    TowerBoxList[id - 13].SetActive(active);
                }

                if (TowerBoxList.ContainsKey(id + 1))
                {
                    TowerBoxList[id + 1].SetActive(active);
                }

                if (TowerBoxList.ContainsKey(id - 13 + 1))
                {
                    TowerBoxList[id - 13 + 1].SetActive(active);
                }
                break;
        }

        if (iscreate_tower)
        {
            if (TowerBoxList.ContainsKey(id))
            {
                TowerBoxList[id].SetTower();
            }
        }
    }

    public void InitCrystal()
    {
        // A crystal is placed only for a positive cell index. It is stored in CSceneDataManager,
        // where WinBattle reads its HP to choose the medal.
        int index = SceneData_.SceneMap_.Crystal;
        if (index > 0)
        {
            Vector3 pos = Vector3.zero;
            pos = CGlobleConfig.GetRealPoint(index);

            CCrystalAction CrystalAction = new CCrystalAction("prefab_Crystal", 10, index, CGameData.Instance().GetCrystalData(), pos);
            ISingleton<CSceneDataManager>.Instance().CrystalAction_ = CrystalAction;
            ISingleton<CObjectDataManager>.Instance().AddAction(CrystalAction);
        }
    }

    /// <summary>
    /// Returns -1 and charges nothing when CreatPrice_0_ exceeds the gold; equal gold is enough.
    /// With 300 gold and a price of 200, the tower is built and 100 remains. Otherwise it returns
    /// CreateTower's id, which for template 0 is the randomly picked tower.
    /// </summary>
    public int CreateNewTower(CTowerData data, int index,int level = 1)
    {
        if (data.GetTemplete().CreatPrice_0_ > iGold)
        {
            return -1;
        }

        int num = CreateTower(data, index, level);

        // Charged after creation. DelGold broadcasts the new total and the towers now affordable
        // to upgrade.
        DelGold((int)data.GetTemplete().CreatPrice_0_);

        ISingleton<CGameDataManager>.Instance().AddTowerHandleEvent();
        BattleData.CreateTower(data.templeteID);
        ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();

        return num;
    }
                       
    /// <summary>
    /// Places a tower for data.templeteID at the cell. It hides and marks the cell's box, starts
    /// the enemies on the battle's first tower, and adds the matching action type to the object
    /// manager, placed 0.7 toward -z. Returns the id of the tower actually built.
    /// </summary>
    int CreateTower(CTowerData data, int index,int level)
    {         
        SetTowerBoxActive(index, 1, false, true);

        // The first tower placed, whether by the player or as a hidden tower, starts the enemy
        // manager; later calls skip this step.
        if (!CGlobleConfig.isStartGame_)
        {
            ISingleton<CGameSceneControl>.Instance().StartEnemyCome();
            CGlobleConfig.isStartGame_ = true;
        }

        Vector3 pos = CGlobleConfig.GetRealPoint(index);
        pos = pos + new Vector3(0, 0, -0.7f);

        // Template 0 means a random tower. An id is drawn from RandomTowerList_, which must not be
        // empty, and the call repeats with that id and returns it.
        if (data.templeteID == 0)
        {
            int id = Random.Range(0, RandomTowerList_.Count);
            CTowerData TowerData = new CTowerData();
            TowerData.SetTemplete(ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(RandomTowerList_[id]));
            TowerData.templeteID = RandomTowerList_[id];
            return CreateTower(TowerData, index,level);
        }
        else if (data.templeteID == 1)
        {
            // Ids 1 to 25 each map to one action type, and some run an Init step on the data
            // first. Ids 11 and 12 both run InitHongHaiEr, and ids 8 and 21 use the constructor
            // without the trailing 2.
            data.InitWuKong();
            CWuKongTowerAction WuKongTowerAction = new CWuKongTowerAction(data, pos, level, 2);
            WuKongTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(WuKongTowerAction);
        }
        else if (data.templeteID == 2)
        {
            data.InitLongMa();
            CLongMaTowerAction LongMaAction = new CLongMaTowerAction(data, pos, level, 2);
            LongMaAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(LongMaAction);
        }
        else if (data.templeteID == 3)
        {
            data.InitBajie();
            CBaJieTowerAction BaJieTowerAction = new CBaJieTowerAction(data, pos, level, 2);
            BaJieTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(BaJieTowerAction);
        }
        else if (data.templeteID == 4)
        {
            data.InitShaHeShang();
            CShaHeShangTowerAction ShaHeShangTowerAction = new CShaHeShangTowerAction(data, pos, level, 2);
            ShaHeShangTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(ShaHeShangTowerAction);
        }
        else if (data.templeteID == 5)
        {
            data.InitHuangPao();
            CHuangPaoTowerAction HuangPaoTowerAction = new CHuangPaoTowerAction(data, pos, level, 2);
            HuangPaoTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(HuangPaoTowerAction);
        }
        else if (data.templeteID == 6)
        {
            CWenShuTowerAction WenShuTowerAction = new CWenShuTowerAction(data, pos, level, 2);
            WenShuTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(WenShuTowerAction);
        }
        else if (data.templeteID == 7)
        {
            CZhiZhuTowerAction ZhiZhuTowerAction = new CZhiZhuTowerAction(data, pos, level, 2);
            ZhiZhuTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(ZhiZhuTowerAction);
        }
        else if (data.templeteID == 8)
        {
            CTaiBaiTowerAction TaiBaiTowerAction = new CTaiBaiTowerAction(data, pos, level);
            TaiBaiTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(TaiBaiTowerAction);
        }
        else if (data.templeteID == 9)
        {
            data.InitJinYin();
            CJinYinTowerAction JinYinTowerAction = new CJinYinTowerAction(data, pos, level, 2);
            JinYinTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(JinYinTowerAction);
        }
        else if (data.templeteID == 10)
        {
            data.InitHeiXiong();
            CHeiXiongJingTowerAction HeiXiongJingTowerAction = new CHeiXiongJingTowerAction(data, pos, level, 2);
            HeiXiongJingTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(HeiXiongJingTowerAction);
        }
        else if (data.templeteID == 11)
        {
            data.InitHongHaiEr();
            CBaiGuTowerAction BaiGuTowerAction = new CBaiGuTowerAction(data, pos, level, 2);
            BaiGuTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(BaiGuTowerAction);
        }
        else if (data.templeteID == 12)
        {
            data.InitHongHaiEr();
            CHongHaiErTowerAction HongHaiErAction = new CHongHaiErTowerAction(data, pos, level, 2);
            HongHaiErAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(HongHaiErAction);
        }
        else if (data.templeteID == 13)
        {
            CTuDiGongTowerAction TuDiGongTowerAction = new CTuDiGongTowerAction(data, pos, level, 2);
            TuDiGongTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(TuDiGongTowerAction);
        }
        else if (data.templeteID == 14)
        {
            CMiLeFoTowerAction MiLeFoTowerAction = new CMiLeFoTowerAction(data, pos, level, 2);
            MiLeFoTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(MiLeFoTowerAction);
        }
        else if (data.templeteID == 15)
        {
            CCaiShenTowerAction CaiShenTowerAction = new CCaiShenTowerAction(data, pos, level, 2);
            CaiShenTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(CaiShenTowerAction);
        }
        else if (data.templeteID == 16)
        {
            CKongQueTowerAction KongQueTowerAction = new CKongQueTowerAction(data, pos, level, 2);
            KongQueTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(KongQueTowerAction);
        }
        else if (data.templeteID == 17)
        {
            CTieShanTowerAction TieShanTowerAction = new CTieShanTowerAction(data, pos, level, 2);
            TieShanTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(TieShanTowerAction);
        }
        else if (data.templeteID == 18)
        {
            CDaPengTowerAction DaPengTowerAction = new CDaPengTowerAction(data, pos, level, 2);
            DaPengTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(DaPengTowerAction);
        }
        else if (data.templeteID == 19)
        {
            CHuLiJingTowerAction HuLiJingTowerAction = new CHuLiJingTowerAction(data, pos, level, 2);
            HuLiJingTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(HuLiJingTowerAction);
        }
        else if (data.templeteID == 20)
        {
            data.InitNeZha();
            CNeZhaTowerActioncs NeZhaTowerActioncs = new CNeZhaTowerActioncs(data, pos, level, 2);
            NeZhaTowerActioncs.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(NeZhaTowerActioncs);
        }
        else if (data.templeteID == 21)
        {
            CNiuMoWangTowerAction NiuMoWangTowerAction = new CNiuMoWangTowerAction(data, pos, level);
            NiuMoWangTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(NiuMoWangTowerAction);
        }
        else if (data.templeteID == 22)
        {
            CLeiZhenZiTowerAction LeiZhenZiTowerAction = new CLeiZhenZiTowerAction(data, pos, level, 2);
            LeiZhenZiTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(LeiZhenZiTowerAction);
        }
        else if (data.templeteID == 23)
        {
            CErLangShenTowerAction ErLangShenTowerAction = new CErLangShenTowerAction(data, pos, level, 2);
            ErLangShenTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(ErLangShenTowerAction);
        }
        else if (data.templeteID == 24)
        {
            CChangETowerAction ChangETowerAction = new CChangETowerAction(data, pos, level, 2);
            ChangETowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(ChangETowerAction);
        }
        else if (data.templeteID == 25)
        {
            CGuanYinTowerAction GuanYinTowerAction = new CGuanYinTowerAction(data, pos, level, 2);
            GuanYinTowerAction.StatusIndex = index;
            ISingleton<CObjectDataManager>.Instance().AddAction(GuanYinTowerAction);
        }

        // Returned even when no branch matched, so any id above 25 adds nothing yet still comes
        // back positive.
        return data.templeteID;
    }

    /// <summary>
    /// flag false upgrades the tower at the cell and true sells it. When no tower is found, the
    /// towers and gold are left unchanged, but the task check at the end still runs.
    /// </summary>
    public void OnUpgradeOrDestroyHandleEvent(bool flag ,int index)
    {
        CTowerAction TowerAction = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(index);
        
        if (TowerAction != null)
        {
            if (!flag)
            {
                // Upgrades stop at level 3. The price charged depends on the level reached:
                // CreatPrice_1_ for level 2, CreatPrice_2_ for level 3. This method compares no
                // gold, so callers decide affordability.
                if (TowerAction.Level_ < 3)
                {
                    ISingleton<CGameDataManager>.Instance().UpgradeTowerHandleEvent();
                    TowerAction.OnUpgradeTower();
                    if (TowerAction.Level_ == 2)
                    {
                        DelGold((int)TowerAction.Data.GetTemplete().CreatPrice_1_);
                    }
                    else if (TowerAction.Level_ == 3)
                    {
                        DelGold((int)TowerAction.Data.GetTemplete().CreatPrice_2_);
                    }

                    BattleData.UpgradeTower();
                }
            }
            else
            {
                ISingleton<CGameDataManager>.Instance().DeleteTowerHandleEvent();
                TowerAction.OnDestroyTower();

                // The refund is half the total paid for the tower's level, truncated, because the
                // cast binds to num before the integer division. With prices 75, 150 and 250:
                // level 1 drops 37, level 2 drops 112, level 3 drops 237. It is broadcast as
                // EN_TOWER_DROPOUT rather than added to gold here.
                float num = 0;

                if (TowerAction.Level_ == 3)
                {
                    num = TowerAction.Data.GetTemplete().CreatPrice_0_ +
                                 TowerAction.Data.GetTemplete().CreatPrice_1_ +
                                 TowerAction.Data.GetTemplete().CreatPrice_2_;
                }
                else if(TowerAction.Level_ == 1)
                {
                    num = TowerAction.Data.GetTemplete().CreatPrice_0_;
                }
                else if (TowerAction.Level_ == 2)
                {
                    num = TowerAction.Data.GetTemplete().CreatPrice_0_ +
                                 TowerAction.Data.GetTemplete().CreatPrice_1_;
                }

                Messenger.Broadcast<int ,Vector3>(ENatureEventType.EN_TOWER_DROPOUT, (int)num / 2, TowerAction.initPosition);

                // The box at the cell is shown again so it can be built on.
                SetTowerBoxActive(index, 1, true);

                BattleData.DestroyTower();
            }
        }

        ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
    }

    /// <summary>
    /// 预加载
    /// </summary>
    private void DownLoadTowerResource()
    {
        // First link of the loading chain. Each completion callback calls this method again to
        // load the next queued tower, and past the end it moves on to the crystal bundle. Towers
        // with an id above 4, other than 6, 8, 14, 16, 19 and 20, pass true as the third download
        // argument.
        TowerResourceCount_ = TowerResourceCount_ + 1;

        if (TowerResourceCount_ < TowerResourceList_.Count)
        {
            if (TowerResourceList_[TowerResourceCount_].towerid > 4 &&
                TowerResourceList_[TowerResourceCount_].towerid != 6 &&
                TowerResourceList_[TowerResourceCount_].towerid != 8 &&
                TowerResourceList_[TowerResourceCount_].towerid != 14 &&
                TowerResourceList_[TowerResourceCount_].towerid != 16 &&
                TowerResourceList_[TowerResourceCount_].towerid != 19 &&
                TowerResourceList_[TowerResourceCount_].towerid != 20)
            {
                CDownLoadResources.Instance().AssetBundleDownload(TowerResourceList_[TowerResourceCount_].towerprefab, OnTowerResourceComplete,true);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(TowerResourceList_[TowerResourceCount_].towerprefab, OnTowerResourceComplete);
            }
        }
        else
        {
            InitCrystalRescource();
        }
    }

    /// <summary>
    /// 炮塔资源加载完毕
    /// </summary>
    private void OnTowerResourceComplete(SAssetResult obj, EDownLoadResult result)
    {
        // Loads up to three variant prefabs named name_1 to name_3, the bullet prefab and up to
        // three skill effects into CSceneResourceDataManager. It then unloads the bundle while
        // keeping the loaded objects. Success and failure both broadcast progress and go on to the
        // next tower, so one failed bundle does not halt the chain.
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            string name = obj.strName;

            for(int i = 1;i<4;i++)
            {
                if (obj.AssetBundleObj.Contains(name + "_" + i))
                {
                    Object o = obj.AssetBundleObj.Load(name + "_" + i, typeof(GameObject));
                    ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(o.name, o);
                }
            }
            
            if (obj.AssetBundleObj.Contains(name + "_Bullet"))
            {
                Object BulletObj = obj.AssetBundleObj.Load(name + "_Bullet", typeof(GameObject));
                ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(BulletObj.name, BulletObj);
            }

            // Effect names are built from the first and third parts of the bundle name. A bundle
            // named prefab_tower_abc looks for prefab_Effect_abc_Skill1_attack_1 to _3, so the
            // name needs at least three underscore-separated parts.
            string[] NameArray = name.Split('_');

            for (int i = 1; i < 4; i++)
            {
                string EffectName = NameArray[0] + "_Effect_" + NameArray[2] + "_Skill1_attack_" + i;
                if (obj.AssetBundleObj.Contains(EffectName))
                {
                    Object EffectObj = obj.AssetBundleObj.Load(EffectName, typeof(GameObject));
                    ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(EffectObj.name, EffectObj);
                }
            }

            obj.AssetBundleObj.Unload(false);
                 
            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
            DownLoadTowerResource();
        }
        else
        {
            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
            DownLoadTowerResource();
        }
    }

    /// <summary>
    /// After the towers come the crystal, the tower box, then the nature and buff bundles, one
    /// after another. Each of these callbacks starts the next step only from its success branch.
    /// </summary>
    private void InitCrystalRescource()
    {
        CDownLoadResources.Instance().AssetBundleDownload("prefab_Crystal", OnCrystalComplete);
    }

    private void OnCrystalComplete(SAssetResult obj, EDownLoadResult result)
    {
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // Only the first variant, strName_1, is taken from the crystal bundle.
            Object o = obj.AssetBundleObj.Load(obj.strName + "_1", typeof(GameObject));
            ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(o.name, o);
            obj.AssetBundleObj.Unload(false);

            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);

            InitTowerBoxRescource();
        }
    }

    private void InitTowerBoxRescource()
    {
        CDownLoadResources.Instance().AssetBundleDownload("prefab_tower_box", OnTowerBoxComplete);
    }

    private void OnTowerBoxComplete(SAssetResult obj, EDownLoadResult result)
    {
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // The tower box prefab is loaded under the bundle's own name and registered with the
            // resource manager.
            Object towerBoxObj = obj.AssetBundleObj.Load(obj.strName , typeof(GameObject));
            ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(towerBoxObj.name, towerBoxObj);
            obj.AssetBundleObj.Unload(false);

            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);

            DownloadNatureResource();
        }
    }

    /// <summary>
    /// The lair bundle is requested with the default options, while other nature bundles pass
    /// SceneID &gt; 1 as the third argument.
    /// </summary>
    private void DownloadNatureResource()
    {
        NatureResourceCount_ = NatureResourceCount_ + 1;

        if (NatureResourceCount_ < NatureResourceList_.Count)
        {
            if (NatureResourceList_[NatureResourceCount_].Equals("prefab_nature_lair"))
            {
                CDownLoadResources.Instance().AssetBundleDownload(NatureResourceList_[NatureResourceCount_], OnNatureResourceComplete);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(NatureResourceList_[NatureResourceCount_], OnNatureResourceComplete, SceneData_.SceneID > 1);
            }
        }
        else
        {
            DownLoadBuffResource();
        }
    }

    private void OnNatureResourceComplete(AssetBundle Obj, EDownLoadResult result)
    {
        if (Obj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // The bundle's main asset is registered under its own name, then the bundle is
            // unloaded with that asset kept.
            ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(Obj.mainAsset.name, Obj.mainAsset);
            Obj.Unload(false);

            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);
            DownloadNatureResource();
        }
    }

    /// <summary>
    /// Last link of the chain. After the final buff bundle, the scene is built in a fixed order:
    /// fortress, scene, tower boxes, nature, then hidden towers. That order lets nature claim its
    /// cells before hidden towers are filtered against them. The battle manager and game UI come
    /// last.
    /// </summary>
    private void DownLoadBuffResource()
    {
        BuffResourceCount_++;

        if (BuffResourceCount_ < BuffResourceList_.Count)
        {                                          
            CDownLoadResources.Instance().AssetBundleDownload(BuffResourceList_[BuffResourceCount_], OnBuffResourceComplete);
        }
        else
        {
            InitFortRess();
            InitScene();
            InitTowerBox();
            InitNature();
            InitHiddenTower();

            Manager_ = SceneObj_.gameObject.AddComponent<CBattleManager>();
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_GAME_PANEL, EUIWindowType.EN_UI_NULL,EUIWindowID.EN_UIWID_NULL, true);
        }
    }

    private void OnBuffResourceComplete(AssetBundle Obj, EDownLoadResult result)
    {
        if (Obj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            Object[] objectlist = Obj.LoadAll();
            // Index 0 of the LoadAll result is skipped; every other object is registered under its
            // name.
            for (int i = 1; i < objectlist.Length; i++)
            {
                ISingleton<CSceneResourceDataManager>.Instance().AddAssetBundle(objectlist[i].name, objectlist[i]);
            }

            Obj.Unload(false);

            Messenger.Broadcast(ESystemEventType.EN_SYSTEM_RESCOURSE_COMPLETE);

            DownLoadBuffResource();
        }
    }

    /// <summary>
    /// 关卡开始
    /// </summary>
    public void StartEnemyCome()
    {
        // Limit-time scenes get CEnemyLimitTimeManager and all others CEnemyManager, each given
        // the scene data and MapDiff. WinBattle and FailBattle remove whichever one exists.
        if (SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
        {
            fStartTime_ = Time.time;

            CEnemyLimitTimeManager Manager = SceneObj_.gameObject.AddComponent<CEnemyLimitTimeManager>();
            Manager.SetInfo(SceneData_, SceneData_.MapDiff);
        }
        else
        {
            fStartTime_ = Time.time;

            CEnemyManager Manager = SceneObj_.gameObject.AddComponent<CEnemyManager>();
            Manager.SetInfo(SceneData_, SceneData_.MapDiff);
        }

        ISingleton<CGameSceneControl>.Instance().fStartTime_ = Time.time;
    }

    /// <summary>
    /// 堡垒拆除
    /// </summary>
    /// <param name="fortness"></param>
    private void OnFortnessDestroyHandleEvent(CObject fortness)
    {
        // A destroyed fortress ends the battle as a win.
        OverBattle(true);
        ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
    }

    public void OverBattle(bool flag)
    {
        // Speed is reset to 1 first, so the end screens run at normal time.
        SetGameSpeed(1);

        if (flag)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("victory");
            WinBattle();
        }
        else
        {
            // A loss with a recovery left pauses time and opens the recover panel instead of
            // failing, and IsOpenRecoverPanel_ records that the panel is up.
            if (ISingleton<CGameSceneControl>.Instance().GetRecoverNum() > 0)
            {
                IsOpenRecoverPanel_ = true;

                Time.timeScale = 0;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_RECOVER_PANEL);
            }
            else
            {
                FailBattle();
            }
        }
    }

    public bool IsOpenRecoverPanel_ = false;

    /// <summary>
    /// 开始关卡
    /// </summary>
    public void StartGame()
    {
        // InitSceneData must run first because it fills the tower and nature lists counted below.
        // The buff list always holds one Buff entry, which is added again each game because
        // EndGame clears the list.
        InitSceneData();
        InitRoot();
        BuffResourceCount_ = -1;
        BuffResourceList_.Add("Buff");

        ISingleton<CGameSceneControl>.Instance().fStartTime_ = Time.time;

        if (SceneData_.SceneID != 0 )
        {
            ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
        }

        // Sends each task's starting state before play begins.
        for (int i = 0; i < ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_.Count; i++)
        {
            Messenger.Broadcast<int,int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE, i, ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_);
        }

        // Total of the queued bundles plus 3, handed to the UI window manager as the loading
        // total. Each loaded bundle broadcasts EN_SYSTEM_RESCOURSE_COMPLETE.
        int num = TowerResourceList_.Count + NatureResourceList_.Count + BuffResourceList_.Count  + 3;
        ISingleton<CUIWindowManager>.Instance().DownLoadResources(num);

        // Starts the chain. From here, loading runs through callbacks and ends in
        // DownLoadBuffResource.
        DownLoadTowerResource();
    }

    /// <summary>
    /// 水晶被破坏
    /// </summary>
    /// <param name="crystal"></param>
    private void OnCrystalDestroyHandleEvent(CObject crystal)
    {
        // A destroyed crystal is a loss, which may first offer a recovery.
        OverBattle(false);
    }

    /// <summary>
    /// 胜利
    /// </summary>
    private void WinBattle()
    {
        // Stops the battle: broadcasts the end, removes the scene listeners, destroys whichever
        // enemy manager is present and stops the battle manager. Each tower's layer is resumed
        // before the medal is worked out.
        Messenger.Broadcast(ESystemEventType.EN_OVER_BATTLE);

        ISingleton<CSceneDataManager>.Instance().RemoveListen();

        CEnemyManager Manager = SceneObj_.GetComponent<CEnemyManager>();
        if (Manager != null)
        {
            Object.Destroy(Manager);
        }

        CEnemyLimitTimeManager TimeManager = SceneObj_.GetComponent<CEnemyLimitTimeManager>();
        if (TimeManager != null)
        {
            Object.Destroy(TimeManager);
        }

        Manager_.Stop();

        List<CTowerAction> list = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].ResumeLayer();
        }

        CGlobleConfig.isStartGame_ = false;
        CGlobleConfig.IsCreateTower_ = false;

        bool flag = false;

        // Limit-time scenes always earn gold. Otherwise the crystal's health decides: full HP
        // gives gold, at least half gives silver, and less gives normal. With MaxHp 20, HP 20 is
        // gold, 10 is silver and 9 is normal.
        if (SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
        {
            IsBattleWin_ = true;
            BattleWinType_ = EMedalType.EN_MEDAL_GOLD;
            ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_NOHURT_LEVEL);         
        }
        else
        {
            int curhp = (int)ISingleton<CSceneDataManager>.Instance().CrystalAction_.CurHp_;
            int maxhp = (int)ISingleton<CSceneDataManager>.Instance().CrystalAction_.MaxHp_;

            if (curhp == maxhp)
            {
                IsBattleWin_ = true;
                BattleWinType_ = EMedalType.EN_MEDAL_GOLD;
                ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_NOHURT_LEVEL);
            }
            else if (curhp >= maxhp * 0.5f)
            {
                IsBattleWin_ = true;
                BattleWinType_ = EMedalType.EN_MEDAL_SILVER;
            }
            else
            {
                IsBattleWin_ = true;
                BattleWinType_ = EMedalType.EN_MEDAL_NORMAL;
            }
        }

        // Rewards, stars and saved progress apply only to scenes with a nonzero SceneID, mirroring
        // InitSceneData.
        if (SceneData_.SceneID != 0)
        {   
            ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
            int completeNum = 0;
            // A task whose isComplete_ equals 2 is marked done. Its diamond reward is paid and
            // counted only while the stored LevelProcess_.Task flag is still false, so a task
            // finished in an earlier run pays nothing again. Task.Length must not exceed
            // TaskListData's three slots.
            for (int i = 0; i < ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.Task.Length; i++)
            {
                TaskListData[i] = false;
                if (ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_ == 2)
                {
                    TaskListData[i] = true;

                    if (!ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.Task[i])
                    {
                        completeNum++;
                        ISingleton<CGameDataManager>.Instance().AddTaskHandleEvent(SceneData_.SceneID);
                        CGameData.Instance().AddDiamond(SceneData_.TaskList_[i].GetDiamond_, true);
                        BattleData.AddTaskYuanBao(SceneData_.TaskList_[i].GetDiamond_);
                    }

                    Messenger.Broadcast<int,int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE, i, ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_);
                }

                BattleData.SetTaskComplete(i, ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_);
            }

            BattleData.SetCustomTaskChange(completeNum);

            if (ISingleton<CSceneDataManager>.Instance().CrystalAction_ != null)
            {
                ISingleton<CSceneDataManager>.Instance().CrystalAction_.CrystalAction_.OnWin();
            }

            // An isGM value above zero sets the flag broadcast with EN_WIN_WAIT_SCENE and calls
            // UserLife(1).
            if (ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM > 0)
            {
                flag = true;
                CGameData.Instance().UserLife(1);
            }

            Debug.Log("CSystemSceneTaskDataManager.Instance().LevelProcess_.isGM ==="+ ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM);

            // Stars count only the gain over the stored isGM value. A medal whose int value is 3
            // over a stored 1 reports 2, and an equal or lower medal reports nothing here.
            if ((int)BattleWinType_ > (int)ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM)
            {
                ISingleton<CGameDataManager>.Instance().AddLevelHandleEvent(SceneData_.SceneID, (int)BattleWinType_ - (int)ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM);
                BattleData.SetAchievementCustomsStar((int)BattleWinType_ - (int)ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM);
            }

            ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_LEVEL);

            List<CTowerAction> towerlist = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
            for (int i = 0; i < towerlist.Count; i++)
            {
                // Each tower is turned to face toward -z and plays its win action.
                towerlist[i].Obj.transform.LookAt(towerlist[i].Obj.transform.position + new Vector3(0, 0, -1));
                towerlist[i].towerAction_.OnWin();
            }

            BattleData.setCustomEndInfo(System.DateTime.Now);
            BattleData.SetCustomStar(1, (int)BattleWinType_, (int)BattleWinType_ - (int)ISingleton<CSystemSceneTaskDataManager>.Instance().LevelProcess_.isGM);
        }

        Messenger.Broadcast<bool>(ESystemEventType.EN_WIN_WAIT_SCENE, flag);

        if (SceneData_.SceneID != 0)
        {
            // Progress is saved using the scene and level ids from CSystemChoseSceneDataManager,
            // together with the medal and the task flags.
            CGameData.Instance().GetSceneProgress().UpdateLevelProcess(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_, ISingleton<CSystemChoseSceneDataManager>.Instance().LevelId_, BattleWinType_, TaskListData, IsBattleWin_);
        }
    }

    public void WinGetTowerChip(bool type)
    {
        // Scenes with ID above 5 grant one random tower chip from the crystal data's TowerList and
        // record it in BattleData. Every scene then shows the win settle panel and writes the
        // guard log with type.
        if (SceneData_.ID > 5)
        {
            int num = CGameData.Instance().GetCrystalData().TowerList.Count;

            int index = Random.Range(0, num);

            CGoodsTemplete goods = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(CGameData.Instance().GetCrystalData().TowerList[index]);

            CGameData.Instance().AddTowerChip(goods.Data_, 1);

            ISingleton<CGameDataManager>.Instance().AddTowerChipHandleEvent(1);

            BattleData.AddGoods(goods.ID_, 1);

            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_WINSETTLE_PANEL);

        }
        else
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_WINSETTLE_PANEL);
        }

        CGameData.Instance().GetWriteGameLogMgr().CreateGuardLog(BattleData, type);
    }

    /// <summary>
    /// 失败
    /// </summary>
    public void FailBattle()
    {
        // Mirrors WinBattle's shutdown, then records the loss. Towers face -z and idle, the medal
        // becomes none, and BattleData gets zero stars and tasks before UserLife(1) and the guard
        // log run.
        SetGameSpeed(1);

        ISingleton<CAudioManager>.Instance().PlayAudio("failure");
        Messenger.Broadcast(ESystemEventType.EN_OVER_BATTLE);
        ISingleton<CSceneDataManager>.Instance().RemoveListen();
        CEnemyManager Manager = SceneObj_.GetComponent<CEnemyManager>();
        if (Manager != null)
        {
            Object.Destroy(Manager);
        }

        CEnemyLimitTimeManager TimeManager = SceneObj_.GetComponent<CEnemyLimitTimeManager>();
        if (TimeManager != null)
        {
            Object.Destroy(TimeManager);
        }

        Manager_.Stop();

        List<CTowerAction> list = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].ResumeLayer();
        }

        CGlobleConfig.isStartGame_ = false;
        CGlobleConfig.IsCreateTower_ = false;

        IsBattleWin_ = false;
        List<CTowerAction> towerlist = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
        for (int i = 0; i < towerlist.Count; i++)
        {     
                towerlist[i].Obj.transform.LookAt(towerlist[i].Obj.transform.position + new Vector3(0, 0, -1));
            
            towerlist[i].towerAction_.OnIdle(1f);
        }

        BattleWinType_ = EMedalType.EN_MEDAL_NONE;

        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_FAILSETTLE_PANEL);

        BattleData.setCustomEndInfo(System.DateTime.Now);
        BattleData.SetCustomStar(0, 0, 0);
        BattleData.SetAchievementCustomsStar(0);
        BattleData.SetCustomTaskChange(0);

        CGameData.Instance().UserLife(1);

        CGameData.Instance().GetWriteGameLogMgr().CreateGuardLog(BattleData, true);
    }

    public void AddTowerKillNumber(int towerid)
    {
        // Counts kills per tower id and re-runs the task check, so kill-based tasks update at
        // once.
        if (TowerAttackEnmeyList.ContainsKey(towerid))
        {
            TowerAttackEnmeyList[towerid] += 1;
        }
        else {
            TowerAttackEnmeyList.Add(towerid, 1);
        }

        ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
    }
    

    public int GetTowerKillEnemyById(int towerid)
    {
        // Returns 0 for a tower id with no kills yet.
        if (TowerAttackEnmeyList.ContainsKey(towerid))
        {
            return TowerAttackEnmeyList[towerid];
        }

        return 0;
    }

    public void AddNatureKillNumber(int natureid)
    {
        // Counts destroyed nature per id and re-runs the task check, in the same way as tower
        // kills.
        if (NatureDestroyList.ContainsKey(natureid))
        {
            NatureDestroyList[natureid] += 1;
        }
        else
        {
            NatureDestroyList.Add(natureid, 1);
        }

        ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
    }

    public int GetNatureNumberById(int natureid)
    {
        if (NatureDestroyList.ContainsKey(natureid))
        {
            return NatureDestroyList[natureid];
        }

        return 0;
    }

    /// <summary>
    /// 退出关卡
    /// </summary>
    public void EndGame()
    {
        // Undoes StartGame: removes the three handlers, clears the lists, destroys the roots and
        // resets counters and gold, so the next StartGame begins from start values.
        // SelectTowerList_ and RandomTowerList_ are cleared too.
        Messenger.RemoveListener<bool, int>(OnUpgradeOrDestroyHandleEvent, ESystemEventType.EN_UPGRADE_DESTROY_TOWER);
        Messenger.RemoveListener<CObject>(OnFortnessDestroyHandleEvent, EBossEventType.EN_FORTRESS_DELETE_ACTION);
        Messenger.RemoveListener<CObject>(OnCrystalDestroyHandleEvent, ECrystalEventType.EN_CRYSTAL_DELETE_ACTION);

        NatureResourceCount_ = -1;
        if (NatureResourceList_ != null) NatureResourceList_.Clear();
        BuffResourceCount_ = -1;
        if (BuffResourceList_ != null) BuffResourceList_.Clear();
        if (TowerBoxList != null) TowerBoxList.Clear();
        if (SelectTowerList_ != null) SelectTowerList_.Clear();
        if (RandomTowerList_ != null) RandomTowerList_.Clear();
        TowerResourceCount_ = -1;
        if (TowerResourceList_ != null) TowerResourceList_.Clear();
        TowerAttackEnmeyList.Clear();
        NatureDestroyList.Clear();
        NatureStatusList_.Clear();

        // Removes the random boss only if the last entry of the chosen wave is still a RandomBoss
        // template. This returns the shared SceneData_ wave to its size before InitHiddenBoss.
        if (RandomWave != -1 && SceneData_.EnemyList_[RandomWave].EnemyList[SceneData_.EnemyList_[RandomWave].EnemyList.Count - 1].templete_.EnemyType_ == EnemyType.RandomBoss)
        {
            SceneData_.EnemyList_[RandomWave].EnemyList.RemoveAt(SceneData_.EnemyList_[RandomWave].EnemyList.Count - 1);
        }
      
        ISingleton<CSceneDataManager>.Instance().SceneAction_ = null;
        ISingleton<CSceneDataManager>.Instance().FortressAction_ = null;
        ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = null;
        ISingleton<CSceneDataManager>.Instance().RemoveListen();
        ISingleton<CObjectDataManager>.Instance().Clear();
        ISingleton<CSystemSceneTaskDataManager>.Instance().Clear();
        if (AllPathDic != null) AllPathDic.Clear();
        Object.Destroy(NatureRoot_.gameObject);
        Object.Destroy(TowerRoot_.gameObject);
        Object.Destroy(TowerBoxRoot_.gameObject);
        Object.Destroy(EnemyRoot_.gameObject);
        Object.Destroy(SceneRoot_.gameObject);
        Object.Destroy(CrystalRoot_.gameObject);
        Object.Destroy(RoadRoot_.gameObject);
        Object.Destroy(Manager_);
      
        // Nulling SceneRoot_ lets InitRoot build fresh roots on the next StartGame.
        SceneRoot_ = null;

        CGlobleConfig.isStartGame_ = false;
        // Counters return to their start values. MaxEnergyNumber becomes 3 until InitSceneData
        // reads the real cap.
        iGold_ = SceneData_.GetGold;
        GetGold = 0;
        iWave_ = 0;
        iGameSpeed_ = 1;
        Time.timeScale = 1;
        EnergyNumber_ = 0;
        MaxEnergyNumber = 3;
        IsBattleWin_ = false;
    }

    /// <summary>
    /// 下一波怪
    /// </summary>
    public void NextWave()
    {
        // With MaxWave 10, the call that moves the wave from 9 to 10 broadcasts
        // EN_LAST_WAVE_EVENT, except in limit-time scenes. The next call clamps back to 10 and
        // ends the battle as a win for normal, limit-time, random-tower or fort-mode scenes; other
        // scene types only clamp.
        iWave_ ++;

        if (iWave_ > SceneData_.MaxWave)
        {
            iWave_ = SceneData_.MaxWave;

            if (SceneData_.SceneType == ESceneType.EN_SCENE_NORMAL || SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME || SceneData_.isRandomTower)
            {
                OverBattle(true);
            }
            else if (SceneData_.SceneType == ESceneType.EN_SCENE_FORTMODE)
            {
                OverBattle(true);
            }
        }
        else if(iWave == SceneData_.MaxWave)
        {
             iWave_ = SceneData_.MaxWave;

            if (SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
            {
                return;
            }

            Messenger.Broadcast(ESystemEventType.EN_LAST_WAVE_EVENT);
        }
                                                                                                                                            
        // The wave-change broadcast and CreatArrowAction run on every call, including the one that
        // ends the battle. The only exception is the limit-time return on the last wave.
        Debug.Log("IWave == " + iWave_);                                                                                        
        Messenger.Broadcast(ESystemEventType.EN_WAVE_NUMBER_CHANGE);
        ISingleton<CSystemBattlenDataManager>.Instance().CreatArrowAction();
    }

    /// <summary>
    /// Battle record for the current run. InitSceneData replaces it, and tower, nature, task and
    /// result events fill it.
    /// </summary>
    public CBattleData BattleData = null;

    public void SetGameSpeed(int speed)
    {
        // Saves the current code before switching, so ResumsGameSpeed can go back one step.
        // Calling this twice overwrites the saved code: going 2, then 0, then -1 leaves 0 to
        // resume.
        GameSpeed_ = iGameSpeed_;
        iGameSpeed_ = speed;

        // Code 2 maps to 1.6, code 1 to 1, and codes 0 and -1 to 0. Any other code is stored but
        // leaves Time.timeScale unchanged.
        if (speed == 2)
        {
            Time.timeScale = 1.6f;
        }
        else if (speed == 1)
        {
            Time.timeScale = 1;
        }
        else if (speed == 0)
        {
            Time.timeScale = 0;
        }
        else if (speed == -1)
        {
            Time.timeScale = 0;
        }
    }

    public void ResumsGameSpeed()
    {
        // Restores the saved code. A saved -1 is restored as the code but leaves Time.timeScale as
        // it is.
        iGameSpeed_ = GameSpeed_;

        if (iGameSpeed_ == 2 )
        {
            Time.timeScale = 1.6f;
        }
        else if(iGameSpeed_ == 1)
        {
            Time.timeScale = 1;
        }
        else if(iGameSpeed_ == 0)
        {
            Time.timeScale = 0;
        }
    }

    //加金币
    public void AddGetGold(int gold)
    {
        // Adds to the earned total only; spendable gold changes through AddGold.
        GetGold += gold;
        ISingleton<CGameDataManager>.Instance().AddBattleGoldHandleEvent(gold);
        ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
    }

    public void AddGold(int gold)
    {
        // Raises spendable gold and tells the UI which towers the new total can upgrade.
        iGold_ += gold;
     
        Messenger.Broadcast(ESystemEventType.EN_COIN_NUMBER_CHANGE);
        Messenger.Broadcast(ESystemEventType.EN_CAN_UPGRADE_EVENT_UI, ISingleton<CObjectDataManager>.Instance().GetListCanUpgradeTower(iGold_));
    }


    //加技能能量
    public void AddEnergyNum(int number = 1, bool duandai = false)
    {
        // duandai true adds past the cap. Otherwise the add happens only if the result fits: with
        // cap 3 and energy 2, adding 1 gives 3, but adding 2 leaves 2 rather than clamping to 3.
        // The new value is broadcast either way.
        if (duandai)
        {
            EnergyNumber_ = EnergyNumber_ + number;
        }
        else {
            if (EnergyNumber_ + number <= MaxEnergyNumber)
            {
                EnergyNumber_ = EnergyNumber_ + number;
            }
        }

        Messenger.Broadcast<int>(ESystemEventType.EN_SKILL_NUM_CHANGE, EnergyNumber_);
    }

    public void UseEnergy()
    {
        // Spends one energy; no zero check is made here.
        --EnergyNumber_;

        ISingleton<CGameDataManager>.Instance().UseSkillHandleEvent();

        Messenger.Broadcast<int>(ESystemEventType.EN_SKILL_NUM_CHANGE, EnergyNumber_);
    }

    public void DelGold(int gold)
    {
        // Subtracts with no floor. CreateNewTower checks affordability before calling it.
        iGold_ -= gold;

        Messenger.Broadcast(ESystemEventType.EN_COIN_NUMBER_CHANGE);
        Messenger.Broadcast(ESystemEventType.EN_CAN_UPGRADE_EVENT_UI, ISingleton<CObjectDataManager>.Instance().GetListCanUpgradeTower(iGold_));
    }
}
