using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Calratec;

/// <summary>
/// Singleton table of tower skill templates keyed by TowerID_, filled from a tab-separated text
/// asset.
/// </summary>
public class CSkillTempleteConfig : ISingleton<CSkillTempleteConfig> {
	private Dictionary<int, CSkillDataTemplete> SkillTempleteTable_ = null;
	public string strAssetPath_ = "TowerSkill_config";

	public CSkillTempleteConfig()
	{
		this.SkillTempleteTable_ = new Dictionary<int, CSkillDataTemplete>();
	}

    public void LoadResource()
    {
        // The explicit delegate type selects the AssetBundle overload of LoadConfig.
        CDownLoadResources.Instance().AssetBundleDownload(this.strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(this.LoadConfig), false);
    }
    /// <summary>
    /// 测试 字节流加载本地 ios
    /// </summary>
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // On a failed download the existing table is kept and no completion event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }
        // Cleared first so a reload does not hit duplicate keys in Add.
        this.SkillTempleteTable_.Clear();

        MemoryStream ms = new MemoryStream(asset);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        // The first line is a header row and is discarded.
        sr.ReadLine();
        while (!sr.EndOfStream)
        {
            var line = sr.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int index = 0;
            var words = line.Split('\t');
            // Columns are read in fixed order, 17 per row: 0 TowerID, 1 name, 2 desc, 3
            // NatrueRate, 4-13 ValueList[0..9], 14 attack prefab, 15 hit prefab, 16 conti prefab.
            // A shorter row throws IndexOutOfRangeException, and any parse exception ends the load
            // without a completion event.
            CSkillDataTemplete Pair = new CSkillDataTemplete();

            Pair.TowerID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.strName_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.strDesc_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.NatrueRate_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            // Always exactly 10 slots, every one filled from columns 4 to 13. There is no
            // variable-length form.
            Pair.ValueList = new float[10];
            Pair.ValueList[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[4] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[5] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[6] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[7] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[8] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[9] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            // The key is TowerID_, so a second row for the same tower throws ArgumentException.
            this.SkillTempleteTable_.Add(Pair.TowerID_, Pair);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if(asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }
        this.SkillTempleteTable_.Clear();

        // The main asset holds the same tab-separated text and column layout as the byte[]
        // overload reads.
        TextAsset textAsset = asset.mainAsset as TextAsset;

        MemoryStream ms = new MemoryStream(textAsset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
        sr.ReadLine();
        while(!sr.EndOfStream)
        {
            var line = sr.ReadLine();
            if(line == null || line == string.Empty || line.Length == 0)
            {
                continue;
            }
            int index = 0;
            var words = line.Split('\t');
            CSkillDataTemplete Pair = new CSkillDataTemplete();

            Pair.TowerID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.strName_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.strDesc_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.NatrueRate_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList = new float[10];
            Pair.ValueList[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[4] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[5] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[6] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[7] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[8] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[9] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            this.SkillTempleteTable_.Add(Pair.TowerID_, Pair);
        }
        // Unload(true) also destroys the loaded TextAsset, so it follows the parse loop.
        asset.Unload(true); 
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

	/// <summary>
	/// itemId is matched against the TowerID_ key. A missing entry logs a warning and returns null.
	/// </summary>
	public CSkillDataTemplete GetSkillTempleteByItemID(int itemId)
	{
		if(this.SkillTempleteTable_ == null)
		{
			return null;
		}

		if(this.SkillTempleteTable_.ContainsKey(itemId))
		{
			return this.SkillTempleteTable_[itemId];
		}

        Logger.w("The Skill " + itemId + " Is Error!");
		return null;
	}

    /// <summary>
    /// Because the table key is TowerID_, this returns at most one template, or an empty list,
    /// unless an entry's TowerID_ is changed after loading.
    /// </summary>
    public List<CSkillDataTemplete> GetSkillTempleteByTowerId(int towerid)
    {
        List<CSkillDataTemplete> tempSkillList = new List<CSkillDataTemplete>();
        foreach(var item in SkillTempleteTable_)
        {
            if(item.Value.TowerID_ == towerid)
            {
                tempSkillList.Add(item.Value);
            }
        }
        return tempSkillList;
    }
}
