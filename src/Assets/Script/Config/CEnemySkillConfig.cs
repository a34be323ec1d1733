/*
 * Loads enemy skill definitions from a tab-separated text asset into a dictionary keyed by skill
 * ID. LoadResource asks CDownLoadResources for the asset and passes LoadConfig as the callback.
 * The byte-array and AssetBundle overloads run the same parse; the latter takes its text from the
 * bundle's main TextAsset and unloads the bundle afterward. On success the table is rebuilt from
 * scratch and EN_CONFIG_COMPLETE is broadcast with this instance. Lookups go through
 * GetEnemySkillByItemID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Calratec;
using LitJson;
using System.Text;

public class CEnemySkillConfig : ISingleton<CEnemySkillConfig>
{
    private Dictionary <int, CEnemySkillData> EnemySkillTable_;
    public CEnemySkillConfig ()
    {
        EnemySkillTable_ = new Dictionary<int, CEnemySkillData> ();
    }

    public string strAssetPath_ = "EnemySkill_config";

    public void LoadResource ()
    {
        CDownLoadResources.Instance ().AssetBundleDownload (strAssetPath_, LoadConfig, false);
    }

    void LoadConfig (byte[] asset, EDownLoadResult reuslt)
    {
        // On a failed or empty download this returns silently, without logging, keeping the
        // previous table and sending no completion event.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            return;
        }

        EnemySkillTable_.Clear ();
        MemoryStream input = new MemoryStream (asset);
        StreamReader s = new StreamReader (input, System.Text.Encoding.UTF8);

        // Skips the header line.
        s.ReadLine ();


        while (!s.EndOfStream) {
            string str = s.ReadLine ();
            if (str == null || str == string.Empty || str.Length == 0)
                continue;

            int i = 0;
            // Columns in order: ID, Name, TriggerNumber, a JSON parameter array, the attack, hit
            // and continuous prefab names, then Desc. A row with fewer than eight columns throws
            // and aborts the load.
            string[] sVec = str.Split ('\t');

            CEnemySkillData data = new CEnemySkillData ();
            data.ID_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Name_ = sVec [i++].StringIsNullOrEmpty ();
            data.TriggerNumber_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            string doublestr = sVec [i++].StringIsNullOrEmpty ();
            // The fourth column is parsed as JSON, and only an array is expanded, each element
            // converted to float. Text like [1.5,2,0.3] yields three parameters, while any
            // non-array value leaves the list empty. Malformed JSON makes LitJson throw and stops
            // the load.
            JsonData jsondouble = JsonMapper.ToObject (doublestr);
            List<float> listdouble = new List<float> ();
            if (jsondouble.IsArray) {
                for (int j = 0; j < jsondouble.Count; j++) {
                    float fv = jsondouble [j].ChangeType<float> ();
                    listdouble.Add (fv);
                }
            }
            data.ParameterList_ = listdouble;
            data.SkillAttackPrefab_ = sVec [i++].StringIsNullOrEmpty ();
            data.SkillHitPrefab_ = sVec [i++].StringIsNullOrEmpty ();
            data.SkillContiPrefab_ = sVec [i++].StringIsNullOrEmpty ();
            data.Desc_ = sVec [i++].StringIsNullOrEmpty ();
            // Add throws ArgumentException on a repeated ID, so skill IDs must be unique within
            // the file.
            EnemySkillTable_.Add (data.ID_, data);
        }
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig (AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS) {
            return;
        }

        EnemySkillTable_.Clear ();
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

            CEnemySkillData data = new CEnemySkillData ();
            data.ID_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            data.Name_ = sVec [i++].StringIsNullOrEmpty ();
            data.TriggerNumber_ = int.Parse (sVec [i++].StringIsNullOrEmpty ());
            string doublestr = sVec [i++].StringIsNullOrEmpty ();
            JsonData jsondouble = JsonMapper.ToObject (doublestr);
            List<float> listdouble = new List<float> ();
            if (jsondouble.IsArray) {
                for (int j = 0; j < jsondouble.Count; j++) {
                    float fv = jsondouble [j].ChangeType<float> ();
                    listdouble.Add (fv);
                }
            }
            data.ParameterList_ = listdouble;
            data.SkillAttackPrefab_ = sVec [i++].StringIsNullOrEmpty ();
            data.SkillHitPrefab_ = sVec [i++].StringIsNullOrEmpty ();
            data.SkillContiPrefab_ = sVec [i++].StringIsNullOrEmpty ();
            data.Desc_ = sVec [i++].StringIsNullOrEmpty ();
            EnemySkillTable_.Add (data.ID_, data);
        }
        // Unloads the bundle and its loaded objects only after the text has been fully parsed.
        asset.Unload (true);
        Messenger.Broadcast<object> (ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the skill for the ID, or logs a warning and returns null.
    /// </summary>
    public CEnemySkillData GetEnemySkillByItemID (int itemId)
    {
        if (EnemySkillTable_ == null)
            return null;

        if (EnemySkillTable_.ContainsKey (itemId)) {
            return EnemySkillTable_ [itemId];
        }
        Logger.w ("the EnemySkill " + itemId + " is error!");
        return null;

    }
}
