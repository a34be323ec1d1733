/*
 * Loads achievement definitions from a tab-separated text asset that arrives in an asset bundle,
 * and serves lookups over them. LoadResource asks the downloader for the bundle and hands it to
 * the AssetBundle overload of LoadConfig. That overload clears all state and skips the header
 * line. It then files each data row both in the ID dictionary and in one of five per-type lists,
 * unloads the bundle and broadcasts EN_CONFIG_COMPLETE with this instance. The byte[] overload
 * parses the same layout from raw bytes without the unload step. A failed download returns before
 * anything is cleared, so earlier data stays loaded and no event is sent.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using LitJson;
using Calratec;

public class CAchievementConfig : ISingleton<CAchievementConfig>
{
    /// <summary>
    /// Every parsed record keyed by its ID column. The same objects also sit in the type lists
    /// below, so a change made through one is seen through the other.
    /// </summary>
    private Dictionary<int, CAchievementModelData> AchievementTable_;

    /// <summary>
    /// Per-type views filled from the Type column during load. A record whose Type matches none of
    /// the five EAchievementType cases lands in none of these lists and is reachable only through
    /// AchievementTable_.
    /// </summary>
    public List<CAchievementModelData> SummonerList_;
    public List<CAchievementModelData> GameList_;
    public List<CAchievementModelData> LevelList_;
    public List<CAchievementModelData> TreasureList_;
    public List<CAchievementModelData> SpecialList_;
    public string strAssetPath_ = @"Achievement_Config";
    public CAchievementConfig()
    {
        AchievementTable_ = new Dictionary<int, CAchievementModelData>();

        SummonerList_ = new List<CAchievementModelData>();
        GameList_ = new List<CAchievementModelData>();
        LevelList_ = new List<CAchievementModelData>();
        TreasureList_ = new List<CAchievementModelData>();
        SpecialList_ = new List<CAchievementModelData>();
    }

    public void LoadResource()
    {
        // The delegate binds to the AssetBundle overload of LoadConfig, not the byte[] one.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        AchievementTable_.Clear();


        SummonerList_.Clear();
        GameList_.Clear();
        LevelList_.Clear();
        TreasureList_.Clear();
        SpecialList_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // The first line is read and discarded as the column header. The loop then reads every
        // remaining line until the end of the stream.
        string line = reader.ReadLine();
        while (!reader.EndOfStream)
        {
            line = reader.ReadLine();

            // Blank lines are skipped. Every other line needs at least nine tab-separated columns,
            // or indexing data throws.
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            CAchievementModelData info = new CAchievementModelData();

            // Columns in order: ID, Name, Desc, Type, Kind, Level, Argument (JSON), RewardKind,
            // Jewel. index advances by one per read.
            string[] data = line.Split(new char[] { '\t' });
            info.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Name = CUtilityFunction.StringIsNullOrEmpty(data[index++]);
            info.Desc = CUtilityFunction.StringIsNullOrEmpty(data[index++]);
            info.Type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            // Argument is JSON. Only an array contributes values, so any other JSON value leaves
            // an empty list rather than null.
            JsonData Argument_obj = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Argument = new List<int>();
            if (Argument_obj.IsArray)
            {
                for (int i = 0; i < Argument_obj.Count; i++)
                {
                    int token = CGlobleConfig.ChangeType<int>(Argument_obj[i]);
                    info.Argument.Add(token);
                }
            }

            // A lone zero means "no argument". "[0]" becomes null, while "[0,5]" keeps both values
            // and "[]" stays an empty list.
            if (info.Argument.Count == 1 && info.Argument[0] == 0)
            {
                info.Argument = null;
            }
            info.RewardKind = CGlobleConfig.ChangeType<int>(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Jewel = CGlobleConfig.ChangeType<int>(CUtilityFunction.StringIsNullOrEmpty(data[index++]));

            switch (info.Type)
            {
                case (int)EAchievementType.EA_SUMMONER:
                    SummonerList_.Add(info);
                    break;
                case (int)EAchievementType.EA_GAME:
                    GameList_.Add(info);
                    break;
                case (int)EAchievementType.EA_LEVEL:
                    LevelList_.Add(info);
                    break;
                case (int)EAchievementType.EA_TREASURE:
                    TreasureList_.Add(info);
                    break;
                case (int)EAchievementType.EA_SPECIAL:
                    SpecialList_.Add(info);
                    break;
            }

            // Dictionary.Add throws on a repeated ID, which stops the rest of the load before the
            // completion broadcast.
            AchievementTable_.Add(info.ID, info);
        }

        // Listeners of EN_CONFIG_COMPLETE receive this instance as the payload.
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    /// <summary>
    /// Same row layout and filing as the byte[] overload. The text comes from the bundle's main
    /// asset, which is cast to TextAsset and must be one.
    /// </summary>
    void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (null == asset || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
        AchievementTable_.Clear();

        SummonerList_.Clear();
        GameList_.Clear();
        LevelList_.Clear();
        TreasureList_.Clear();
        SpecialList_.Clear();

        TextAsset textAsset = (TextAsset)asset.mainAsset;

        MemoryStream stream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);


        string line = reader.ReadLine();
        while (!reader.EndOfStream)
        {
            line = reader.ReadLine();

            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            CAchievementModelData info = new CAchievementModelData();

            string[] data = line.Split(new char[] { '\t' });
            info.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Name = CUtilityFunction.StringIsNullOrEmpty(data[index++]);
            info.Desc = CUtilityFunction.StringIsNullOrEmpty(data[index++]);
            info.Type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Kind = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Level = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            JsonData Argument_obj = JsonMapper.ToObject(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Argument = new List<int>();
            if (Argument_obj.IsArray)
            {
                for (int i = 0; i < Argument_obj.Count; i++)
                {
                    int token = CGlobleConfig.ChangeType<int>(Argument_obj[i]);
                    info.Argument.Add(token);
                }
            }

            if (info.Argument.Count == 1 && info.Argument[0] == 0)
            {
                info.Argument = null;
            }
            info.RewardKind = CGlobleConfig.ChangeType<int>(CUtilityFunction.StringIsNullOrEmpty(data[index++]));
            info.Jewel = CGlobleConfig.ChangeType<int>(CUtilityFunction.StringIsNullOrEmpty(data[index++]));

            switch (info.Type)
            {
                case (int)EAchievementType.EA_SUMMONER:
                    SummonerList_.Add(info);
                    break;
                case (int)EAchievementType.EA_GAME:
                    GameList_.Add(info);
                    break;
                case (int)EAchievementType.EA_LEVEL:
                    LevelList_.Add(info);
                    break;
                case (int)EAchievementType.EA_TREASURE:
                    TreasureList_.Add(info);
                    break;
                case (int)EAchievementType.EA_SPECIAL:
                    SpecialList_.Add(info);
                    break;
            }
            AchievementTable_.Add(info.ID, info);
        }

        // Unloading with true also destroys the loaded TextAsset, so it has to come after parsing.
        // The records built above hold their own parsed strings and numbers and stay in the table.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);

    }

    /// <summary>
    /// Looks up by the ID column. A missing ID logs a warning and returns null, so callers must
    /// check for null.
    /// </summary>
    public CAchievementModelData GetAchievementByItemID(int itemId)
    {
        if (null == AchievementTable_)
            return null;
        if (AchievementTable_.ContainsKey(itemId))
        {
            return AchievementTable_[itemId];
        }
        else
        {
            Logger.w("the Achievement" + itemId + " is error!");
            return null;
        }
    }

    /// <summary>
    /// Number of distinct IDs loaded, or 0 before any load has succeeded.
    /// </summary>
    public int GetAchievementCount()
    {
        if (null != AchievementTable_)
        {
            return AchievementTable_.Count;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Applies no type filter despite the name. It copies every record from the ID table into a new
    /// list in dictionary enumeration order, skipping any value already present by Equals. The
    /// records themselves are shared with the table.
    /// </summary>
    public List<CAchievementModelData> GetAchievementByType()
    {
        List<CAchievementModelData> List = new List<CAchievementModelData>();
        foreach (var data in AchievementTable_)
        {
            if (List.Contains(data.Value))
            {
                continue;
            }
            else
            {
                List.Add(data.Value);
            }
        }

        return List;
    }
}
