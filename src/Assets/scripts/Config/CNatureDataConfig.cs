/*
 * Loads the nature table from a tab-separated text asset into a dictionary keyed by ID, and
 * answers single-row lookups from it. LoadResource requests the bundle named by strAssetPath_,
 * with the AssetBundle overload of LoadConfig as the callback. That overload parses the bundle's
 * main TextAsset and, once every row is in, broadcasts EN_CONFIG_COMPLETE with this instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using System.Text;

public class CNatureDataConfig : ISingleton<CNatureDataConfig>
{
    private Dictionary<int, Calratec.CNatureData> NatureTable_;
    public string strAssetPath_ = "Nature_config";

    public CNatureDataConfig()
    {
        NatureTable_ = new Dictionary<int, Calratec.CNatureData>();
    }
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<UnityEngine.AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        // Clearing happens only after the success check, so a failed download keeps the old rows.
        NatureTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader_frame = new StreamReader(stream, Encoding.UTF8);

        reader_frame.ReadLine();
        while (!reader_frame.EndOfStream)
        {
            string line = reader_frame.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            // Six cells are read by position: ID 0, Name_ 1, PrefabName 2, HP 3, GoldCoin 4, Size
            // 5. A shorter row throws, and a non-numeric ID, HP, GoldCoin or Size cell makes
            // int.Parse throw.
            string[] val = line.Split('\t');

            Calratec.CNatureData Nature = new Calratec.CNatureData();
            Nature.ID                   = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            Nature.Name_                = CUtilityFunction.StringIsNullOrEmpty(val[index++]);
            Nature.PrefabName           = CUtilityFunction.StringIsNullOrEmpty(val[index++]);
            Nature.HP                   = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            Nature.GoldCoin             = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            Nature.Size                 = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            
            // A duplicate ID throws here, leaving the earlier rows in the table and skipping the
            // completion broadcast.
            NatureTable_.Add(Nature.ID, Nature);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig(UnityEngine.AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        NatureTable_.Clear();
        UnityEngine.TextAsset val = asset.mainAsset as UnityEngine.TextAsset;
        MemoryStream stream = new MemoryStream(val.bytes);
        StreamReader reader_frame = new StreamReader(stream, Encoding.UTF8);
        // The first line is skipped before the loop, so data rows start on the second line.
        reader_frame.ReadLine();
        while (!reader_frame.EndOfStream)
        {
            string line = reader_frame.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            string[] str = line.Split('\t');

            Calratec.CNatureData Nature = new Calratec.CNatureData();
            Nature.ID                   = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            Nature.Name_                = CUtilityFunction.StringIsNullOrEmpty(str[index++]);
            Nature.PrefabName           = CUtilityFunction.StringIsNullOrEmpty(str[index++]);
            Nature.HP                   = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            Nature.GoldCoin             = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            Nature.Size                 = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
           
            NatureTable_.Add(Nature.ID, Nature);
        }
        // The bundle is unloaded only after every row has parsed. An exception before this point
        // skips both the unload and the broadcast.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// A missing ID logs a warning, worded as an enemy, and returns null.
    /// </summary>
    public Calratec.CNatureData GetNatureByItemID(int itemId)
    {
        if (NatureTable_ == null)
            return null;

        if (NatureTable_.ContainsKey(itemId))
            return NatureTable_[itemId];

        Logger.w("the Enemy " + itemId + " is error!");

        return null;
    }
    
}
