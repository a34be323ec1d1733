/*
 * Loads the tab-separated table of per-level settings from a downloaded asset bundle and serves
 * lookups by level or by property value. LoadResource starts the download and passes the
 * AssetBundle overload of LoadConfig as the callback. That overload reads the bundle's text and
 * skips the header row. It parses each row into an STangSengStruct, wraps it in a
 * CTangSengTemplete keyed by level, unloads the bundle and broadcasts EN_CONFIG_COMPLETE with this
 * instance. The lookup methods only return data after that broadcast.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Calratec;

public class CTangSengTempleteConfig : ISingleton<CTangSengTempleteConfig>
{
	/// <summary>
	/// Level-keyed table that both LoadConfig overloads rebuild and both lookup methods read.
	/// </summary>
	private Dictionary<int, CTangSengTemplete> TangSengTable_;
	public string strAssetPath_ = "TangSeng_Config";
	public CTangSengTempleteConfig()
	{
		TangSengTable_ = new Dictionary<int, CTangSengTemplete>();
	}

	public void LoadResource()
	{
        // The delegate type Action<AssetBundle, EDownLoadResult> selects the AssetBundle overload
        // of LoadConfig, so that overload is the one handed to the downloader.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
	}

    /// <summary>
    /// Parses the same row layout from raw bytes; unlike the AssetBundle overload it has nothing to
    /// unload.
    /// </summary>
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null)
            return;
        if (reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

        // Cleared first so a second load replaces the table instead of adding to it; without this,
        // reloading would throw on the first repeated level.
        TangSengTable_.Clear();
        MemoryStream ms = new MemoryStream(asset);

        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        string line;
        // Discards the first line, the column header row.
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;
            
            int i = 0;
            string[] strs = line.Split('\t');
            STangSengStruct tangSengStruct = new STangSengStruct();
            // Columns are read by position through i++: level, Exp, MaxStrength, MaxProperty,
            // tower JSON, Skillid, then three recharge JSON cells, nine in all. A row with fewer
            // cells throws IndexOutOfRangeException, and a non-numeric cell makes int.Parse throw.
            tangSengStruct.level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            tangSengStruct.Exp = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            tangSengStruct.MaxStrength = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            tangSengStruct.MaxProperty = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));

            string str = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            JsonData data = JsonMapper.ToObject(str);
            List<int> listCls = new List<int>();
            // A JSON array such as [101,102] gives TowerList {101, 102}; any non-array value
            // leaves the list empty.
            if (data.IsArray)
            {
                for (int j = 0; j < data.Count; j++)
                {
                    int strVlaue = CGlobleConfig.ChangeType<int>(data[j]);
                    listCls.Add(strVlaue);
                }
            }
            tangSengStruct.TowerList = listCls;
            tangSengStruct.Skillid = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            Dictionary<int, int> dic = new Dictionary<int, int>();

            string str2 = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            JsonData data2 = JsonMapper.ToObject(str2);
            // Each recharge cell must be a two-element array such as [60,6], which adds key 60
            // with value 6. Cells of any other shape add nothing, and two cells with the same
            // first element make dic.Add throw.
            if (data2.IsArray && data2.Count == 2)
            {
                int diam = CGlobleConfig.ChangeType<int>(data2[0]);
                int money = CGlobleConfig.ChangeType<int>(data2[1]);
                dic.Add(diam, money);
            }
            string str3 = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            JsonData data3 = JsonMapper.ToObject(str3);
            if (data3.IsArray && data3.Count == 2)
            {
                int diam = CGlobleConfig.ChangeType<int>(data3[0]);
                int money = CGlobleConfig.ChangeType<int>(data3[1]);
                dic.Add(diam, money);
            }
            string str4 = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            JsonData data4 = JsonMapper.ToObject(str4);
            if (data4.IsArray && data4.Count == 2)
            {
                int diam = CGlobleConfig.ChangeType<int>(data4[0]);
                int money = CGlobleConfig.ChangeType<int>(data4[1]);
                dic.Add(diam, money);
            }
            tangSengStruct.Recharge = dic;
            // The three effect names are fixed strings, identical for every level rather than read
            // from the file.
            tangSengStruct.hurtEffect_ = "wounded";
            tangSengStruct.LightEffect_ = "tangseng_light";
            tangSengStruct.TalkEffect_ = "tangseng_talk";

            CTangSengTemplete templete = new CTangSengTemplete(tangSengStruct);

            // A repeated level makes Add throw ArgumentException, which ends the load before the
            // broadcast and leaves the table partly filled.
            TangSengTable_.Add(templete.level, templete);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
	{      
		if (asset == null)
			return;
		if (reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
			return;

		TangSengTable_.Clear();

        // Expects the bundle's main asset to be a TextAsset; any other type gives null and the
        // next line throws.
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
            STangSengStruct tangSengStruct = new STangSengStruct();
            tangSengStruct.level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            tangSengStruct.Exp = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
			tangSengStruct.MaxStrength = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            tangSengStruct.MaxProperty = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));

            string str = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            JsonData data = JsonMapper.ToObject(str);
            List<int> listCls = new List<int>();
            if (data.IsArray)
            {
                for (int j = 0; j < data.Count; j++)
                {
                    int strVlaue = CGlobleConfig.ChangeType<int>(data[j]);
                    listCls.Add(strVlaue);
                }
            }
            tangSengStruct.TowerList = listCls;
            tangSengStruct.Skillid = int.Parse(CUtilityFunction.StringIsNullOrEmpty(strs[i++]));
            Dictionary<int, int> dic = new Dictionary<int, int>();

            string str2 = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            JsonData data2 = JsonMapper.ToObject(str2);
            if (data2.IsArray && data2.Count == 2)
            {
                int diam = CGlobleConfig.ChangeType<int>(data2[0]);
                int money = CGlobleConfig.ChangeType<int>(data2[1]);
                dic.Add(diam, money);
            }
            string str3 = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            JsonData data3 = JsonMapper.ToObject(str3);
            if (data3.IsArray && data3.Count == 2)
            {
                int diam = CGlobleConfig.ChangeType<int>(data3[0]);
                int money = CGlobleConfig.ChangeType<int>(data3[1]);
                dic.Add(diam, money);
            }
            string str4 = CUtilityFunction.StringIsNullOrEmpty(strs[i++]);
            JsonData data4 = JsonMapper.ToObject(str4);
            if (data4.IsArray && data4.Count == 2)
            {
                int diam = CGlobleConfig.ChangeType<int>(data4[0]);
                int money = CGlobleConfig.ChangeType<int>(data4[1]);
                dic.Add(diam, money);
            }
            tangSengStruct.Recharge = dic;
            tangSengStruct.hurtEffect_ = "wounded";
            tangSengStruct.LightEffect_ = "tangseng_light";
            tangSengStruct.TalkEffect_ = "tangseng_talk";

            CTangSengTemplete templete = new CTangSengTemplete(tangSengStruct);

            TangSengTable_.Add(templete.level, templete);
        }
        // Unloads the bundle and its loaded objects only after every row has been parsed.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
	}

	/// <summary>
	/// Returns null for a level that is not in the table, including before loading finishes.
	/// </summary>
	public CTangSengTemplete GetTangSengByLevel(int level)
	{
		if (TangSengTable_.ContainsKey(level))
			return TangSengTable_[level];
		else
			return null;
	}

    /// <summary>
    /// Returns the level of the first entry, in dictionary enumeration order, whose MaxProperty is
    /// greater than prop. For example, with entries in the order level 1 (MaxProperty 100) then
    /// level 2 (MaxProperty 200), prop 99 gives 1, prop 100 gives 2, and prop 200 falls through to
    /// 0.
    /// </summary>
    public int GetTangSengLevelByProperty(int prop)
    {
        foreach (var pair in TangSengTable_)
        {
            if ((pair.Value.MaxProperty >= (prop + 1)))
            {
                return pair.Value.level;
            }

        }
        return 0;

    }
}
