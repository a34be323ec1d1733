/*
 * Reads a tab-separated skill table into a list in file order and serves it by position.
 * LoadResource hands the downloaded bundle to the AssetBundle overload of LoadConfig. That
 * overload skips the header row, builds one CTangSengSkill per non-blank line from twelve fixed
 * columns, unloads the bundle and broadcasts EN_CONFIG_COMPLETE. The byte-array overload parses
 * the same layout from raw bytes but has no bundle to unload.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Calratec;

public class CTangSengSkillConfig : ISingleton<CTangSengSkillConfig>
{
	/// <summary>
	/// A list rather than a dictionary, so duplicate IDs are kept. A skill's position is the order
	/// of its non-blank row after the header.
	/// </summary>
	private List<CTangSengSkill> TangsengSkillTable_ = null;
	public string strAssetPath_ = "TangSengSkill_Config";

	public CTangSengSkillConfig()
	{
		this.TangsengSkillTable_ = new List<CTangSengSkill>();
	}
    public void LoadResource()
    {
        // The delegate's type selects the AssetBundle overload of LoadConfig.
        CDownLoadResources.Instance().AssetBundleDownload(this.strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(this.LoadConfig), false);
    }

    /// <summary>
    /// 測試 Ios平台
    /// </summary>
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A failed download leaves the previous list in place and sends no event.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }
        // Clearing makes a second load replace the skills instead of appending a second copy.
        this.TangsengSkillTable_.Clear();

        MemoryStream ms = new MemoryStream(asset);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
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
            CTangSengSkill Pair = new CTangSengSkill();
            // Twelve columns are read in order: ID, name, two descriptions, NeedLevel, four floats
            // and three prefab strings. A shorter row throws IndexOutOfRangeException and aborts
            // the load.
            Pair.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.strName = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.strDesc1 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.strDesc2 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.NeedLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            // Writing slots 0 to 3 requires CTangSengSkill to already hold a ValueList with at
            // least four slots when it is constructed.
            Pair.ValueList[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            this.TangsengSkillTable_.Add(Pair);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }
        this.TangsengSkillTable_.Clear();

        // If the main asset is not a TextAsset, this is null and the next line throws.
        TextAsset textAsset = asset.mainAsset as TextAsset;

        MemoryStream ms = new MemoryStream(textAsset.bytes);
        StreamReader sr = new StreamReader(ms, Encoding.UTF8);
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
            CTangSengSkill Pair = new CTangSengSkill();
            Pair.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.strName = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.strDesc1 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.strDesc2 = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.NeedLevel = int.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]));
            Pair.ValueList[0] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[1] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[2] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.ValueList[3] = float.Parse(CUtilityFunction.StringIsNullOrEmpty(words[index++]), CultureInfo.InvariantCulture);
            Pair.SkillAttackPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SkillHitPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            Pair.SkillContiPrefab_ = CUtilityFunction.StringIsNullOrEmpty(words[index++]);
            this.TangsengSkillTable_.Add(Pair);
        }
        // The bundle is unloaded only after all rows are read from its main asset.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

	/// <summary>
	/// Returns the live list rather than a copy, so a caller that changes it changes the table.
	/// </summary>
	public List<CTangSengSkill> GetTangSengSkillList()
	{
		return this.TangsengSkillTable_;
	}

	/// <summary>
	/// The index is a list position, not a skill ID: the third data row is index 2. An out-of-range
	/// index throws ArgumentOutOfRangeException.
	/// </summary>
	public CTangSengSkill GetTangSengSkillByIndex(int index)
	{
		return this.TangsengSkillTable_[index];
	}
}
