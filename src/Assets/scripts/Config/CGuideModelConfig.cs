using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

using Calratec;

/// <summary>
/// Holds guide model rows keyed by ID and answers lookups by ID or by trigger type.
/// </summary>
public class CGuideModelConfig : ISingleton<CGuideModelConfig>
{
    Dictionary<int, CGuideModelData> GuideModelDataTable_ = null;
    public String strAssetPath_ = "GuideModel_Config";

    public CGuideModelConfig()
    {
        GuideModelDataTable_ = new Dictionary<int, CGuideModelData>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // 下载本地配置表
        if (null == asset ||
            EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        //clear数据
        GuideModelDataTable_.Clear();

        var stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // 解析表头
        reader.ReadLine();

        // 解析数据
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line ||
                line == String.Empty ||
                line.Length == 0)
            {
                continue;
            }

            int i = 0;
            // Columns in order: ModelName, ID, PreTask, Trigger, Data, GuideNodeList. ID is the
            // second column here, unlike the other tables.
            string[] splits = line.Split('\t');

            //引导表项
            CGuideModelData guideModel = new CGuideModelData();
            guideModel.ModelName = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            guideModel.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideModel.PreTask = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            // Casting an int to the enum does not check it, so a number with no matching member is
            // stored as it is.
            guideModel.Trigger = (GuideModelTriggerType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideModel.Data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            string GuideNodeList = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            {
                #region 引导数据列表
                // The last column must be JSON. For example "[101,102]" gives the list 101, 102. A
                // non-array value gives an empty list, and malformed JSON throws, which aborts the
                // load after the table was cleared.
                LitJson.JsonData jsondata = LitJson.JsonMapper.ToObject(GuideNodeList);
                List<int> guidelist = new List<int>();
                if (jsondata.IsArray)
                {
                    for (int j = 0; j < jsondata.Count; j++)
                    {
                        int obj1 = CGlobleConfig.ChangeType<int>(jsondata[j]);
                        guidelist.Add(obj1);
                    }
                }
                #endregion
                guideModel.GuideNodeList = guidelist;
            }

            // Dictionary.Add throws if two rows share an ID.
            GuideModelDataTable_.Add(guideModel.ID, guideModel);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        // 下载本地配置表
        if (null == asset ||
            EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            // A failed download leaves the previous rows in place and sends no completion
            // broadcast.
            return;
        }
        //clear数据
        GuideModelDataTable_.Clear();

        TextAsset pObject = (TextAsset)asset.mainAsset;
        var stream = new MemoryStream(pObject.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // 解析表头
        reader.ReadLine();

        // 解析数据
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line ||
                line == String.Empty ||
                line.Length == 0)
            {
                continue;
            }

            int i = 0;
            string[] splits = line.Split('\t');

            //引导表项
            CGuideModelData guideModel = new CGuideModelData();
            guideModel.ModelName = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            guideModel.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideModel.PreTask = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideModel.Trigger = (GuideModelTriggerType)int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            guideModel.Data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            string GuideNodeList = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            {
                #region 引导数据列表
                LitJson.JsonData jsondata = LitJson.JsonMapper.ToObject(GuideNodeList);
                List<int> guidelist = new List<int>();
                if (jsondata.IsArray)
                {
                    for (int j = 0; j < jsondata.Count; j++)
                    {
                        int obj1 = CGlobleConfig.ChangeType<int>(jsondata[j]);
                        guidelist.Add(obj1);
                    }
                }
                #endregion
                guideModel.GuideNodeList = guidelist;
            }

            GuideModelDataTable_.Add(guideModel.ID, guideModel);
        }
        // Unloading destroys the TextAsset, so it runs only after parsing has finished.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    public CGuideModelData GetGuideModelDataByItemID(int itemId)
    {
        if (null == GuideModelDataTable_)
        {
            return null;
        }
        if (GuideModelDataTable_.ContainsKey(itemId))
        {
            return GuideModelDataTable_[itemId];
        }
        Logger.w("The GuideModel " + itemId + " Is Error!");
        return null;
    }

    /// <summary>
    /// Returns a new list of every loaded ID. It is empty before a successful load.
    /// </summary>
    public List<int> GetGuideModelList()
    {
        List<int> searchlist = new List<int>();
        foreach (KeyValuePair<int, CGuideModelData> item in GuideModelDataTable_)
        {
            if (!searchlist.Contains(item.Key))
                searchlist.Add(item.Key);
        }
        return searchlist;
    }

    /// <summary>
    /// Returns every model whose Trigger matches, in dictionary enumeration order. The list is new
    /// on each call and empty if none match.
    /// </summary>
    public List<CGuideModelData> GetGuideModelToTrigger(GuideModelTriggerType trigger)
    {
        List<CGuideModelData> searchlist = new List<CGuideModelData>();
        foreach (KeyValuePair<int, CGuideModelData> item in GuideModelDataTable_)
        {
            if (trigger == item.Value.Trigger)
                searchlist.Add(item.Value);
        }
        return searchlist;
    }
}
