/*
 * Loads a two-dimensional integer table from a tab-separated text asset and returns, for a pair of
 * IDs, the value where they cross, defaulting to 1. The first line is a header whose cells after
 * the first give the column keys. Each later row starts with a row ID followed by one value per
 * column key. LoadResource sends the downloaded bundle to the AssetBundle overload of LoadConfig,
 * which rebuilds both fields, unloads the bundle and broadcasts EN_CONFIG_COMPLETE.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;


public class CBuffExistConfig : ISingleton<CBuffExistConfig>
{
    /// <summary>
    /// Maps a row ID to a map from column key to cell value. GetBuffIsExist reads it as
    /// [New][exist].
    /// </summary>
    private Dictionary<int, Dictionary<int, int>> BuffList_;
    public string strAssetPath_ = @"BuffExist_Config";
    /// <summary>
    /// Column keys from the header, in column order. Header cell j names data column j.
    /// </summary>
    private List<int> ExistList_ = new List<int>();
    public CBuffExistConfig()
    {
        BuffList_ = new Dictionary<int, Dictionary<int, int>>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        BuffList_.Clear();
        ExistList_.Clear();
        // index counts physical lines, blank ones included, so the header must be the very first
        // line. If the first line is blank, no header is read, and the first data row with values
        // fails when it indexes the empty key list.
        int index = 0;
        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            index++;
            if (line == null || line == string.Empty || line.Length == 0)
                continue;


            string[] data = line.Split(new char[] { '\t' });
            // Unlike the other configs, the header here is parsed rather than skipped. Its first
            // cell is ignored.
            if (index == 1)
            {
                for (int i = 1; i < data.Length; i++)
                {
                    int v = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[i]));
                    ExistList_.Add(v);
                }
            }
            else
            {
                int ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[0]));
                Dictionary<int, int> dic = new Dictionary<int, int>();
                for (int j = 1; j < data.Length; j++)
                {
                    int v = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[j]));
                    // Example: header "x\t10\t20" and row "5\t0\t1" give BuffList_[5] = {10: 0,
                    // 20: 1}. A row with more cells than the header throws on ExistList_. A
                    // repeated header key throws on dic.Add.
                    dic.Add(ExistList_[j - 1], v);
                }
                BuffList_.Add(ID, dic);
            }
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Same layout as the byte[] overload, reading the bundle's main asset text, then unloading the
    /// bundle after parsing.
    /// </summary>
    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        BuffList_.Clear();
        ExistList_.Clear();

        int index = 0;

        TextAsset textAsset = (TextAsset)asset.mainAsset;

        MemoryStream stream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            index++;
            if (line == null || line == string.Empty || line.Length == 0)
                continue;


            string[] data = line.Split(new char[] { '\t' });
            if (index == 1)
            {
                for (int i = 1; i < data.Length; i++)
                {
                    int v = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[i]));
                    ExistList_.Add(v);
                }
            }
            else
            {
                int ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[0]));
                Dictionary<int, int> dic = new Dictionary<int, int>();
                for (int j = 1; j < data.Length; j++)
                {
                    int v = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[j]));
                    dic.Add(ExistList_[j - 1], v);
                }
                BuffList_.Add(ID, dic);
            }
        }
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Reads row New, column exist. With the example above, GetBuffIsExist(20, 5) returns 1. Any
    /// pair absent from the table also returns 1.
    /// </summary>
    public int GetBuffIsExist(int exist, int New)
    {
        if (BuffList_.ContainsKey(New) && BuffList_[New].ContainsKey(exist))
        {
            return BuffList_[New][exist];
        }
        return 1;
    }
}
