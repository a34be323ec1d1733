/*
 * Loads the drop-out table, a tab-separated text asset fetched by name through CDownLoadResources,
 * into a dictionary keyed by ID and four lists split by each row's Type. LoadResource starts the
 * download and passes LoadConfig in as the callback. The byte-array overload parses the raw bytes.
 * The AssetBundle overload reads the bundle's main TextAsset and then unloads the bundle. Both
 * clear all five collections before parsing and broadcast EN_CONFIG_COMPLETE with this instance
 * once every row is read, so listeners should read the lists only after that event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Calratec;
using LitJson;

public class CDropOutConfig : ISingleton<CDropOutConfig>
{
    /// <summary>
    /// Holds every loaded row with a non-zero Type, including types that none of the four lists
    /// accept; a later row with the same ID replaces the earlier one here, while both copies stay
    /// in their list.
    /// </summary>
    private Dictionary<int, CDropOutData> DropOutTable_;
    public List<CDropOutData> BossList_;
    public List<CDropOutData> RandomBossList_;
    public List<CDropOutData> NatureList_;
    public List<CDropOutData> EnemyList_;

    /// <summary>
    /// Resource name handed to the downloader and also shown in the not-found error message.
    /// </summary>
    public string strAssetPath_ = "DropOut_config";

    public CDropOutConfig ()
    {
        DropOutTable_ = new Dictionary<int, CDropOutData> ();
        BossList_ = new List<CDropOutData> ();
        RandomBossList_ = new List<CDropOutData> ();
        NatureList_ = new List<CDropOutData> ();
        EnemyList_ = new List<CDropOutData> ();
    }

    public void LoadResource ()
    {
        CDownLoadResources.Instance ().AssetBundleDownload (strAssetPath_, LoadConfig, false);
    }

    void LoadConfig (byte[] asset, EDownLoadResult reuslt)
    {
        // A failed or empty download returns before anything is cleared, so data from an earlier
        // successful load stays in place and no completion event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            Logger.e ("没有找到文件" + strAssetPath_);
            return;
        }

        DropOutTable_.Clear ();
        BossList_.Clear ();
        RandomBossList_.Clear ();
        NatureList_.Clear ();
        EnemyList_.Clear ();

        MemoryStream input = new MemoryStream (asset);
        StreamReader s = new StreamReader (input, System.Text.Encoding.UTF8);

        // Discards the first line as a column header; it is never parsed.
        s.ReadLine ();

        while (!s.EndOfStream) {
            string str = s.ReadLine ();
            if (str == null || str == string.Empty || str.Length == 0)
                continue;

            int i = 0;
            // Columns are read in fixed order by post-incrementing i: ID, Type, Name, Kind,
            // Number, Probability. A row with fewer than six columns throws
            // IndexOutOfRangeException, and a non-numeric field makes int.Parse throw; either ends
            // the load without the broadcast and leaves the collections half filled.
            string[] sVec = str.Split ('\t');

            CDropOutData data = new CDropOutData ();
            data.ID = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Type = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Name = sVec [i++].StringIsNullOrEmpty ();
            data.Kind = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Number = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Probability = int.Parse (sVec [i++].StringIsNullOrEmpty ());

            // Rows with Type 0 are dropped entirely and reach neither a list nor DropOutTable_.
            if (data.Type == 0)
                continue;

            // A Type outside the four listed cases adds to no list but still reaches the table
            // below; a Type equal to EN_DROPOUT_NATURE, for example, goes into both NatureList_
            // and DropOutTable_.
            switch ((EDropOutType)data.Type) {
            case EDropOutType.EN_DROPOUT_BOSS:
                BossList_.Add (data);
                break;

            case EDropOutType.EN_DROPOUT_RANDOMBOSS:
                RandomBossList_.Add (data);
                break;

            case EDropOutType.EN_DROPOUT_NATURE:
                NatureList_.Add (data);
                break;

            case EDropOutType.EN_DROPOUT_ENEMY:
                EnemyList_.Add (data);
                break;
            }

            DropOutTable_ [data.ID] = data;
        }

        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig (AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            Logger.e ("没有找到文件" + strAssetPath_);
            return;
        }

        DropOutTable_.Clear ();
        BossList_.Clear ();
        RandomBossList_.Clear ();
        NatureList_.Clear ();
        EnemyList_.Clear ();

        // The cast throws InvalidCastException if the bundle's main asset is not a TextAsset.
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

            CDropOutData data = new CDropOutData ();
            data.ID = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Type = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Name = sVec [i++].StringIsNullOrEmpty ();
            data.Kind = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Number = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Probability = int.Parse (sVec [i++].StringIsNullOrEmpty ());

            if (data.Type == 0)
                continue;

            switch ((EDropOutType)data.Type) {
            case EDropOutType.EN_DROPOUT_BOSS:
                BossList_.Add (data);
                break;

            case EDropOutType.EN_DROPOUT_RANDOMBOSS:
                RandomBossList_.Add (data);
                break;

            case EDropOutType.EN_DROPOUT_NATURE:
                NatureList_.Add (data);
                break;

            case EDropOutType.EN_DROPOUT_ENEMY:
                EnemyList_.Add (data);
                break;
            }

            DropOutTable_ [data.ID] = data;
        }

        // Unload(true) also destroys the TextAsset taken from the bundle, which is no longer
        // needed because every value was already copied out into the rows above.
        asset.Unload (true);
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the row stored under the ID, or logs an error and returns null when none matches,
    /// which includes rows skipped for Type 0.
    /// </summary>
    public CDropOutData GetDropOutByItemID (int itemId)
    {
        if (DropOutTable_ == null)
            return null;

        if (DropOutTable_.ContainsKey (itemId)) {
            return DropOutTable_ [itemId];
        }
        else {
            Logger.e ("the DropOut " + itemId + " is error!");
            return null;
        }
    }
}
