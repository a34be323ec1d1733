/*
 * Loads the goods table from a tab-separated text asset inside a downloaded asset bundle into a
 * dictionary keyed by id. It then answers lookups by id or by an entry's Data_ value. LoadResource
 * starts the download, and the AssetBundle overload of LoadConfig parses every non-blank row after
 * the header, unloads the bundle and broadcasts EN_CONFIG_COMPLETE with this instance. Lookups
 * return null until a successful load has filled the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

using Calratec;

public class CGoodsTempleteConfig : ISingleton<CGoodsTempleteConfig>
{
    /// <summary>
    /// Keyed by the first column of each row; cleared and refilled on every successful load.
    /// </summary>
    Dictionary<int, CGoodsTemplete> GoodsTempleteTable_ = null;
    public String strAssetPath_ = "Goods_Config";

    public CGoodsTempleteConfig()
    {
        GoodsTempleteTable_ = new Dictionary<int, CGoodsTemplete>();
    }

    public void LoadResource()
    {
        // The explicit Action<AssetBundle, EDownLoadResult> type is what selects the AssetBundle
        // overload of LoadConfig rather than the byte[] one.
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
        GoodsTempleteTable_.Clear();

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

            // 游戏物品表
            SGoodsTemplete templete = new SGoodsTemplete();
            templete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            templete.strName = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            templete.strDesc = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            templete.data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            CGoodsTemplete goodsTemplete = new CGoodsTemplete(templete);

            // 保存物品
            GoodsTempleteTable_.Add(templete.id, goodsTemplete);
        }

        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }
    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        // 下载本地配置表
        if (null == asset ||
            EDownLoadResult.EN_DOWNLOAD_SUCESS != reuslt)
        {
            // A failed download returns before Clear, so the previous table stays as it was and no
            // completion broadcast is sent.
            return;
        }
        //clear数据
        GoodsTempleteTable_.Clear();

        // The bundle's main asset must be a TextAsset, or this cast throws InvalidCastException.
        TextAsset pObject = (TextAsset)asset.mainAsset;
        var stream = new MemoryStream(pObject.bytes);
        StreamReader reader = new StreamReader(stream, Encoding.UTF8);

        // 解析表头
        reader.ReadLine();

        // 解析数据
        while (!reader.EndOfStream)
        {
            // Only truly empty lines are skipped; a line holding only spaces or tabs still reaches
            // the parser.
            string line = reader.ReadLine();
            if (null == line ||
                line == String.Empty ||
                line.Length == 0)
            {
                continue;
            }

            int i = 0;
            string[] splits = line.Split('\t');

            // 游戏物品表
            SGoodsTemplete templete = new SGoodsTemplete();
            // Columns are read in fixed order: id, name, description, data. A row with fewer than
            // four fields throws IndexOutOfRangeException, and a non-numeric id or data field
            // makes int.Parse throw FormatException, so the load stops before the broadcast.
            templete.id = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            templete.strName = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            templete.strDesc = CUtilityFunction.StringIsNullOrEmpty(splits[i++]);
            templete.data = int.Parse(CUtilityFunction.StringIsNullOrEmpty(splits[i++]));
            CGoodsTemplete goodsTemplete = new CGoodsTemplete(templete);

            // 保存物品
            GoodsTempleteTable_.Add(templete.id, goodsTemplete);
        }
        // Unload(true) also destroys the TextAsset, which is why it runs only after every row has
        // been copied into the table.
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    /// <summary>
    /// Returns the entry for itemId; when the id is absent it logs a warning naming the id and
    /// returns null.
    /// </summary>
    public CGoodsTemplete GetGoodsTempleteByItemID(int itemId)
    {
        if (null == GoodsTempleteTable_)
        {
            return null;
        }
        if (GoodsTempleteTable_.ContainsKey(itemId))
        {
            return GoodsTempleteTable_[itemId];
        }
        Logger.w("The Goods " + itemId + " Is Error!");
        return null;
    }
    public CGoodsTemplete GetGoodsTempleteByTowerid(int towerid)
    {
        if (null == GoodsTempleteTable_)
        {
            return null;
        }
        // This is a linear scan that returns the first entry whose Data_ equals towerid, in the
        // dictionary's enumeration order, or null if none matches.
        foreach (var item in GoodsTempleteTable_)
        {
            if(item.Value.Data_==towerid){
                return item.Value;
            }
        }
        return null;
    }
}
