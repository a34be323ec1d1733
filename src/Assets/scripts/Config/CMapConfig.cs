/*
 * Loads the map table from a tab-separated text asset into a dictionary keyed by map ID, and
 * serves lookups from it. LoadResource asks CDownLoadResources for the bundle named by
 * strAssetPath_ and passes the AssetBundle overload of LoadConfig as the callback. That overload
 * reads the bundle's main TextAsset, and the byte[] overload parses raw bytes the same way. A
 * finished parse clears and refills MapTable_, attaches each map's level list from
 * CSceneDataConfig, and broadcasts EN_CONFIG_COMPLETE with this instance as the argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using System.Text;

public class CMapConfig : ISingleton<CMapConfig>
{
    private Dictionary<int, Calratec.CMapData> MapTable_;
    public string strAssetPath_ = "Map_config";
    
    public CMapConfig()
    {
        MapTable_ = new Dictionary<int, Calratec.CMapData>();
    }
    public void LoadResource()
    {
        // The explicit Action<AssetBundle, EDownLoadResult> type is what picks the AssetBundle
        // overload of LoadConfig out of the two.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<UnityEngine.AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A failed or null download returns before Clear, so the previous table stays intact and
        // no completion event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        MapTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader_frame = new StreamReader(stream, Encoding.UTF8);

        // The first line is discarded, so data starts on the second line, and a one-line file
        // gives an empty table.
        reader_frame.ReadLine();
        while (!reader_frame.EndOfStream)
        {
            string line = reader_frame.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            // Cells are read by position, with index advancing one per cell: ID 0, name 1,
            // MaxLevel 2, NeedLevel 3, UnlockPrice_ 4, and the three JSON lists 5, 6 and 7. A row
            // with fewer than eight cells throws on the array index, and extra cells are ignored.
            string[] val = line.Split('\t');

            Calratec.CMapData Map = new Calratec.CMapData();
            Map.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            Map.strName = CUtilityFunction.StringIsNullOrEmpty(val[index++]);
            Map.MaxLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            Map.NeedLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            Map.UnlockPrice_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            
            Map.UnlockDerisList_1 = new List<int>();
            // Each list cell is parsed with LitJson, and only a JSON array fills the list, through
            // CGlobleConfig.ChangeType<int> per element. A cell holding [1,2] gives {1, 2}, and
            // any non-array JSON leaves the list empty.
            JsonData Purchase_1 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            if (Purchase_1.IsArray)
            {
                for (int i = 0; i < Purchase_1.Count; i++)
                {
                    int Dy = CGlobleConfig.ChangeType<int>(Purchase_1[i]);
                    Map.UnlockDerisList_1.Add(Dy);
                }
            }
            Map.UnlockDerisList_2 = new List<int>();
            JsonData Purchase_2 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            if (Purchase_2.IsArray)
            {
                for (int i = 0; i < Purchase_2.Count; i++)
                {
                    int Dy = CGlobleConfig.ChangeType<int>(Purchase_2[i]);
                    Map.UnlockDerisList_2.Add(Dy);
                }
            }
            Map.UnlockDerisList_3 = new List<int>();
            JsonData Purchase_3 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
            if (Purchase_3.IsArray)
            {
                for (int i = 0; i < Purchase_3.Count; i++)
                {
                    int Dy = CGlobleConfig.ChangeType<int>(Purchase_3[i]);
                    Map.UnlockDerisList_3.Add(Dy);
                }
            }

            // The level list is fetched from CSceneDataConfig at parse time, so it reflects only
            // what that singleton holds when this row is read.
            Map.LevelList_ = ISingleton<CSceneDataConfig>.Instance().GetSceneListBySceneId(Map.ID);
            // Add throws on a repeated ID. The parse then stops with the table partly filled and
            // no completion event.
            MapTable_.Add(Map.ID, Map);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig(UnityEngine.AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        MapTable_.Clear();
        // The main asset must be a TextAsset; otherwise the as-cast yields null and reading bytes
        // throws.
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

            Calratec.CMapData Map = new Calratec.CMapData();
            Map.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            Map.strName = CUtilityFunction.StringIsNullOrEmpty(str[index++]);
            Map.MaxLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            Map.NeedLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            Map.UnlockPrice_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            
            Map.UnlockDerisList_1 = new List<int>();
            JsonData Purchase_1 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            if (Purchase_1.IsArray)
            {
                for (int i = 0; i < Purchase_1.Count; i++)
                {
                    int Dy = CGlobleConfig.ChangeType<int>(Purchase_1[i]);
                    Map.UnlockDerisList_1.Add(Dy);
                }
            }
            Map.UnlockDerisList_2 = new List<int>();
            JsonData Purchase_2 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            if (Purchase_2.IsArray)
            {
                for (int i = 0; i < Purchase_2.Count; i++)
                {
                    int Dy = CGlobleConfig.ChangeType<int>(Purchase_2[i]);
                    Map.UnlockDerisList_2.Add(Dy);
                }
            }
            Map.UnlockDerisList_3 = new List<int>();
            JsonData Purchase_3 = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
            if (Purchase_3.IsArray)
            {
                for (int i = 0; i < Purchase_3.Count; i++)
                {
                    int Dy = CGlobleConfig.ChangeType<int>(Purchase_3[i]);
                    Map.UnlockDerisList_3.Add(Dy);
                }
            }

            Map.LevelList_ = ISingleton<CSceneDataConfig>.Instance().GetSceneListBySceneId(Map.ID);
            MapTable_.Add(Map.ID, Map);
        }
        // Unload(true) releases the bundle and its loaded objects only after every row has parsed.
        // An earlier exception skips it.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Returns null and logs a warning when the ID is absent, including before any load has
    /// completed.
    /// </summary>
    public Calratec.CMapData GetMapByItemID(int itemId)
    {
        if (MapTable_ == null)
            return null;

        if (MapTable_.ContainsKey(itemId))
            return MapTable_[itemId];

        Logger.w("The Map " + itemId + " Is Error!");

        return null;
    }
    public int GetMapCount()
    {
        return MapTable_.Count;
    }
    /// <summary>
    /// Builds a new list on each call that holds the same CMapData objects as the table. Editing an
    /// element changes the stored map, but adding or removing list items does not touch the table.
    /// </summary>
    public List<Calratec.CMapData> GetMapList()
    {
        List<Calratec.CMapData> tabeList_lt = new List<Calratec.CMapData>();
        foreach(KeyValuePair<int, Calratec.CMapData> pair in MapTable_)
        {
            tabeList_lt.Add(pair.Value);
        }

        return tabeList_lt;
    }

}
