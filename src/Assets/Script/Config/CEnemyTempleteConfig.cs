/*
 * Loads enemy templates from a tab-separated text asset, wraps each parsed SEnemyTemplete row in a
 * CEnemyTemplete, and stores it by enemy ID. LoadResource starts the download with LoadConfig as
 * the callback. The byte-array overload parses raw bytes, and the AssetBundle overload parses the
 * bundle's main TextAsset and then unloads the bundle. Each successful load clears the table first
 * and finishes by broadcasting EN_CONFIG_COMPLETE with this instance. Callers then fetch one
 * template by ID, or a snapshot list of all of them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Calratec;
using LitJson;

public class CEnemyTempleteConfig : ISingleton<CEnemyTempleteConfig>
{
    private Dictionary<int, CEnemyTemplete> EnemyTempleteTable_;
    public CEnemyTempleteConfig ()
    {
        EnemyTempleteTable_ = new Dictionary<int, CEnemyTemplete> ();
    }

    public string strAssetPath_ = "Enemy_config";

    public void LoadResource ()
    {
        CDownLoadResources.Instance ().AssetBundleDownload (strAssetPath_, LoadConfig, false);
    }

    void LoadConfig (byte[] asset, EDownLoadResult reuslt)
    {
        // Returns without logging when the download failed, leaving the previous table in place
        // and sending no completion event.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            return;
        }
        EnemyTempleteTable_.Clear ();
        MemoryStream input = new MemoryStream (asset);
        StreamReader s = new StreamReader (input, System.Text.Encoding.UTF8);

        // The first line is the column header and is skipped.
        s.ReadLine ();

        while (!s.EndOfStream) {
            string str = s.ReadLine ();
            if (str == null || str == string.Empty || str.Length == 0)
                continue;

            int i = 0;
            // A row must have at least twenty tab-separated columns, read strictly in the order
            // below; a short row throws IndexOutOfRangeException and ends the load partway through
            // the file, with no broadcast.
            string[] sVec = str.Split ('\t');

            SEnemyTemplete data = new SEnemyTemplete ();
            data.id = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.strName = sVec [i++].StringIsNullOrEmpty ();
            data.enemyType = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.towerID = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.attribute = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.skillid = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            // Float columns are parsed with the invariant culture, so a value such as 1.5 reads
            // the same on a device whose locale uses a comma as the decimal separator; the int
            // columns use int.Parse with the current culture.
            data.speed = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.hurtvalue = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.modelScale= float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.prefabName= sVec [i++].StringIsNullOrEmpty ();
            data.skinName = sVec [i++].StringIsNullOrEmpty ();
            data.strDesc = sVec [i++].StringIsNullOrEmpty ();
            data.scalevalue = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.bloodCoefficient = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.speedCoefficient = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.illustratedModelScale = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.limitLevel = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.LimitBloodValue = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.deadvoice = sVec [i++].StringIsNullOrEmpty ();
            data.skillName = sVec [i++].StringIsNullOrEmpty ();

            // The filled SEnemyTemplete is passed to CEnemyTemplete's constructor, and the table
            // stores that wrapper rather than the row itself.
            CEnemyTemplete temp = new CEnemyTemplete (data);
            // Add throws on a duplicate enemy ID, which aborts the rest of the load.
            EnemyTempleteTable_.Add (data.id, temp);
        }
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig (AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            return;
        }
        EnemyTempleteTable_.Clear ();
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

            SEnemyTemplete data = new SEnemyTemplete ();
            data.id = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.strName = sVec [i++].StringIsNullOrEmpty ();
            data.enemyType = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.towerID = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.attribute = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.skillid = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.speed = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.hurtvalue = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.modelScale = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.prefabName = sVec [i++].StringIsNullOrEmpty ();
            data.skinName = sVec [i++].StringIsNullOrEmpty ();
            data.strDesc = sVec [i++].StringIsNullOrEmpty ();
            data.scalevalue = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.bloodCoefficient = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.speedCoefficient = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.illustratedModelScale = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.limitLevel = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.LimitBloodValue = float.Parse (sVec [i++].StringIsNullOrEmpty (), CultureInfo.InvariantCulture);
            data.deadvoice = sVec [i++].StringIsNullOrEmpty ();
            data.skillName = sVec [i++].StringIsNullOrEmpty ();

            CEnemyTemplete temp = new CEnemyTemplete (data);
            EnemyTempleteTable_.Add (data.id, temp);
        }
        // Unload(true) releases the bundle and the TextAsset read from it, once every row has been
        // parsed.
        asset.Unload (true);
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Looks up one template by enemy ID; a miss logs a warning and returns null.
    /// </summary>
    public CEnemyTemplete GetEnemyTempleteByItemID (int itemId)
    {
        if (EnemyTempleteTable_ == null)
            return null;

        if (EnemyTempleteTable_.ContainsKey (itemId)) {
            return EnemyTempleteTable_ [itemId];
        }
        Logger.w ("The Enemy " + itemId + " Is Error!");
        return null;
    }

    /// <summary>
    /// Copies every stored template into a new list, so callers can change the list without
    /// touching the table. The order follows the dictionary's enumeration and is not sorted by ID.
    /// The list is empty before the first successful load.
    /// </summary>
    public List<CEnemyTemplete> GetEnemyTemplete ()
    {
        List<CEnemyTemplete> list = new List<CEnemyTemplete> ();
        foreach (KeyValuePair<int, CEnemyTemplete> iter in EnemyTempleteTable_) {
            list.Add (iter.Value);
        }
        return list;
    }
}
