/*
 * Loads check-in goods from a tab-separated text asset and builds a goods list for a given index.
 * Each data row holds a flag, a goods ID and a count. Rows with a flag below 7 go to one list, and
 * the rest go to a second list, both kept in file order. GetDayCheckData returns every entry of
 * the first list followed by one entry picked by position from the second. LoadResource routes the
 * downloaded bundle to the AssetBundle overload of LoadConfig, which unloads it after parsing and
 * broadcasts EN_CONFIG_COMPLETE.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Calratec;

public class CDayCheckConfig : ISingleton<CDayCheckConfig>
{
    /// <summary>
    /// Goods whose flag is below 7, in file order. Included in every GetDayCheckData result.
    /// </summary>
    private List<CGoodsData> MapTable_;
    /// <summary>
    /// Goods whose flag is 7 or more, in file order. GetDayCheckData picks one by position, and the
    /// flag value itself is not kept.
    /// </summary>
    private List<CGoodsData> GoodsList_;
    public string strAssetPath_ = @"DayCheck_config";
    public CDayCheckConfig()
    {
        MapTable_ = new List<CGoodsData>();
        GoodsList_ = new List<CGoodsData>();
        
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        MapTable_.Clear();
        GoodsList_.Clear();
        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // The first line is discarded as the header.
        string line = reader.ReadLine();
        while (!reader.EndOfStream)
        {
            line = reader.ReadLine();

            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            string[] data = line.Split(new char[] { '\t' });
            CGoodsData goods = new CGoodsData();
            int flag = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            goods.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            goods.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            // GetTemplete runs only after ID and Number are set, on every row of either kind.
            goods.GetTemplete();
            // Example: flags 1 to 6 followed by 7 and 8 leave six goods in MapTable_ and two in
            // GoodsList_, with the flag-8 row at position 1.
            if (flag < 7)
            {
                MapTable_.Add(goods);
            }
            else
            {
                GoodsList_.Add(goods);
            }
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        MapTable_.Clear();
        GoodsList_.Clear();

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
            CGoodsData goods = new CGoodsData();
            int flag = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            goods.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            goods.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));

            goods.GetTemplete();
            if (flag < 7)
            {
                MapTable_.Add(goods);
            }
            else
            {
                GoodsList_.Add(goods);
            }
        }
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

    }
    /// <summary>
    /// Builds a new list on each call, but the goods objects are shared with the config, so editing
    /// them changes the loaded data. index must lie in 0..GoodsList_.Count - 1, or the indexer
    /// throws. With the example above, index 1 yields the six flag-below-7 goods plus the flag-8
    /// goods.
    /// </summary>
    public List<CGoodsData> GetDayCheckData(int index)
    {
        List<CGoodsData> GoodsList = new List<CGoodsData>();

        foreach (var data in MapTable_)
        {
            GoodsList.Add(data);
        }
        GoodsList.Add(GoodsList_[index]);
        return GoodsList;
    }
}
