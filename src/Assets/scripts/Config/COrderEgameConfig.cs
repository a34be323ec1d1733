/*
 * Loads a billing product table from a tab-separated text asset into a dictionary keyed by product
 * ID, and hands out single rows or the dictionary itself. LoadResource first picks the asset name
 * from the SDK's app channel. It then requests the bundle with the AssetBundle overload of
 * LoadConfig as the callback. That overload parses the main TextAsset and, once every row is in,
 * broadcasts EN_CONFIG_COMPLETE with this instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LitJson;
using System.Text;

public class COrderEgameConfig : ISingleton<COrderEgameConfig>
{
    private Dictionary<int, Calratec.COrderData> OrderTable_;
	public string strAssetPath_ = "Order_egame_Config";

	public COrderEgameConfig()
    {
		OrderTable_ = new Dictionary<int, Calratec.COrderData>();
    }
    public void LoadResource()
    {
		// The asset name is rewritten on every call, so a value assigned to strAssetPath_
		// beforehand is overwritten. The play_telecom channel loads the local variant, and any
		// other channel loads the default.
		if (NtUniSdk.Unity3d.SdkU3d.getAppChannel () == "play_telecom")
			strAssetPath_ = "Order_egame_local_Config";
		else
			strAssetPath_ = "Order_egame_Config";
		CDownLoadResources.Instance().AssetBundleDownload(strAssetPath_, new Action<UnityEngine.AssetBundle, EDownLoadResult>(LoadConfig), false);
    }

    void LoadConfig(byte[] asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;

		OrderTable_.Clear();

        MemoryStream stream = new MemoryStream(asset);
        StreamReader reader_frame = new StreamReader(stream, Encoding.UTF8);

		reader_frame.ReadLine();
        while (!reader_frame.EndOfStream)
        {
            string line = reader_frame.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            // Eight cells are read by position: PID 0, PName 1, type 2, PLabel 3, PayTips 4,
            // OrderName 5, PPrice 6, Pamount 7. A shorter row throws on the index.
            string[] val = line.Split('\t');

			Calratec.COrderData order = new Calratec.COrderData();
			order.PID					= int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
			order.PName 						= CUtilityFunction.StringIsNullOrEmpty(val[index++]);
			int type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));
			// The cast accepts any integer, so a type number with no matching ProductType member
			// is stored as is.
			order.PType                 = (ProductType)type;
			order.PLabel                 = CUtilityFunction.StringIsNullOrEmpty(val[index++]);
			order.PayTips                 = CUtilityFunction.StringIsNullOrEmpty(val[index++]);
	        order.OrderName                 = CUtilityFunction.StringIsNullOrEmpty(val[index++]);
			// InvariantCulture makes the period the decimal separator whatever the device locale,
			// so a cell of 6.5 gives 6.5f. Prices must therefore be written with a period.
			order.PPrice                 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]), CultureInfo.InvariantCulture);
			order.Pamount                = int.Parse(CUtilityFunction.StringIsNullOrEmpty(val[index++]));

			// Rows are keyed by PID. A repeated PID throws and ends the load with the table partly
			// filled and no broadcast.
			OrderTable_.Add(order.PID, order);
        }
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    void LoadConfig(UnityEngine.AssetBundle asset, EDownLoadResult reuslt)
    {
        if (asset == null || reuslt != EDownLoadResult.EN_DOWNLOAD_SUCESS)
            return;
		OrderTable_.Clear();
        UnityEngine.TextAsset val = asset.mainAsset as UnityEngine.TextAsset;
        MemoryStream stream = new MemoryStream(val.bytes);
        StreamReader reader_frame = new StreamReader(stream, Encoding.UTF8);
        reader_frame.ReadLine();
        while (!reader_frame.EndOfStream)
        {
            string line = reader_frame.ReadLine();
            if (line == null || line == string.Empty || line.Length == 0)
                continue;

            int index = 0;
            string[] str = line.Split('\t');

			Calratec.COrderData order = new Calratec.COrderData();
			order.PID					= int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
			order.PName 						= CUtilityFunction.StringIsNullOrEmpty(str[index++]);
			int type = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));
			order.PType                 = (ProductType)type;
			order.PLabel                 = CUtilityFunction.StringIsNullOrEmpty(str[index++]);
			order.PayTips                 = CUtilityFunction.StringIsNullOrEmpty(str[index++]);
			order.OrderName                 = CUtilityFunction.StringIsNullOrEmpty(str[index++]);
			order.PPrice                 = float.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]), CultureInfo.InvariantCulture);
			order.Pamount                = int.Parse(CUtilityFunction.StringIsNullOrEmpty(str[index++]));

			OrderTable_.Add(order.PID, order);
        }
        asset.Unload(true);
        Messenger.Broadcast<object>(ESystemEventType.EN_CONFIG_COMPLETE, this);
    }

    public Calratec.COrderData GetOrderByItemID(int itemId)
    {
        if (OrderTable_ == null)
            return null;

        if (OrderTable_.ContainsKey(itemId))
            return OrderTable_[itemId];

        Logger.w("the order" + itemId + " is error!");

        return null;
    }

	/// <summary>
	/// Returns the live dictionary, which COrderConfig may hold as well. Reloads clear and refill
	/// this same object.
	/// </summary>
	public Dictionary<int, Calratec.COrderData> GetOrderTable(){
		return OrderTable_;
	}
}
