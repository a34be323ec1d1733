/*
 * Loads per-level enemy spawn rows from a tab-separated text asset in a downloaded asset bundle
 * into a dictionary of CEnemyData keyed by ID. While parsing, each row is linked to its template
 * from CEnemyTempleteConfig, so that table must already be loaded for templete_ to be set. The
 * AssetBundle overload of LoadConfig is the callback LoadResource passes. It unloads the bundle
 * and broadcasts EN_CONFIG_COMPLETE with this instance. GetLevelEnemyBySceneID decodes scene and
 * wave from each row's ID to group rows into waves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

using Calratec;

public class CLevelEnemyConfig : ISingleton<CLevelEnemyConfig>
{
    Dictionary<int, CEnemyData> LevelEnemyTable_ = null;
    public string strAssetPath_ = "LevelEnemy_config";

    public CLevelEnemyConfig()
    {
        LevelEnemyTable_ = new Dictionary<int, CEnemyData>();
    }

    public void LoadResource()
    {
        // The delegate type chooses the AssetBundle overload of LoadConfig.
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
        LevelEnemyTable_.Clear();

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

            int i = 0;
            string[] splits = line.Split('\t');

            CEnemyData levelEnemyTable = new CEnemyData();
            levelEnemyTable.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            levelEnemyTable.enemyTempleteId_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            CEnemyTemplete castmp = CEnemyTempleteConfig.Instance().GetEnemyTempleteByItemID(levelEnemyTable.enemyTempleteId_);
            if (castmp != null)
            {
                levelEnemyTable.templete_ = castmp;
            }
            levelEnemyTable.EnemyRoadId_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            levelEnemyTable.AppearTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
            levelEnemyTable.Amount_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            levelEnemyTable.IntervalTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
            levelEnemyTable.SilverCoin_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            levelEnemyTable.Hp_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            levelEnemyTable.IsGetEnergy_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++])) == 1 ? true : false;

            LevelEnemyTable_.Add(levelEnemyTable.ID, levelEnemyTable);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        // 下载本地配置表
        if (null == asset ||
            EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            // A failed download returns before Clear, keeping the earlier table and sending no
            // broadcast.
            return;
        }
        //clear数据
        LevelEnemyTable_.Clear();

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

            int i = 0;
            string[] splits = line.Split('\t');

            CEnemyData levelEnemyTable = new CEnemyData();
            // There are nine fields in fixed order: ID, template id, road id, appear time, amount,
            // interval, silver coin, hp, energy flag. Missing fields throw
            // IndexOutOfRangeException and non-numeric values throw FormatException, which ends
            // the load before the broadcast.
            levelEnemyTable.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            levelEnemyTable.enemyTempleteId_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            // The link is made only here. When the lookup returns null, templete_ keeps its
            // default, the row is still added, and a template table loaded later does not fill it
            // in.
            CEnemyTemplete castmp = CEnemyTempleteConfig.Instance().GetEnemyTempleteByItemID(levelEnemyTable.enemyTempleteId_);
            if (castmp != null)
            {
                levelEnemyTable.templete_ = castmp;
            }
            levelEnemyTable.EnemyRoadId_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            // Times are parsed with InvariantCulture, so "1.5" reads as 1.5 on every device
            // whatever its locale; the table must use a dot as the decimal separator.
            levelEnemyTable.AppearTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
            levelEnemyTable.Amount_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            levelEnemyTable.IntervalTime_ = float.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]), CultureInfo.InvariantCulture);
            levelEnemyTable.SilverCoin_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            levelEnemyTable.Hp_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            // Only the value 1 sets IsGetEnergy_; 0, 2 or any other integer gives false.
            levelEnemyTable.IsGetEnergy_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++])) == 1 ? true : false;

            // A repeated ID makes Dictionary.Add throw ArgumentException.
            LevelEnemyTable_.Add(levelEnemyTable.ID, levelEnemyTable);
        }

        // Unload(true) destroys the TextAsset, so it must follow parsing.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    public CEnemyData GetEnemyByItemID(int itemId)
    {
        if (null == LevelEnemyTable_)
        {
            return null;
        }
        if (LevelEnemyTable_.ContainsKey(itemId))
        {
            return LevelEnemyTable_[itemId];
        }
        Logger.w("The Enemy " + itemId + " Is Error!");
        return null;
    }

    /// <summary>
    /// Returns exactly maxwave lists, one for each wave from 1 to maxwave, rescanning the whole
    /// table for each wave. A wave with no rows still gets an empty list, and maxwave of 0 or less
    /// returns an empty list.
    /// </summary>
    public List<ClevelEnemyData> GetLevelEnemyBySceneID(int sceneid, int maxwave)
    {
        List<ClevelEnemyData> clevels = new List<ClevelEnemyData>();
        int cursceneid = sceneid;
        for (int j = 0; j < maxwave; j++)
        {
            ClevelEnemyData cled = new ClevelEnemyData();
            cled.EnemyList = new List<CEnemyData>();
            foreach (var item in LevelEnemyTable_)
            {
                // IDs of 10 or less are left out of every wave.
                if (item.Key <= 10)
                {
                    continue;
                }
                // The scene is ID / 1000, and the wave is the hundreds and tens digits; the last
                // digit does not affect grouping. For example, ID 2013 gives scene 2 and wave 13 /
                // 10 = 1, so with sceneid 2 it joins the list at j = 0.
                int levelid = item.Key / 1000;
                int wave = (item.Key % 1000) / 10;
                if (levelid == cursceneid && wave == j + 1)
                {
                    // Enemies within a wave keep the dictionary's enumeration order.
                    cled.EnemyList.Add(item.Value);
                }
            }
            clevels.Add(cled);
        }
        return clevels;
    }
}
