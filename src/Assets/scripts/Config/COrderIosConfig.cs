/*
 * Loads an order table from a tab-separated text asset and answers lookups on it. LoadResource
 * asks CDownLoadResources for the bundle named by strAssetPath_ and passes the AssetBundle
 * overload of LoadConfig as the callback. That overload clears OrderTable_, parses one COrderData
 * per data row keyed by PID, unloads the bundle and broadcasts EN_CONFIG_COMPLETE. The byte-array
 * overload parses the same layout from raw bytes. GetOrderByItemID, IsGiftPack and GetOrderTable
 * all read the shared OrderTable_, which stays empty until a load succeeds.
 */
using UnityEngine;
using System.Globalization;
using System.IO;
using System.Text;
using System.Collections.Generic;
using NtUniSdk.Unity3d;
using Calratec;

public class COrderIosConfig : ISingleton<COrderIosConfig>
{
    // 实例化对象
    Dictionary<int, COrderData> OrderTable_ = null;

    // 资源路径
    public string strAssetPath_ = "Order_ios_Config";

    // 构造函数
    public COrderIosConfig()
    {
        OrderTable_ = new Dictionary<int, COrderData>();
    }

    // Resource加载前端显示表格
    public void LoadResource()
    {
        // The table is filled inside the callback, not by this call, so code that needs the data
        // should wait for the EN_CONFIG_COMPLETE broadcast.
        CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new System.Action<AssetBundle, EDownLoadResult>(LoadConfig), false);
    }
    private void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        // On a failed download the method returns before Clear, so a table from an earlier load
        // stays in place and no completion event is sent.
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            return;
        }

        OrderTable_.Clear();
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
            COrderData OrderData = new COrderData();
            // Columns are read in a fixed order: PID, PName, PType, PLabel, PayTips, OrderName,
            // PPrice, Pamount. A row with fewer than eight fields throws IndexOutOfRangeException,
            // and extra trailing fields are ignored.
            OrderData.PID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            OrderData.PName = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            int nProType = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            OrderData.PType = (ProductType)nProType;
            OrderData.PLabel = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            OrderData.PayTips = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            OrderData.OrderName = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            // InvariantCulture keeps '.' as the decimal mark, so "6.99" parses to 6.99f whatever
            // the device culture is.
            OrderData.PPrice = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]), CultureInfo.InvariantCulture);
            OrderData.Pamount = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));

            // A repeated PID makes Dictionary.Add throw ArgumentException. That ends the load with
            // the earlier rows kept and no broadcast sent.
            OrderTable_.Add(OrderData.PID, OrderData);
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

        OrderTable_.Clear();
        // 获取读取内存数据  
        TextAsset textAsset = (TextAsset)asset.mainAsset;
        // The bytes are read here, before Unload(true) below destroys the TextAsset; the values
        // already parsed into OrderTable_ do not depend on it.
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
            COrderData OrderData = new COrderData();
            OrderData.PID = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            OrderData.PName = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            int nProType = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));
            OrderData.PType = (ProductType)nProType;
            OrderData.PLabel = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            OrderData.PayTips = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            OrderData.OrderName = CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]);
            OrderData.PPrice = float.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]), CultureInfo.InvariantCulture);
            OrderData.Pamount = int.Parse(CUtilityFunction.StringIsNullOrEmpty(data[nTempIndex++]));

            OrderTable_.Add(OrderData.PID, OrderData);
        }
        // 卸载ab文件
        asset.Unload(true);

        {
            Messenger.Broadcast<System.Object>((System.Enum)ESystemEventType.EN_CONFIG_COMPLETE, this);
        }
    }

    // 获取单例的数据对象
    public COrderData GetOrderByItemID(int itemId)
    {
        // 判断字典中的List中的数据是否为空
        if (OrderTable_ == null)
            return null;

        // 通过关键字获取数据
        if (OrderTable_.ContainsKey(itemId))
        {
            return OrderTable_[itemId];
        }

        // A miss logs a warning and returns null, so callers must check the result. Id 42 logs
        // "the order42 is error!", with no space before the id.
        Logger.w("the order" + itemId + " is error!");
        return null;
    }

    /// <summary>
    /// A linear scan that returns true at the first row whose OrderName equals info.productId and
    /// whose PType is PrepaidPack. A matching OrderName with any other type, or an empty table,
    /// gives false.
    /// </summary>
    public bool IsGiftPack(NtOrderInfo info)
    {
        foreach (var orderData in OrderTable_)
        {
            if (orderData.Value.OrderName == info.productId && orderData.Value.PType == ProductType.PrepaidPack)
            {
                return true;
            }
        }
        return false;
    }

    public Dictionary<int, COrderData> GetOrderTable()
    {
        // Returns the live dictionary, not a copy, so callers see later reloads, and any edits
        // they make change what GetOrderByItemID returns.
        return OrderTable_;
    }
}
