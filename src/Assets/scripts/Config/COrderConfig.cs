/*
 * Exposes one billing table, chosen at construction by the channel ID from CGameOrderManager. It
 * loads nothing itself and takes the dictionary object owned by the matching channel config, so
 * rows that config adds to that same object later show up here.
 */
using System.Collections.Generic;
using LitJson;

public class COrderConfig : ISingleton<COrderConfig>
{
    private Dictionary<int, Calratec.COrderData> OrderTable_;

    public COrderConfig()
    {
		OrderTable_ = new Dictionary<int, Calratec.COrderData>();
		OrderTable_ = GetOrderByOrder(ISingleton<CGameOrderManager>.Instance().order_channel_id);
    }

	private Dictionary<int, Calratec.COrderData> GetIosOrder(){
		return ISingleton<COrderIosConfig>.instance.GetOrderTable();
	}

	/// <summary>
	/// An unrecognised channel ID returns null, after which every lookup returns null.
	/// </summary>
	private Dictionary<int, Calratec.COrderData> GetOrderByOrder(string id){
		switch (id) {
		case "mm_10086" : return ISingleton<COrderMMConfig>.instance.GetOrderTable();
		case "wo_app" : return ISingleton<COrderWoConfig>.instance.GetOrderTable();
		case "play_telecom" : return ISingleton<COrderEgameConfig>.instance.GetOrderTable();
		case "g_10086" : return ISingleton<COrderG10086Config>.instance.GetOrderTable();
		case "zenvalor" : return ISingleton<COrderZenvalorConfig>.instance.GetOrderTable();
		}
		return null;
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

	public Calratec.COrderData GetOrderByOrderName(string name)
	{
		if (OrderTable_ == null)
			return null;

		// This is a linear scan, and if order names repeat, the first match in enumeration order
		// wins.
		foreach (KeyValuePair<int, Calratec.COrderData> pair in OrderTable_) {
			if (pair.Value.OrderName == name)
				return pair.Value;
		}

		Logger.w("the order" + name + " is error!");

		return null;
	}

	public Dictionary<int, Calratec.COrderData> GetOrderTable(){
		return OrderTable_;
	}
}
