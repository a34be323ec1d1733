/*
 * Confirms a purchase. Start looks up the order for CGameOrderManager.OrderPID and shows its icon,
 * label and pay tips, and the confirm button sends the order request for that ID. While a game is
 * running, enabling the panel sets Time.timeScale to 0, and the tween-end hook resumes the battle
 * unless the recover panel is open.
 */
using UnityEngine;
using Calratec;

public class CSystemOrderUIManager : CBaseWindow 
{
	public GameObject CloseButton;
	public GameObject DetermineButton;
	public UISprite PIcon;
	public UISprite PIconBg;
	public UILabel PLabel;
	public UILabel PpayTips;

	private COrderData orderData;

	void OnEnable()
	{
		UIEventListener.Get(CloseButton).onClick += OnClickButtonEvent;
		UIEventListener.Get (DetermineButton).onClick += OnClickButtonEvent;
        if (CGlobleConfig.isStartGame_)
            Time.timeScale = 0;
		AnimationStart(false);
	}
    
    void SetUIInfo(COrderData data)
    {
        // Product types without a case keep the icon sprite already set.
        switch (data.PType)
        {
            case ProductType.Diamond:
                PIcon.spriteName = "texture_goods_duandai1";
                break;
            case ProductType.Food_1:
            case ProductType.Food_10:
                PIcon.spriteName = "texture_goods_202";
                break;
            case ProductType.Power:
                PIcon.spriteName = "texture_goods_duandai3";
                break;
            case ProductType.Sign:
                PIcon.spriteName = "texture_goods_duandai2";
                break;
            case ProductType.XianTao:
                PIcon.spriteName = "texture_goods_103";
                break;
        }

        PLabel.text = data.PLabel;
        PpayTips.text = data.PayTips;
    }

	public override void OnTweenEndCallBack()
	{
		base.OnTweenEndCallBack();
		ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_ORDER_PANEL);
		if(CGlobleConfig.isStartGame_ && !ISingleton<CGameSceneControl>.Instance().IsOpenRecoverPanel_)
		{
			ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
		}
	}

	void OnDisable()
	{
		UIEventListener.Get(CloseButton).onClick -= OnClickButtonEvent;
		UIEventListener.Get (DetermineButton).onClick -= OnClickButtonEvent;
	}

	void Start()
	{
		// Start runs once, after the first OnEnable, so OrderPID must be set before the panel is
		// first shown.
		orderData = ISingleton<COrderConfig>.Instance().GetOrderByItemID (ISingleton<CGameOrderManager>.instance.OrderPID);
		if(orderData != null)
		{
			SetUIInfo(orderData);
		}else
		{
			// Fallback text for both labels when OrderPID has no order config.
			PLabel.text = "请插入SIM卡";
			PpayTips.text = "请插入SIM卡";
		}
	}
	
	void OnClickButtonEvent(GameObject obj)
	{
		if(obj == CloseButton)
		{
			TweenEnd();
		}else if(obj == DetermineButton)
        {
			// Without order data, the confirm button only closes the panel.
			if(orderData == null)
			{
				TweenEnd();
				return;
			}
			ISingleton<CGameOrderManager>.Instance().SendOrderReq(ISingleton<CGameOrderManager>.instance.OrderPID.ToString());
		}
	}

	public override void OnAnimationStartCallBack ()
	{
		base.OnTweenStartCallBack ();
	}
}
