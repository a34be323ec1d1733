/*
 * Routes each successful payment to the feature that sold the item. While enabled, it listens for
 * the general order-success event and looks up the purchased product's type in the order table. It
 * rebroadcasts the same order info on an event specific to that type, then closes the order panel.
 * The listener is added in OnEnable and removed in OnDisable, so only an active instance reacts.
 */
using UnityEngine;

public class CGameOrderCallBackManager : MonoBehaviour {

	void OnEnable()
	{
		Messenger.AddListener<NtUniSdk.Unity3d.NtOrderInfo>(OnOrderSucceCallBack,ESystemEventType.EN_ORDER_SUCCE);
	}

	void OnDisable()
	{
		Messenger.RemoveListener<NtUniSdk.Unity3d.NtOrderInfo>(OnOrderSucceCallBack,ESystemEventType.EN_ORDER_SUCCE);
	}


	void OnOrderSucceCallBack(NtUniSdk.Unity3d.NtOrderInfo info)
	{
		// productId must be integer text, because it is the key into the order table; int.Parse
		// throws on anything else.
		int proID=int.Parse(info.productId);
		Calratec.COrderData orderData=ISingleton<COrderConfig>.Instance().GetOrderByItemID(proID);
		 ProductType orderProductType= orderData.PType;
		switch(orderProductType)
		{
			case ProductType.Power:
				// The true flag marks this as a paid order; the energy window's handler takes its
				// paid-order branch when it receives true.
				Messenger.Broadcast<NtUniSdk.Unity3d.NtOrderInfo,bool>(ESystemEventType.EN_ORDER_SUCCE_POWER,info,true);
				break;
			case ProductType.XianTao:
				Messenger.Broadcast<NtUniSdk.Unity3d.NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_XIANTAO,info);
				break;
			case ProductType.Food_1:
				// The first flag is true for Food_1 and false for Food_10, so one food event
				// serves both pack sizes.
				Messenger.Broadcast<bool,bool,NtUniSdk.Unity3d.NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_FOOD,true,true,info);
				break;
            case ProductType.Food_10:
                Messenger.Broadcast<bool, bool, NtUniSdk.Unity3d.NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_FOOD, false, true, info);
			    break;
			case ProductType.Sign:
				Messenger.Broadcast<NtUniSdk.Unity3d.NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_SIGN,info);
				break;
			case ProductType.Diamond:
				Messenger.Broadcast<NtUniSdk.Unity3d.NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_Diamond,info);
				break;
			case ProductType.PrepaidPack:
				Messenger.Broadcast<NtUniSdk.Unity3d.NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_PrepaidPack,info);
				break;
		
		}
        // Runs after every product type, including types with no case above.
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_ORDER_PANEL, true);
	
	}
}
