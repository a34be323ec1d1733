using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

using Calratec;

/// <summary>
/// 抽奖配置
/// </summary>
public class CLotteryConfig : ISingleton<CLotteryConfig>
{
    /// <summary>
    /// Lottery rows keyed by ID. Row 1 also carries the audio volumes and hero prices read by the
    /// accessors below.
    /// </summary>
    Dictionary<int, CLotteryData> LotteryTable_ = null;
    public string strAssetPath_ = "Lottery_config";

    public CLotteryConfig()
    {
        LotteryTable_ = new Dictionary<int, CLotteryData>();
    }

    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // 下载本地配置表
        if (null == asset ||
            EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            return;
        }
        //clear数据
        LotteryTable_.Clear();

        var stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // 解析表头
        reader.ReadLine();

        // 解析数据
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line ||
                line == String.Empty ||
                line.Length == 0)
            {
                continue;
            }
            CLotteryData lc = new CLotteryData();
            int i = 0;
            // Fifteen fields in order: ID, special pieces as JSON, probability, single-draw
            // diamonds, ten-draw diamonds, six audio values, then three hero prices. Fewer fields
            // throw IndexOutOfRangeException.
            string[] splits = line.Split('\t');
            {
                // Dictionary.Add throws if two rows share an ID, which aborts the load after the
                // table was cleared.
                lc.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                string obj0 = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
                {
                    #region 物品表
                    // The special pieces column must be a JSON array such as "[3,7]". Any other
                    // JSON value gives an empty list, and malformed text throws.
                    LitJson.JsonData jsondata = LitJson.JsonMapper.ToObject(obj0);
                    List<int> items = new List<int>();
                    if (jsondata.IsArray)
                    {
                        for (int n = 0; n < jsondata.Count; n++)
                        {
                            int obj1 = CGlobleConfig.ChangeType<int>(jsondata[n]);
                            items.Add(obj1);
                        }
                    }
                    #endregion
                    lc.SpecialPieces_ = items;
                }
                // InvariantCulture keeps "0.5" readable on devices whose locale uses a comma as
                // the decimal separator.
                lc.Probability_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.OnceDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                lc.TenDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                lc.BackgroundMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.VoiceMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.EffectMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.DeadMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.SkillMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.AttackMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                // Exactly three prices are stored, one for each star level from 1 to 3.
                lc.HeroPrice = new int[3];

                lc.HeroPrice[0] = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                lc.HeroPrice[1] = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                lc.HeroPrice[2] = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));

                LotteryTable_.Add(lc.ID_, lc);
            }
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        // 下载本地配置表
        if (null == asset ||
            EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            // A failed download keeps the previous rows and sends no completion event.
            return;
        }
        //clear数据
        LotteryTable_.Clear();

        TextAsset pObject = (TextAsset)asset.mainAsset;
        var stream = new MemoryStream(pObject.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // 解析表头
        reader.ReadLine();

        // 解析数据
        while (!reader.EndOfStream)
        {
            string line = reader.ReadLine();
            if (null == line ||
                line == String.Empty ||
                line.Length == 0)
            {
                continue;
            }
            CLotteryData lc = new CLotteryData();
            int i = 0;
            string[] splits = line.Split('\t');
            {
                lc.ID_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                string obj0 = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
                {
                    #region 物品表
                    LitJson.JsonData jsondata = LitJson.JsonMapper.ToObject(obj0);
                    List<int> items = new List<int>();
                    if (jsondata.IsArray)
                    {
                        for (int n = 0; n < jsondata.Count; n++)
                        {
                            int obj1 = CGlobleConfig.ChangeType<int>(jsondata[n]);
                            items.Add(obj1);
                        }
                    }
                    #endregion
                    lc.SpecialPieces_ = items;
                }
                lc.Probability_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.OnceDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                lc.TenDiamond_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                lc.BackgroundMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.VoiceMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.EffectMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.DeadMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.SkillMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.AttackMusic = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
                lc.HeroPrice = new int[3];

                lc.HeroPrice[0] = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                lc.HeroPrice[1] = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                lc.HeroPrice[2] = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
                
                LotteryTable_.Add(lc.ID_, lc);
            }
        }
        // Unload(true) destroys the TextAsset, so it runs only after every row has been parsed.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns null and logs a warning for an id that is not loaded.
    /// </summary>
    public CLotteryData GetLotteryByItemID(int itemId)
    {
        if (null == LotteryTable_)
        {
            return null;
        }
        if (LotteryTable_.ContainsKey(itemId))
        {
            return LotteryTable_[itemId];
        }
        Logger.w("the Lottery " + itemId + " is error!");
        return null;
    }

    /// <summary>
    /// 背景音乐
    /// </summary>
    public float BackgrondMusic()
    {
        // All the audio accessors read row ID 1 directly. If the table is not loaded, or has no
        // row 1, they throw KeyNotFoundException instead of returning a default value.
        return LotteryTable_[1].BackgroundMusic;
    }
    /// <summary>
    /// 语音音乐
    /// </summary>
    public float VoiceMusic()
    {
        return LotteryTable_[1].VoiceMusic;
    }
    /// <summary>
    /// 技能音乐
    /// </summary>
    public float SkillMusic()
    {
        return LotteryTable_[1].SkillMusic;
    }
    /// <summary>
    /// 攻击音乐
    /// </summary>
    public float AttackMusic()
    {
        return LotteryTable_[1].AttackMusic;
    }
    /// <summary>
    /// 死亡音乐
    /// </summary>
    public float DeadMusic()
    {
        return LotteryTable_[1].DeadMusic;
    }
    /// <summary>
    /// 特效音乐
    /// </summary>
    public float EffectMusic()
    {
        return LotteryTable_[1].EffectMusic;
    }

    /// <summary>
    /// 获取英雄价格
    /// </summary>
    public int GetHeroPrice(int star)
    {
        // star must be 1 to 3. For example, star 2 reads HeroPrice[1], the second of the three
        // trailing price columns. A star of 0 or 4 throws IndexOutOfRangeException.
        return LotteryTable_[1].HeroPrice[star - 1];
    }
}
