/*
 * Loads daily task definitions from a tab-separated text asset into a dictionary keyed by task ID,
 * and serves lookups over it. LoadResource routes the downloaded bundle to the AssetBundle
 * overload of LoadConfig. That overload skips the header line, parses each non-blank row, unloads
 * the bundle and broadcasts EN_CONFIG_COMPLETE with this instance. A failed download returns
 * before clearing, so earlier tasks stay loaded and no event is sent. The byte[] overload parses
 * the same layout from raw bytes without the unload step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;
using Calratec;

public class CDayTaskConfig : ISingleton<CDayTaskConfig>
{
    /// <summary>
    /// Maps a task ID to its record. Both lookup methods read only this dictionary.
    /// </summary>
    private Dictionary<int, CDayTaskData> TaskTable_;
    public string strAssetPath_ = @"DayTask_Config";
    public CDayTaskConfig()
    {
        TaskTable_ = new Dictionary<int, CDayTaskData>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        TaskTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // The first line is discarded as the column header.
        string line = reader.ReadLine();
        while (!reader.EndOfStream)
        {
            line = reader.ReadLine();

            // Blank lines are skipped. Other lines need at least seven tab-separated columns: ID,
            // Name, Desc, Kind, Data, GoodID (JSON), GoodNum (JSON).
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            string[] data = line.Split(new char[] { '\t' });
            CDayTaskData info = new CDayTaskData();

            info.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Name = CUtilityFunction.StringIsNullOrEmpty(data[index++]);
            info.Desc = CUtilityFunction.StringIsNullOrEmpty(data[index++]);
            info.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            // Only a JSON array adds entries, so any other JSON value leaves GoodID empty rather
            // than null.
            JsonData goodID_obj = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.GoodID = new List<int>();
            if (goodID_obj.IsArray)
            {
                for (int i = 0; i < goodID_obj.Count; i++)
                {
                    int token = CGlobleConfig.ChangeType<int>(goodID_obj[i]);
                    info.GoodID.Add(token);
                }
            }

            // A lone zero means "no goods". "[0]" becomes null, "[]" stays an empty list, and
            // "[0,3]" keeps both values.
            if (info.GoodID.Count == 1 && info.GoodID[0] == 0)
            {
                info.GoodID = null;
            }


            // GoodNum is parsed on its own, so its length and whether it becomes null come
            // straight from its own column, independent of GoodID.
            JsonData goodsNum_obj = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.GoodNum = new List<int>();
            if (goodsNum_obj.IsArray)
            {
                for (int i = 0; i < goodsNum_obj.Count; i++)
                {
                    int token = CGlobleConfig.ChangeType<int>(goodsNum_obj[i]);
                    info.GoodNum.Add(token);
                }
            }

            if (info.GoodNum.Count == 1 && info.GoodNum[0] == 0)
            {
                info.GoodNum = null;
            }



            // A repeated ID makes Dictionary.Add throw, which stops the load before the completion
            // broadcast.
            TaskTable_.Add(info.ID, info);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Same layout as the byte[] overload. The text is the bundle's main asset, which must be a
    /// TextAsset for the cast to succeed.
    /// </summary>
    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        TaskTable_.Clear();

        TextAsset textAsset = (TextAsset)asset.mainAsset;

        MemoryStream stream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        string line = reader.ReadLine();
        while (!reader.EndOfStream)
        {
            line = reader.ReadLine();

            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            string[] data = line.Split(new char[] { '\t' });
            CDayTaskData info = new CDayTaskData();

            info.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Name = CUtilityFunction.StringIsNullOrEmpty(data[index++]);
            info.Desc = CUtilityFunction.StringIsNullOrEmpty(data[index++]);
            info.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            JsonData goodID_obj = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.GoodID = new List<int>();
            if (goodID_obj.IsArray)
            {
                for (int i = 0; i < goodID_obj.Count; i++)
                {
                    int token = CGlobleConfig.ChangeType<int>(goodID_obj[i]);
                    info.GoodID.Add(token);
                }
            }

            if (info.GoodID.Count == 1 && info.GoodID[0] == 0)
            {
                info.GoodID = null;
            }


            JsonData goodsNum_obj = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.GoodNum = new List<int>();
            if (goodsNum_obj.IsArray)
            {
                for (int i = 0; i < goodsNum_obj.Count; i++)
                {
                    int token = CGlobleConfig.ChangeType<int>(goodsNum_obj[i]);
                    info.GoodNum.Add(token);
                }
            }

            if (info.GoodNum.Count == 1 && info.GoodNum[0] == 0)
            {
                info.GoodNum = null;
            }
            
            TaskTable_.Add(info.ID, info);
        }
        // Unloading with true also destroys the loaded TextAsset, so it has to follow parsing. The
        // task records built above remain in TaskTable_.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

    }

    /// <summary>
    /// A missing ID logs a warning and returns null, so callers must check for null.
    /// </summary>
    public CDayTaskData GetDayTasklByItemID(int itemId)
    {
        if (null == TaskTable_)
            return null;
        if (TaskTable_.ContainsKey(itemId))
        {
            return TaskTable_[itemId];
        }
        else
        {
            Logger.w("the Task" + itemId + " is error!");
            return null;
        }
    }

    /// <summary>
    /// Returns every loaded task in a new list in dictionary enumeration order, skipping any entry
    /// already added by Equals. The records are the same objects held in TaskTable_.
    /// </summary>
    public List<CDayTaskData> GetDayTaskList()
    {
        List<CDayTaskData> List = new List<CDayTaskData>();
        foreach (var data in TaskTable_)
        {
            if (List.Contains(data.Value))
            {
                continue;
            }
            else
            {
                List.Add(data.Value);
            }
        }

        return List;
    }

}
