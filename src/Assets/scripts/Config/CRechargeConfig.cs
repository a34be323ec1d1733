/*
 * Turns a tab-separated recharge table into CRechargeData entries held in RechargeTable_, keyed by
 * the Index_ column. LoadResource downloads the bundle named by strAssetPath_ into the AssetBundle
 * overload of LoadConfig. That overload clears the table, parses each data row, including a JSON
 * array of buy types, then unloads the bundle and broadcasts EN_CONFIG_COMPLETE. The byte-array
 * overload parses the same layout from a raw buffer. GetRechargeByItemID looks up one entry, and
 * GetCRechargeList copies all entries into a new list.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson;
using Calratec;

public class CRechargeConfig : ISingleton<CRechargeConfig>
{
    /// <summary>
    /// The key is Index_, the fourth column of each row, not the first column, which holds the
    /// name.
    /// </summary>
    Dictionary<int, CRechargeData> RechargeTable_;     //充值数据<index,data>
    public string strAssetPath_ = "Recharge_config";


    public CRechargeConfig()
    {
        RechargeTable_ = new Dictionary<int, CRechargeData>();
    }
    // Resource加载前端显示表格
    public void LoadResource()
    {
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // A failed download returns before Clear, so earlier recharge entries survive and no
        // completion event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        RechargeTable_.Clear();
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
            CRechargeData RechargeData = new CRechargeData();

            // Each row needs nine fields: Name, Desc1, Desc2, Index, Price, IngotNum, buy-type
            // JSON, Rebate1, Rebate2. Fewer fields throw IndexOutOfRangeException.
            RechargeData.Name_ = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            RechargeData.Desc_1_ = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            RechargeData.Desc_2_ = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            RechargeData.Index_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            RechargeData.Price_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            RechargeData.IngotNum_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));

            //解析购买类型参数
            string BuyTypestr = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            // For example, "[1,3]" yields BuyTypeList_ [1,3]. A valid JSON value that is not an
            // array, such as "5", yields an empty list. Text that is not valid JSON makes
            // JsonMapper.ToObject throw, which ends the load.
            JsonData questparamjson = JsonMapper.ToObject(BuyTypestr);
            List<int> bagitem = new List<int>();
            if (questparamjson.IsArray)
            {
                for (int j = 0; j < questparamjson.Count; j++)
                {
                    // Each array element is passed through CGlobleConfig.ChangeType<int> before
                    // being added, so element order in the JSON is kept.
                    int fE = CGlobleConfig.ChangeType<int>(questparamjson[j]);
                    bagitem.Add(fE);
                }
            }
            RechargeData.BuyTypeList_ = bagitem;
            RechargeData.Rebate_1_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            RechargeData.Rebate_2_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));

            // A repeated Index_ makes Add throw ArgumentException, stopping the load with no
            // broadcast.
            RechargeTable_.Add(RechargeData.Index_, RechargeData);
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

        RechargeTable_.Clear();
        // 获取读取内存数据  
        TextAsset textAsset = (TextAsset)asset.mainAsset;
        // The bytes are taken from the bundle's TextAsset before Unload(true) below destroys it;
        // the cast throws if the main asset is another type.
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
            CRechargeData RechargeData = new CRechargeData();

            RechargeData.Name_ = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            RechargeData.Desc_1_ = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            RechargeData.Desc_2_ = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            RechargeData.Index_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            RechargeData.Price_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            RechargeData.IngotNum_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            //解析购买类型参数
            string BuyTypestr = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            JsonData questparamjson = JsonMapper.ToObject(BuyTypestr);
            List<int> bagitem = new List<int>();
            if (questparamjson.IsArray)
            {
                for (int j = 0; j < questparamjson.Count; j++)
                {
                    int fE = CGlobleConfig.ChangeType<int>(questparamjson[j]);
                    bagitem.Add(fE);
                }
            }
            RechargeData.BuyTypeList_ = bagitem;
            RechargeData.Rebate_1_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            RechargeData.Rebate_2_ = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));

            RechargeTable_.Add(RechargeData.Index_, RechargeData);
        }
        // 卸载ab文件
        asset.Unload(true);

        {
            // The broadcast is reached only when every row parsed, so handlers never see a
            // half-built table from this overload.
            Messenger.Broadcast<System.Object>((System.Enum)ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
    }

    // 获取充值
    public CRechargeData GetRechargeByItemID(int itemId)
    {
        // 判断字典中的List中的数据是否为空
        if (RechargeTable_ == null)
            return null;

        // 通过关键字获取数据
        if (RechargeTable_.ContainsKey(itemId))
        {
            return RechargeTable_[itemId];
        }

        // A missing index logs a warning and returns null rather than throwing.
        Logger.w("the Recharge " + itemId + " is error!");
        return null;
    }
    // 获取充值列表
    public List<CRechargeData> GetCRechargeList()
    {
        // A new list is built on each call, so callers may change it freely. Its order follows
        // Dictionary enumeration, which .NET does not guarantee to match file order or Index_
        // order.
        List<CRechargeData> miralDataList = new List<CRechargeData>();
        foreach (var key in RechargeTable_)
        {

            miralDataList.Add(key.Value);
        }
        return miralDataList;
    }
}
