/*
 * Reads the scene table from a tab-separated text asset into a dictionary keyed by each row's
 * first column, and answers lookups against that dictionary. LoadResource asks CDownLoadResources
 * for the bundle and hands it to the AssetBundle overload of LoadConfig. That overload skips the
 * header row and parses each row's columns in a fixed order: plain numbers, JSON arrays of ints
 * and one JSON map object. It also fills each row's tasks and enemies from CTaskConfig and
 * CLevelEnemyConfig, so those two configs must already be loaded. After the last row it broadcasts
 * EN_CONFIG_COMPLETE with this instance, and the two lookup methods read SceneTable_ from then on.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;
using Calratec;

public class CSceneDataConfig : ISingleton<CSceneDataConfig>
{
	/// <summary>
	/// Keyed by the ID column, which is the first column of each row, not by SceneID. Several rows
	/// may share one SceneID and differ in ID.
	/// </summary>
	private Dictionary<int, CSceneData> SceneTable_ = null;
	/// <summary>
	/// Bundle name handed to the downloader by LoadResource.
	/// </summary>
	public string strAssetPath_ = "Scene_config";

	public CSceneDataConfig()
	{
		this.SceneTable_ = new Dictionary<int, CSceneData>();
	}
    //加载Asset
    public void LoadResource()
    {
        // The delegate's type picks the AssetBundle overload of LoadConfig, not the byte-array
        // one. The final false is passed through to AssetBundleDownload unchanged.
        CDownLoadResources.Instance().AssetBundleDownload(this.strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(this.LoadConfig), false);
    }

    /// <summary>
    /// 测试 字节流加载本地
    /// </summary>
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A failed or null download returns before Clear, so a table loaded earlier stays intact
        // and no completion event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }
        // Clearing first makes a second load replace the table; without it, the Add below would
        // throw on the first ID already present.
        this.SceneTable_.Clear();

        MemoryStream ms = new MemoryStream(asset);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // Discards the first line, the column header row, unread.
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            var line = sr.ReadLine();
            // Blank lines, such as a trailing newline at the end of the text, are skipped. Any
            // other line must hold every column, or words[index++] throws
            // IndexOutOfRangeException; the load then aborts with a partly filled table and no
            // broadcast.
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int index = 0;
            // Columns are consumed strictly left to right through index++, so adding a column to
            // the sheet means adding a read at the same position here and in the other overload.
            var words = line.Split('\t');
            CSceneData Pair = new CSceneData();

            // ID becomes the dictionary key at the end of the row. int.Parse throws
            // FormatException on non-numeric text, which aborts the whole load.
            Pair.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.SceneID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.Level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.MaxTower = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            // The cast is not checked, so any integer is stored even if it matches no ESceneType
            // member.
            Pair.SceneType = (ESceneType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            // Convert.ToBoolean on an int gives true for any non-zero value: "0" gives false,
            // while "1" or "2" give true.
            Pair.isRandomTower = System.Convert.ToBoolean(int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++])));
            Pair.MaxWave = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            // Invariant culture keeps "1.5" reading as 1.5 on devices whose locale uses a comma as
            // the decimal separator. MapDiff below is parsed the same way.
            Pair.LimitTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), System.Globalization.CultureInfo.InvariantCulture);
            Pair.GetGold = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.MapDiff = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), System.Globalization.CultureInfo.InvariantCulture);
            Pair.RandomBossNum = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            string natueStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            // The cell must hold valid JSON, or ToObject throws. If it parses to something other
            // than an array, such as an object, the list is left empty instead of failing.
            var json = JsonMapper.ToObject(natueStr);
            List<int> natuelist = new List<int>();
            if (json.IsArray)
            {
                for (int ii = 0; ii < json.Count; ii++)
                {
                    // Each array element is converted to int through CGlobleConfig.ChangeType
                    // before it is added.
                    int tempint = CGlobleConfig.ChangeType<int>(json[ii]);
                    natuelist.Add(tempint);
                }
            }
            Pair.NatureList_ = natuelist;
            string mapInfo = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            // Unlike the list columns, this cell is mapped straight onto a CSceneMap object by its
            // JSON field names.
            Pair.SceneMap_ = JsonMapper.ToObject<CSceneMap>(mapInfo);
            Pair.strDesc = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            // From here on, most columns follow the same pattern: a JSON array becomes a
            // List<int>, and the list is empty when the cell is not an array.
            string musttowerStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonTower = JsonMapper.ToObject(musttowerStr);
            List<int> mustTowerlist = new List<int>();
            if (jsonTower.IsArray)
            {
                for (int ii = 0; ii < jsonTower.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonTower[ii]);
                    mustTowerlist.Add(tempint);
                }
            }
            Pair.MustTowerList_ = mustTowerlist;
            string rewardStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonReward = JsonMapper.ToObject(rewardStr);
            List<int> rewardlist = new List<int>();
            if (jsonReward.IsArray)
            {
                for (int ii = 0; ii < jsonReward.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonReward[ii]);
                    rewardlist.Add(tempint);
                }
            }
            Pair.RewardList_ = rewardlist;
            string taskStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonTask = JsonMapper.ToObject(taskStr);
            List<CTaskData> tasklist = new List<CTaskData>();
            if (jsonTask.IsArray)
            {
                for (int ii = 0; ii < jsonTask.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonTask[ii]);
                    // Task IDs are resolved to CTaskData objects during this load, so CTaskConfig
                    // must be filled before this table. Whatever GetTasklByItemID returns for an
                    // ID is added as is.
                    var tempTask = ISingleton<CTaskConfig>.Instance().GetTasklByItemID(tempint);
                    tasklist.Add(tempTask);
                }
            }
            Pair.TaskList_ = tasklist;
            string TransmitPoints = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            // Transmit points use the same array-to-int-list conversion as the columns above.
            var jsonTransmitPoints = JsonMapper.ToObject(TransmitPoints);
            List<int> Transmitlist = new List<int>();
            if (jsonTransmitPoints.IsArray)
            {
                for (int ii = 0; ii < jsonTransmitPoints.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonTransmitPoints[ii]);
                    Transmitlist.Add(tempint);
                }
            }
            Pair.TransmitPoints_ = Transmitlist;
            // A plain integer column sits between the transmit points and the four recommend
            // columns, so its position matters to every index read after it.
            Pair.RoadLength_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));

            // Four recommend columns follow, each parsed into its own list and stored in order 1
            // to 4. For example, a cell "[3,7]" gives a list of 3 and 7.
            string RecommendTower_1 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonRecommendTower_1 = JsonMapper.ToObject(RecommendTower_1);
            List<int> RecommendTowerList_1 = new List<int>();
            if (jsonRecommendTower_1.IsArray)
            {
                for (int ii = 0; ii < jsonRecommendTower_1.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonRecommendTower_1[ii]);
                    RecommendTowerList_1.Add(tempint);
                }
            }
            Pair.RecommendTower_1_ = RecommendTowerList_1;

            string RecommendTower_2 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonRecommendTower_2 = JsonMapper.ToObject(RecommendTower_2);
            List<int> RecommendTowerList_2 = new List<int>();
            if (jsonRecommendTower_2.IsArray)
            {
                for (int ii = 0; ii < jsonRecommendTower_2.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonRecommendTower_2[ii]);
                    RecommendTowerList_2.Add(tempint);
                }
            }
            Pair.RecommendTower_2_ = RecommendTowerList_2;

            string RecommendTower_3 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonRecommendTower_3 = JsonMapper.ToObject(RecommendTower_3);
            List<int> RecommendTowerList_3 = new List<int>();
            if (jsonRecommendTower_3.IsArray)
            {
                for (int ii = 0; ii < jsonRecommendTower_3.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonRecommendTower_3[ii]);
                    RecommendTowerList_3.Add(tempint);
                }
            }
            Pair.RecommendTower_3_ = RecommendTowerList_3;

            string RecommendTower_4 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonRecommendTower_4 = JsonMapper.ToObject(RecommendTower_4);
            List<int> RecommendTowerList_4 = new List<int>();
            if (jsonRecommendTower_4.IsArray)
            {
                for (int ii = 0; ii < jsonRecommendTower_4.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonRecommendTower_4[ii]);
                    RecommendTowerList_4.Add(tempint);
                }
            }
            Pair.RecommendTower_4_ = RecommendTowerList_4;

            // The last JSON column is stored as the banned tower list.
            string baceTowerStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonBaceTower = JsonMapper.ToObject(baceTowerStr);
            List<int> banTowerlist = new List<int>();
            if (jsonBaceTower.IsArray)
            {
                for (int ii = 0; ii < jsonBaceTower.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonBaceTower[ii]);
                    banTowerlist.Add(tempint);
                }
            }
            Pair.BanTowerList_ = banTowerlist;

            // Enemies are fetched by this row's ID and MaxWave, so MaxWave has to be parsed above
            // first and CLevelEnemyConfig must already be loaded.
            Pair.EnemyList_ = ISingleton<CLevelEnemyConfig>.Instance().GetLevelEnemyBySceneID(Pair.ID, Pair.MaxWave);
            // Dictionary.Add throws ArgumentException on a duplicate ID, which aborts the load of
            // all later rows.
            this.SceneTable_.Add(Pair.ID, Pair);
        }
        // Sent once, after all rows are stored; listeners receive this instance as the object
        // argument.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// ab加载
    /// </summary>
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        // On failure the method returns before Clear, so the old table stays and no event fires.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }
        this.SceneTable_.Clear();

        // The as-cast gives null when the bundle's main asset is not a TextAsset, and the next
        // line then throws NullReferenceException.
        TextAsset textAsset = asset.mainAsset as TextAsset;

        MemoryStream ms = new MemoryStream(textAsset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // The header row is skipped here as well.
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            var line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int index = 0;
            var words = line.Split('\t');
            CSceneData Pair = new CSceneData();

            // Row parsing matches the byte-array overload column for column, so any layout change
            // has to be made in both places.
            Pair.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.SceneID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.Level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.MaxTower = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.SceneType = (ESceneType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.isRandomTower = System.Convert.ToBoolean(int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++])));
            Pair.MaxWave = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.LimitTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), System.Globalization.CultureInfo.InvariantCulture);
            Pair.GetGold = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.MapDiff = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), System.Globalization.CultureInfo.InvariantCulture);
            Pair.RandomBossNum = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            string natueStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var json = JsonMapper.ToObject(natueStr);
            List<int> natuelist = new List<int>();
            if (json.IsArray)
            {
                for (int ii = 0; ii < json.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(json[ii]);
                    natuelist.Add(tempint);
                }
            }
            Pair.NatureList_ = natuelist;
            string mapInfo = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SceneMap_ = JsonMapper.ToObject<CSceneMap>(mapInfo);
            Pair.strDesc = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            string musttowerStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonTower = JsonMapper.ToObject(musttowerStr);
            List<int> mustTowerlist = new List<int>();
            if (jsonTower.IsArray)
            {
                for (int ii = 0; ii < jsonTower.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonTower[ii]);
                    mustTowerlist.Add(tempint);
                }
            }
            Pair.MustTowerList_ = mustTowerlist;
            string rewardStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonReward = JsonMapper.ToObject(rewardStr);
            List<int> rewardlist = new List<int>();
            if (jsonReward.IsArray)
            {
                for (int ii = 0; ii < jsonReward.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonReward[ii]);
                    rewardlist.Add(tempint);
                }
            }
            Pair.RewardList_ = rewardlist;
            string taskStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonTask = JsonMapper.ToObject(taskStr);
            List<CTaskData> tasklist = new List<CTaskData>();
            if (jsonTask.IsArray)
            {
                for (int ii = 0; ii < jsonTask.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonTask[ii]);
                    var tempTask = ISingleton<CTaskConfig>.Instance().GetTasklByItemID(tempint);
                    tasklist.Add(tempTask);
                }
            }
            Pair.TaskList_ = tasklist;
            string TransmitPoints = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonTransmitPoints = JsonMapper.ToObject(TransmitPoints);
            List<int> Transmitlist = new List<int>();
            if (jsonTransmitPoints.IsArray)
            {
                for (int ii = 0; ii < jsonTransmitPoints.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonTransmitPoints[ii]);
                    Transmitlist.Add(tempint);
                }
            }
            Pair.TransmitPoints_ = Transmitlist;
            Pair.RoadLength_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));

            string RecommendTower_1 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonRecommendTower_1 = JsonMapper.ToObject(RecommendTower_1);
            List<int> RecommendTowerList_1 = new List<int>();
            if (jsonRecommendTower_1.IsArray)
            {
                for (int ii = 0; ii < jsonRecommendTower_1.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonRecommendTower_1[ii]);
                    RecommendTowerList_1.Add(tempint);
                }
            }
            Pair.RecommendTower_1_ = RecommendTowerList_1;

            string RecommendTower_2 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonRecommendTower_2 = JsonMapper.ToObject(RecommendTower_2);
            List<int> RecommendTowerList_2 = new List<int>();
            if (jsonRecommendTower_2.IsArray)
            {
                for (int ii = 0; ii < jsonRecommendTower_2.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonRecommendTower_2[ii]);
                    RecommendTowerList_2.Add(tempint);
                }
            }
            Pair.RecommendTower_2_ = RecommendTowerList_2;

            string RecommendTower_3 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonRecommendTower_3 = JsonMapper.ToObject(RecommendTower_3);
            List<int> RecommendTowerList_3 = new List<int>();
            if (jsonRecommendTower_3.IsArray)
            {
                for (int ii = 0; ii < jsonRecommendTower_3.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonRecommendTower_3[ii]);
                    RecommendTowerList_3.Add(tempint);
                }
            }
            Pair.RecommendTower_3_ = RecommendTowerList_3;

            string RecommendTower_4 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonRecommendTower_4 = JsonMapper.ToObject(RecommendTower_4);
            List<int> RecommendTowerList_4 = new List<int>();
            if (jsonRecommendTower_4.IsArray)
            {
                for (int ii = 0; ii < jsonRecommendTower_4.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonRecommendTower_4[ii]);
                    RecommendTowerList_4.Add(tempint);
                }
            }
            Pair.RecommendTower_4_ = RecommendTowerList_4;

            string baceTowerStr = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            var jsonBaceTower = JsonMapper.ToObject(baceTowerStr);
            List<int> banTowerlist = new List<int>();
            if (jsonBaceTower.IsArray)
            {
                for (int ii = 0; ii < jsonBaceTower.Count; ii++)
                {
                    int tempint = CGlobleConfig.ChangeType<int>(jsonBaceTower[ii]);
                    banTowerlist.Add(tempint);
                }
            }
            Pair.BanTowerList_ = banTowerlist;

            // Same order dependency: CLevelEnemyConfig must be loaded, and MaxWave set, before
            // this call.
            Pair.EnemyList_ = ISingleton<CLevelEnemyConfig>.Instance().GetLevelEnemyBySceneID(Pair.ID, Pair.MaxWave);
            this.SceneTable_.Add(Pair.ID, Pair);
        }
        // The bundle is unloaded only after every row has been read from its main asset. Passing
        // true also unloads objects already loaded from it.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

	/// <summary>
	/// Looks up the ID column, which is the dictionary key, and not the SceneID column despite the
	/// parameter name. For example, passing 5 returns the row whose first column is 5. A missing
	/// key is logged and yields null, so callers must check for null.
	/// </summary>
	public CSceneData GetSceneByScenId(int SceneId)
	{
		if(this.SceneTable_ == null)
		{
			return null;
		}

		if(this.SceneTable_.ContainsKey(SceneId))
		{
			return this.SceneTable_[SceneId];
		}

		Logger.i("No Found the sceneid " + SceneId + "!");
		return null;
	}

    /// <summary>
    /// Scans every row and compares the SceneID column, returning a new list that is empty when
    /// nothing matches. Result order follows Dictionary enumeration, which .NET does not promise to
    /// match file order.
    /// </summary>
    public List<CSceneData> GetSceneListBySceneId(int sceneid)
    {
        List<CSceneData> tempList = new List<CSceneData>();
        foreach(var item in SceneTable_)
        {
            if(item.Value.SceneID==sceneid)
            {
                tempList.Add(item.Value);
            }
        }
        return tempList;
    }
}
