/*
 * Builds PremiumGiftTable_ from a tab-separated gift table, one CPremiumGiftData per row keyed by
 * ID, each with two prices and a fixed list of four goods. LoadResource requests the bundle named
 * by strAssetPath_, and the AssetBundle overload of LoadConfig parses it, unloads it and
 * broadcasts EN_CONFIG_COMPLETE. The byte-array overload parses the same layout from a raw buffer.
 * GetPremiumGiftByItemID fetches one gift, and GetPremiumGiftModelList returns the ids present
 * after the last successful load.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson;
using Calratec;

public class CPremiumGiftConfig : ISingleton<CPremiumGiftConfig>
{
    /// <summary>
    /// Only LoadConfig writes this table; since Clear runs after the download check, a failed
    /// download leaves the earlier gifts in place.
    /// </summary>
    Dictionary<int, CPremiumGiftData> PremiumGiftTable_;     //礼包数据<id,data>
    public string strAssetPath_ = "PremiumGift_Config";


    public CPremiumGiftConfig()
    {
        PremiumGiftTable_ = new Dictionary<int, CPremiumGiftData>();
    }
    // Resource加载前端显示表格
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A null buffer or a failed result returns at once, with no clear and no completion
        // broadcast.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        PremiumGiftTable_.Clear();
        // 获取读取内存数据  
        MemoryStream stream = new MemoryStream(asset);
        // 以utf-8的编码读取内存  
        StreamReader stramreader = new StreamReader(stream, Encoding.UTF8);

        // 第一行为文件路径则跳过
        stramreader.ReadLine();
        // 从第二行开始读取为有效数据
        while (!stramreader.EndOfStream)
        {
            // 读取一行数据，空行跳过
            string strLine = stramreader.ReadLine();
            if (string.IsNullOrEmpty(strLine))
                continue;

            // 将每一行数据存入String数组  
            string[] data = strLine.Split('\t');

            int nTempIndex = 0; // 临时保存索引值
            CPremiumGiftData PremiumGiftData = new CPremiumGiftData();
            // Each row needs eleven fields: ID, Price1, Price2, then four ID/Number pairs. For
            // example, "3\t100\t80\t11\t2\t12\t1\t13\t5\t14\t1" gives gift 3 with prices 100 and
            // 80 and goods (11,2), (12,1), (13,5), (14,1). Fewer fields throw
            // IndexOutOfRangeException.
            PremiumGiftData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            PremiumGiftData.Price1 = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            PremiumGiftData.Price2 = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            List<GiftGoodsData> goodList = new List<GiftGoodsData>();
            // The loop always runs four times, so every gift gets exactly four goods entries, even
            // when a pair holds values the game treats as empty.
            for (int i = 0; i < 4; i++)
            {
                GiftGoodsData goods = new GiftGoodsData();

                goods.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
                goods.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
              
                goodList.Add(goods);
            }

            PremiumGiftData.GoodList = goodList;

            // A repeated gift ID makes Add throw ArgumentException, leaving the table partly
            // filled and skipping the broadcast.
            PremiumGiftTable_.Add(PremiumGiftData.ID, PremiumGiftData);
        }

        {
            Messenger.Broadcast<System.Object>((System.Enum)ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
    }

    private void LoadConfig(AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        PremiumGiftTable_.Clear();
        // 获取读取内存数据  
        TextAsset textAsset = (TextAsset)asset.mainAsset;
        // The main asset must be a TextAsset; its bytes are read here, before Unload(true) below
        // destroys it.
        MemoryStream stream = new MemoryStream(textAsset.bytes);
        // 以utf-8的编码读取内存  
        StreamReader stramreader = new StreamReader(stream, Encoding.UTF8);

        // 第一行为文件路径则跳过
        stramreader.ReadLine();
        // 从第二行开始读取为有效数据
        while (!stramreader.EndOfStream)
        {
            // 读取一行数据，空行跳过
            string strLine = stramreader.ReadLine();
            if (string.IsNullOrEmpty(strLine))
                continue;

            // 将每一行数据存入String数组  
            string[] data = strLine.Split('\t');

            int nTempIndex = 0; // 临时保存索引值
            CPremiumGiftData PremiumGiftData = new CPremiumGiftData();
            PremiumGiftData.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            PremiumGiftData.Price1 = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            PremiumGiftData.Price2 = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            List<GiftGoodsData> goodList = new List<GiftGoodsData>();
            for (int i = 0; i < 4; i++)
            {
                GiftGoodsData goods = new GiftGoodsData();

                goods.ID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
                goods.Number = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));

                goodList.Add(goods);
            }

            PremiumGiftData.GoodList = goodList;

            PremiumGiftTable_.Add(PremiumGiftData.ID, PremiumGiftData);
        }

        // 卸载ab文件
        asset.Unload(true);

        {
            // The payload is this instance, so a handler shared by several configs can tell which
            // one completed.
            Messenger.Broadcast<System.Object>((System.Enum)ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
    }

    // 获取礼包
    public CPremiumGiftData GetPremiumGiftByItemID(int itemId)
    {
        // 判断字典中的List中的数据是否为空
        if (PremiumGiftTable_ == null)
            return null;

        // 通过关键字获取数据
        if (PremiumGiftTable_.ContainsKey(itemId))
        {
            return PremiumGiftTable_[itemId];
        }

        // Unknown ids log a warning and return null, so callers must check the result.
        Logger.w("the PremiumGift " + itemId + " is error!");
        return null;
    }

    // 获取礼包ID列表
    public List<int> GetPremiumGiftModelList()
    {
        // Dictionary keys are already distinct, so the result holds one id per gift, in dictionary
        // enumeration order. The list is new on each call, and changing it does not affect the
        // table.
        List<int> ModeList = new List<int>();
        foreach (var key in PremiumGiftTable_)
        {
            if (!ModeList.Contains(key.Key))
            {
                ModeList.Add(key.Key);
            }
        }
        return ModeList;
    }
}
