/*
 * Loads the tab-separated tower attack table from a downloaded asset bundle into CTowerAttackData
 * objects keyed by Id_ and answers lookups by ID. LoadResource requests the bundle and passes the
 * AssetBundle overload of LoadConfig as the callback. That overload skips the header row and
 * parses each non-empty row: an ID, a description, nine float values and three effect names. It
 * then unloads the bundle and broadcasts EN_CONFIG_COMPLETE with this instance, so lookups only
 * return data after that broadcast.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Calratec;

public class CTowerAttackConfig : ISingleton<CTowerAttackConfig>
{
    /// <summary>
    /// ID-keyed table that both LoadConfig overloads rebuild and GetTowerAttackByItemID reads.
    /// </summary>
    private Dictionary<int, CTowerAttackData> TowerAttackTable_;
	public string strAssetPath_ = "TowerAttack_config";
    public CTowerAttackConfig()
	{
        TowerAttackTable_ = new Dictionary<int, CTowerAttackData>();
	}
	
	public void LoadResource()
	{
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
	}
	
    /// <summary>
    /// Parses the same fourteen-column layout from raw bytes; there is no bundle here to unload.
    /// </summary>
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null)
            return;
        if (reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        
        // Cleared first, so a reload replaces entries instead of throwing on IDs that are already
        // present.
        TowerAttackTable_.Clear();
        MemoryStream ms = new MemoryStream(asset);
        
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;
        // Discards the header row before any data is parsed.
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
			if(line == null || line == string.Empty || line.Length ==0)
				continue;
        
			int i = 0;
			string[] strs = line.Split('\t');
            CTowerAttackData towerAttackData = new CTowerAttackData();
            
            towerAttackData.Id_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            towerAttackData.DetailDesc_ = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            // ValueList_ is always allocated with nine slots and filled from columns 3 to 11 in
            // order, so ValueList_[k] comes from the (k+3)th cell of the row.
            towerAttackData.ValueList_ = new float[9];
            // The invariant culture keeps decimal points such as 0.75 parsing the same whatever
            // the device locale; an empty or non-numeric cell makes float.Parse throw and stops
            // the load.
            towerAttackData.ValueList_[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
			towerAttackData.ValueList_[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[4] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
			towerAttackData.ValueList_[5] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[6] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[7] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
			towerAttackData.ValueList_[8] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);

			// The three effect names fill columns 12 to 14, so a row needs all fourteen cells or
			// the index runs past the array and throws.
			towerAttackData.AttackEffect_ = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
			towerAttackData.HurtEffect_ = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
			towerAttackData.ContiEffect_ = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
			
            // A repeated Id_ throws ArgumentException, which stops the load before the broadcast
            // and leaves the table partly filled.
            TowerAttackTable_.Add(towerAttackData.Id_, towerAttackData);
        }        
		Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {      
		if (asset == null)
			return;
		if (reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
			return;

		TowerAttackTable_.Clear();

        // Expects the bundle's main asset to be a TextAsset; any other type gives null and reading
        // its bytes throws.
        TextAsset textue = asset.mainAsset as TextAsset;
        MemoryStream ms = new MemoryStream(textue.bytes);

        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int i = 0;
            string[] strs = line.Split('\t');
            CTowerAttackData towerAttackData = new CTowerAttackData();

            towerAttackData.Id_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            towerAttackData.DetailDesc_ = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            towerAttackData.ValueList_ = new float[9];
            towerAttackData.ValueList_[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[4] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[5] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[6] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[7] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);
            towerAttackData.ValueList_[8] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]), CultureInfo.InvariantCulture);

            towerAttackData.AttackEffect_ = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            towerAttackData.HurtEffect_ = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            towerAttackData.ContiEffect_ = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);

            TowerAttackTable_.Add(towerAttackData.Id_, towerAttackData);
        }    
        // Unloads the bundle and the objects loaded from it only after all rows are parsed.
        asset.Unload(true);      
		Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
	}
	
	/// <summary>
	/// Returns null and logs a warning for an unknown ID, and also returns null before the table
	/// has been loaded.
	/// </summary>
	public CTowerAttackData GetTowerAttackByItemID(int itemId)
	{
        if (TowerAttackTable_ == null)
			return null;
        if (TowerAttackTable_.ContainsKey(itemId))
			return TowerAttackTable_[itemId];
        Logger.w("The Tower Attack" + itemId + " Is Error!"); 
		return null;
	}
}
