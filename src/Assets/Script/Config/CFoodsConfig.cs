/*
 * Loads food purchase entries from a tab-separated text asset into a dictionary keyed by ID; each
 * row gives ID, GoodsID, Number and Diamond. LoadResource starts the download with LoadConfig as
 * the callback. Both overloads parse the same format; the AssetBundle one reads the bundle's main
 * TextAsset and unloads it afterward. A successful load clears the table first and ends by
 * broadcasting EN_CONFIG_COMPLETE with this instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Calratec;
using LitJson;

public class CFoodsConfig : ISingleton<CFoodsConfig>
{
    private Dictionary<int, CFoodData> FoodsTable_;
    public CFoodsConfig ()
    {
        FoodsTable_ = new Dictionary<int, CFoodData> ();
    }

    public string strAssetPath_ = "Foods_Config";

    public void LoadResource ()
    {
        CDownLoadResources.Instance ().AssetBundleDownload (strAssetPath_, LoadConfig, false);
    }

    void LoadConfig (byte[] asset, EDownLoadResult reuslt)
    {
        // A failed download returns without logging, keeping the previous table.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            return;
        }

        FoodsTable_.Clear ();
        MemoryStream input = new MemoryStream (asset);
        StreamReader s = new StreamReader (input, System.Text.Encoding.UTF8);

        // Header line, skipped.
        s.ReadLine ();

        while (!s.EndOfStream) {
            string str = s.ReadLine ();
            if (str == null || str == string.Empty || str.Length == 0)
                continue;

            int i = 0;
            // Rows need at least four columns. Extra columns are ignored, and fewer columns throw
            // and end the load.
            string[] sVec = str.Split ('\t');

            CFoodData data = new CFoodData();
            data.ID = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.GoodsID = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Number = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Diamond = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            // Add throws on a duplicate ID.
            FoodsTable_.Add (data.ID, data);
        }
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig (AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            return;
        }

        FoodsTable_.Clear ();
        TextAsset text = (TextAsset)asset.mainAsset;
        MemoryStream input = new MemoryStream (text.bytes);
        StreamReader s = new StreamReader (input, System.Text.Encoding.UTF8);

        s.ReadLine ();

        while (!s.EndOfStream) {
            string str = s.ReadLine ();
            if (str == null || str == string.Empty || str.Length == 0)
                continue;

            int i = 0;
            string[] sVec = str.Split ('\t');

            CFoodData data = new CFoodData ();
            data.ID = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.GoodsID = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Number = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Diamond = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            FoodsTable_.Add (data.ID, data);
        }
        // Releases the bundle and its TextAsset after parsing is complete.
        asset.Unload (true);
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the food entry for the ID, or logs a warning and returns null.
    /// </summary>
    public CFoodData GetFoodsByItemID (int itemId)
    {
        if (FoodsTable_ == null)
            return null;

        if (FoodsTable_.ContainsKey (itemId)) {
            return FoodsTable_ [itemId];
        }
        else {
            Logger.w ("the FlashSale " + itemId + " is error!");
            return null;
        }
    }

    /// <summary>
    /// Returns a new list holding every entry, in dictionary enumeration order; the list is empty
    /// before a successful load.
    /// </summary>
    public List<CFoodData> GetFoodsList()
    {
        List<CFoodData> list = new List<CFoodData> ();
        foreach (KeyValuePair<int,CFoodData> iter in FoodsTable_) {
            list.Add (iter.Value);
        }

        return list;
    }
}
