/*
 * Shared energy skill button on the battle HUD. It shows energy pips, price labels coloured by the
 * diamond total, a cooldown fill on the button, a full-energy glow and a one-time tip in early
 * scenes. A click is forwarded to Interface_.ChoseSkillCallBack only when there is energy and the
 * game speed is not zero. StartLoading spends energy through CGameSceneControl.UseEnergy and
 * starts the cooldown, while SetSkillCollTime sets a cooldown from a given start and length. Event
 * hooks are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSystemGameSkillManager : MonoBehaviour 
{
	int SkillNumber_ = 0;	//有多少个技能，用于计算SKillCoolTime_
	float SkillCoolTime_;	   //技能冷却时间
	float fCurTime_;	//计时器
	
	public GameObject SKillButton;	//技能按钮
	public UISprite SkillCoolSp_;	//技能冷却图片
	public UISprite SkillButtonCoolSp_;	//技能冷却图片
	
	public GameObject BuyButton;
	public GameObject BuySkillTipBUtton;
	
	public UILabel SkillPrice;	//技能价格
	
	public UIGrid SkillGrid;	//图片数量
	public GameObject SkillBg;
	public GameObject SKillPriceObj;
	public UILabel SkillButtonPriceLabel_;
	
	public GameObject SkillTips;
	bool isShowTips_ = false;
	
	Color color_;
	Color PriceColor_;
	
	bool bIsLoading_ = true;
	
	public ISkillChoseInterface Interface_;	//接口对象，用于回调
	
	public UISprite SkillEffectTips;	//技能满能量的提示
	public UISprite SkillEffectTips2;	//技能满能量的提示
	
	/// <summary>
	/// Default slot count, replaced by SetSkillInfo and used there to shift the buy button and
	/// background.
	/// </summary>
	int MaxSkillNum = 5;
	
	public List<UISprite> SpriteList = new List<UISprite>(5);
		
	void OnEnable () 
	{
		// The button is registered as a guide target only while the newbie guide is unfinished.
		if(!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
		{
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_SkillBg", SKillButton);
		}
		
		bIsLoading_ = false;
		
		fCurTime_ = Time.time;
		// Both normal colours are captured before the first OnGoldChangeHandleEvent call below, so
		// that call can restore them.
		color_ = SkillPrice.color;
		PriceColor_ = SkillButtonPriceLabel_.color;
		
		SkillTips.SetActive(false);
		
		OnGoldChangeHandleEvent();
		UIEventListener.Get(SKillButton).onClick += OnButtonClickhandleEvent;
		Messenger.AddListener<int>(ShowSkillNumSprite, ESystemEventType.EN_SKILL_NUM_CHANGE);
		Messenger.AddListener(OnGoldChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		
		ShowSkillNumSprite(0);
	}
	
	void OnDisable() 
	{
		UIEventListener.Get(SKillButton).onClick -= OnButtonClickhandleEvent;
		Messenger.RemoveListener<int>(ShowSkillNumSprite, ESystemEventType.EN_SKILL_NUM_CHANGE);
		Messenger.RemoveListener(OnGoldChangeHandleEvent, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
	}
	
	/// 技能图片的数量
	public void ShowSkillNumSprite(int num)
	{	
		if(SkillNumber_ == 0 && num != 0)
		{
			SKillPriceObj.SetActive(false);
		}
		
		// A count of zero shows the price object, and the first non-zero count after zero hides
		// it.
		if(num == 0)
		{
			SKillPriceObj.SetActive(true);
		}
		
		SkillNumber_ = num;
		
		// A count larger than the pip list is still stored, but the pips and tip are left
		// unchanged. For example, 6 with five sprites.
		if(num > SpriteList.Count)
			return;
		
		for(int i=0; i<SpriteList.Count; i++)
		{
			// Pip i shows when i < num, so num 3 lights the first three.
			SpriteList[i].gameObject.SetActive(i < num);
		}
		
		// The tip shows once per component lifetime, because isShowTips_ is never reset. It
		// appears only in scenes below 6 and once energy reaches MaxEnergyNumber.
		if(ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID < 6 &&
			!isShowTips_ && num >= (int)ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber)
		{
			isShowTips_ = true;
			StartCoroutine(ShowTips());
		}
	}
	
	IEnumerator ShowTips()
	{
		SkillTips.SetActive(true);
		// WaitForSeconds uses scaled time, so while the pause window holds timeScale at 0 the tip
		// stays visible.
		yield return new WaitForSeconds(5.0f);
		SkillTips.SetActive(false);
	}
	
	void Update () 
	{
		if(bIsLoading_)
		{
			if(Time.time > fCurTime_ + SkillCoolTime_)
			{	
				bIsLoading_ = false;
				//There is no energy
				if(SkillNumber_ <= 0)
				{	
					SkillButtonCoolSp_.fillAmount = 0;
					SKillPriceObj.SetActive(true);
					return;
				}
			}
			
			// Same fill formula as the slot items: with a 10 s cooldown and 4 s elapsed, the fill
			// is 0.6.
			SkillButtonCoolSp_.fillAmount = 1.0f - (Time.time - fCurTime_) / SkillCoolTime_;
		}
		
		// The glow is re-evaluated every frame, including during cooldown.
		if(SkillNumber_ >= (int)ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber)
		{
			SkillEffectTips.gameObject.SetActive(true);
			SkillEffectTips2.gameObject.SetActive(true);
		}
		else
		{
			SkillEffectTips.gameObject.SetActive(false);
			SkillEffectTips2.gameObject.SetActive(false);
		}
	}
	
	public void SetSkillInfo(int number, int max_number, float cooltime, float price, ISkillChoseInterface inter)
	{	
		SkillPrice.text = price.ToString();
		SkillButtonPriceLabel_.text = price.ToString();
		
		MaxSkillNum = max_number;
		Interface_ = inter; 
		SkillCoolTime_ = cooltime;	   //技能冷却时间
		SkillNumber_ = number;
		SkillCoolSp_.fillAmount = 0;
		
		// Each slot below five shifts the button left by one grid cell. With MaxSkillNum 3 and
		// cellWidth 60, the buy button x is 195 - 2*60 = 75 and the background x is 106.5 - 120 =
		// -13.5.
		BuyButton.transform.localPosition = new Vector3(195 - (5 - MaxSkillNum) * SkillGrid.cellWidth, 0, 0);
		SkillBg.transform.localPosition = new Vector3(106.5f - (5 - MaxSkillNum) * SkillGrid.cellWidth, 0, 0);

		ShowSkillNumSprite(SkillNumber_);
	}
	
	void OnButtonClickhandleEvent(GameObject button)
	{
		// Clicks are ignored without energy or while game speed is zero.
		if(button == SKillButton && SkillNumber_ > 0 && ISingleton<CGameSceneControl>.Instance().iGameSpeed != 0)
		{
			Interface_.ChoseSkillCallBack(this);
		}
	}
	
	///监听玩家金币变化事件，改变金币不足时的技能使用价格显示颜色
	void OnGoldChangeHandleEvent()
	{
		if(Calratec.CGameData.Instance().GetAllDiamond() < 50)
		{
			SkillPrice.color = Color.red;
			SkillButtonPriceLabel_.color = Color.red;
		}
		else
		{
			SkillPrice.color = color_;
			SkillButtonPriceLabel_.color = PriceColor_;
		}
	}
	
	#region 对外接口
	
	public bool isHaveEnergy()
	{
		return SkillNumber_ > 0;
	}
	
	public bool isLoading()
	{
		return false;
	}
	
	public void StartLoading()
	{
		bIsLoading_ = true;
	
		// Redraws with the stored count. That count changes only through ShowSkillNumSprite.
		ISingleton<CGameSceneControl>.Instance().UseEnergy();
		
		ShowSkillNumSprite(SkillNumber_);	
		
		fCurTime_ = Time.time;	
	}
	
	/// <summary>
	/// last_time is the duration and start_time a Time.time value. For example, start 100 and
	/// length 8 end the cooldown once Time.time passes 108.
	/// </summary>
	public void SetSkillCollTime(float last_time, float start_time)
	{
		fCurTime_ = start_time;	
		SkillCoolTime_ = last_time;
		bIsLoading_ = true;
	}
	
	#endregion
}
