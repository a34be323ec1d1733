/*
 * Loads the novice reward table from a tab-separated text asset into a dictionary keyed by ID,
 * with four integer columns per row. The table is exposed as a single-row lookup, as a list of
 * IDs, or as the dictionary itself. LoadResource requests the bundle, and the AssetBundle overload
 * of LoadConfig parses its main TextAsset. A finished parse broadcasts EN_CONFIG_COMPLETE with
 * this instance, and the accessors see whatever the last load left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using System.Text;

public class CNovicesRewardConfig : ISingleton<CNovicesRewardConfig>
{
    private Dictionary<int, Calratec.CNovicesRewardData> NovicesRewardTable_;
    public string strAssetPath_ = "NovicesReward_config";

    public CNovicesRewardConfig()
    {
        NovicesRewardTable_ = new Dictionary<int, Calratec.CNovicesRewardData>();
    }
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<UnityEngine.AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        NovicesRewardTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader_frame = new StreamReader(stream, Encoding.UTF8);

        reader_frame.ReadLine();
        while (!reader_frame.EndOfStream)
        {
            string line = reader_frame.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            // Cells are read in the order ID, WaitTime, GoodsID, Number, at positions 0 to 3.
            // Every cell goes through int.Parse, so a non-numeric cell throws and stops the load
            // without a broadcast.
            string[] val = line.Split('\t');

            Calratec.CNovicesRewardData NovicesReward = new Calratec.CNovicesRewardData();

            NovicesReward.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            NovicesReward.WaitTime = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            NovicesReward.GoodsID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            NovicesReward.Number               = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));

            // A repeated ID throws on Add, leaving only the rows before it in the table.
            NovicesRewardTable_.Add(NovicesReward.ID, NovicesReward);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig(UnityEngine.AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        NovicesRewardTable_.Clear();
        UnityEngine.TextAsset val = asset.mainAsset as UnityEngine.TextAsset;
        MemoryStream stream = new MemoryStream(val.bytes);
        StreamReader reader_frame = new StreamReader(stream, Encoding.UTF8);
        reader_frame.ReadLine();
        while (!reader_frame.EndOfStream)
        {
            string line = reader_frame.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            string[] str = line.Split('\t');

            Calratec.CNovicesRewardData NovicesReward = new Calratec.CNovicesRewardData();

            NovicesReward.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            NovicesReward.WaitTime = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            NovicesReward.GoodsID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            NovicesReward.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));

            NovicesRewardTable_.Add(NovicesReward.ID, NovicesReward);
        }
        // Unload runs after parsing, so a parse exception leaves the bundle loaded.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Missing IDs log a warning and yield null.
    /// </summary>
    public Calratec.CNovicesRewardData GetNovicesRewardByItemID(int itemId)
    {
        if (NovicesRewardTable_ == null)
            return null;

        if (NovicesRewardTable_.ContainsKey(itemId))
            return NovicesRewardTable_[itemId];

        Logger.w("the NovicesReward " + itemId + " is error!");

        return null;
    }
    /// <summary>
    /// Returns a fresh list of the table's keys in enumeration order. Since dictionary keys are
    /// distinct, each ID appears once.
    /// </summary>
    public List<int> GetNovicesRewardModelList()
    {
        List<int> ModelList_ = new List<int>();
        foreach (KeyValuePair<int, Calratec.CNovicesRewardData> pair in NovicesRewardTable_)
        {
            if (!ModelList_.Contains(pair.Key))
            {
                ModelList_.Add(pair.Key);
            }
        }
        return ModelList_;
    }
    /// <summary>
    /// Hands out the live dictionary, not a copy. A caller's edits change this table, and the next
    /// load clears and refills the same object the caller holds.
    /// </summary>
    public Dictionary<int, Calratec.CNovicesRewardData> GetFlashSaleTable()
    {
        return NovicesRewardTable_;
    }
    
}
