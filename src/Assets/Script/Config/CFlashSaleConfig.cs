/*
 * Loads flash-sale entries from a tab-separated text asset into a dictionary keyed by sale ID;
 * each entry has a timing header and four props. LoadResource starts the download with LoadConfig
 * as the callback. The byte-array and AssetBundle overloads parse the same format; the second
 * reads the bundle's main TextAsset and unloads the bundle afterward. A successful load rebuilds
 * the table and broadcasts EN_CONFIG_COMPLETE with this instance. Entries can then be read one at
 * a time, as the whole dictionary, or as a list of IDs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Calratec;
using LitJson;

public class CFlashSaleConfig : ISingleton<CFlashSaleConfig>
{
    private Dictionary<int, CFlashSaleData> FlashSaleTable_;
    public CFlashSaleConfig ()
    {
        FlashSaleTable_ = new Dictionary<int, CFlashSaleData> ();
    }

    public string strAssetPath_ = "FlashSale_config";

    public void LoadResource ()
    {
        CDownLoadResources.Instance ().AssetBundleDownload (strAssetPath_, LoadConfig, false);
    }

    void LoadConfig (byte[] asset, EDownLoadResult reuslt)
    {
        // A failure returns silently and keeps any earlier table.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            return;
        }

        FlashSaleTable_.Clear ();
        MemoryStream input = new MemoryStream (asset);
        StreamReader s = new StreamReader (input, System.Text.Encoding.UTF8);

        // Skips the header row.
        s.ReadLine ();

        while (!s.EndOfStream) {
            string str = s.ReadLine ();
            if (str == null || str == string.Empty || str.Length == 0)
                continue;

            int i = 0;
            // Each row needs twenty columns: ID, StartDay, SellHour and Duration at indexes 0 to
            // 3, followed by four prop groups of four columns each.
            string[] sVec = str.Split ('\t');

            CFlashSaleData data = new CFlashSaleData ();
            data.ID_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.StartDay_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.SellHour_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Duration_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            List<PropData> list = new List<PropData> ();
            // Always builds exactly four props. Prop j reads ID, Number, Diamond and SMSAgent from
            // indexes 4+4j to 7+4j, so the last prop (j = 3) ends at index 19. A row with fewer
            // columns throws and stops the load.
            for (int j = 0; j < 4; j++) {
                PropData pprop = new PropData ();
                pprop.ID_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
                pprop.Number_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
                pprop.Diamond_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
                pprop.SMSAgent_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
                list.Add (pprop);
            }
            data.PropList_ = list;
            // A repeated sale ID makes Add throw.
            FlashSaleTable_.Add (data.ID_, data);
        }
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig (AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            return;
        }

        FlashSaleTable_.Clear ();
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

            CFlashSaleData data = new CFlashSaleData ();
            data.ID_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.StartDay_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.SellHour_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Duration_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            List<PropData> list = new List<PropData> ();
            for (int j = 0; j < 4; j++) {
                PropData pprop = new PropData ();
                pprop.ID_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
                pprop.Number_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
                pprop.Diamond_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
                pprop.SMSAgent_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
                list.Add (pprop);
            }
            data.PropList_ = list;
            FlashSaleTable_.Add (data.ID_, data);
        }
        asset.Unload (true);
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the sale for the ID, or logs a warning and returns null.
    /// </summary>
    public CFlashSaleData GetFlashSaleByItemID (int itemId)
    {
        if (FlashSaleTable_ == null)
            return null;

        if (FlashSaleTable_.ContainsKey (itemId)) {
            return FlashSaleTable_ [itemId];
        }
        else {
            Logger.w ("the FlashSale " + itemId + " is error!");
            return null;
        }
    }

    /// <summary>
    /// Returns the live dictionary itself, not a copy. Changes a caller makes alter the config, and
    /// a later reload clears the same object the caller holds.
    /// </summary>
    public Dictionary<int, CFlashSaleData> GetFlashSaleTable ()
    {
        return FlashSaleTable_;
    }

    /// <summary>
    /// Returns a new list of sale IDs in dictionary enumeration order.
    /// </summary>
    public List<int> GetFlashSaleList ()
    {
        List<int> list = new List<int> ();
        foreach (KeyValuePair<int, CFlashSaleData> iter in FlashSaleTable_) {
            list.Add (iter.Key);
        }
        return list;
    }
}
