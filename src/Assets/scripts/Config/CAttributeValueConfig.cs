/*
 * Loads a grid of floats from a tab-separated text asset and answers lookups by an attack
 * attribute and a defense attribute. LoadResource passes the downloaded bundle to the AssetBundle
 * overload of LoadConfig. That overload skips the header line, turns each non-blank row into a
 * list of its first six numbers keyed by row position, unloads the bundle and broadcasts
 * EN_CONFIG_COMPLETE. GetMapByItemID picks a row by the defense attribute and a column by the
 * attack attribute.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;


public class CAttributeValueConfig : ISingleton<CAttributeValueConfig>
{
    /// <summary>
    /// Maps a row number to that row's six values. Row 0 is the first non-blank data row.
    /// </summary>
    private Dictionary<int, List<float>> MapTable_;
    public string strAssetPath_ = @"Attribute_config";
    public CAttributeValueConfig()
    {
        MapTable_ = new Dictionary<int, List<float>>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        MapTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        string line = reader.ReadLine();
        while (!reader.EndOfStream)
        {
            line = reader.ReadLine();
            int index = 0;
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            string[] data = line.Split(new char[] { '\t' });
            List<float> VList = new List<float>();
            // Parsed with the invariant culture, so a decimal point reads the same under any
            // device locale. Only the first six columns are read: extra columns are ignored, and
            // fewer than six throws.
            float v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);

            // The key is the count before adding, giving 0, 1, 2 and so on in file order. Blank
            // lines take no key, so a blank line mid-file shifts every later row up by one.
            MapTable_.Add(MapTable_.Count, VList);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Same parsing as the byte[] overload, with the text taken from the bundle's main asset and
    /// the bundle unloaded once parsing is done.
    /// </summary>
    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        MapTable_.Clear();

        TextAsset textAsset = (TextAsset)asset.mainAsset;

        MemoryStream stream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        string line = reader.ReadLine();
        while (!reader.EndOfStream)
        {
            line = reader.ReadLine();
            int index = 0;
            if (line == null || line == string.Empty || line.Length == 0)
                continue;


            string[] data = line.Split(new char[] { '\t' });
            List<float> VList = new List<float>();
            float v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);
            v = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]), CultureInfo.InvariantCulture);
            VList.Add(v);

            MapTable_.Add(MapTable_.Count, VList);
        }
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

    }

    /// <summary>
    /// Both enum values are shifted down by one, so value 1 maps to index 0. Example: to = 2, from
    /// = 3 selects row 1, column 2, the third number on the second data row. A missing row returns
    /// 1. A present row with from outside 1..6 throws from the list indexer.
    /// </summary>
    public float GetMapByItemID(EAttackAttribute from, EDefenseAttribute to)
    {
        int to_ = (int)to - 1;
        int from_ = (int)from - 1;
        if (MapTable_.ContainsKey(to_))
        {
            List<float> list = MapTable_[to_];
            return list[from_];
        }
        return 1;
    }

}
