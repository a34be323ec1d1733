/*
 * A skill slot bound to a tower template id. SetSkillInfo sets its sprites, cooldown length and
 * count, and makes it clickable only when a tower of that template exists. Messenger events keep
 * it current: building such a tower enables it, removing the last one greys it, diamond changes
 * recolour the price and count changes update SkillNumber_. StartLoading begins a cooldown from
 * the start time stored in TowerSkillTimeList, and Update drains the overlay fill over
 * SkillCoolTime_. Messenger listeners live from Start to OnDestroy, while the click hook follows
 * OnEnable and OnDisable.
 */
using UnityEngine;
using Calratec;

public class CSystemGameSkillItemManager : MonoBehaviour 
{
	int SkillNumber_ = 0;	//有多少个技能，用于计算SKillCoolTime_
	public float SkillCoolTime_;	   //技能冷却时间
	public float fCurTime_;	//计时器
	
	public UISprite Icon_;	//技能图片
	
	public UISprite SkillCoolSp_;	//技能冷却图片
	
	public UILabel SkillPrice;	//技能价格
	public GameObject SKillPriceObj;
	
	public int SkillId;
	
	Color color_;
	Color PriceColor_;
	
	/// <summary>
	/// Starts true and is cleared in Start. While true, Update drives the cooldown overlay.
	/// </summary>
	bool bIsLoading_ = true;
	
	public ISkillChoseInterface Interface_;
	
	bool IsCanClick_;
	
	// Use this for initialization
	void Start ()
	{
		bIsLoading_ = false;
		
		// Start of the current cooldown, in Time.time seconds.
		fCurTime_ = Time.time;

		// Keeps the label's normal colour so GoldChanged can restore it after showing red.
		color_ = SkillPrice.color;
		
		Messenger.AddListener<int>(ShowSkillNumSprite, ESystemEventType.EN_SKILL_NUM_CHANGE);
		Messenger.AddListener(GoldChanged, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		Messenger.AddListener<int>(CreateTower, ESystemEventType.EN_CREATE_EVENT_TOWER);
		Messenger.AddListener<int>(DelTower, ESystemEventType.EN_DESTROY_TOWER);
		ShowSkillNumSprite(0);
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener<int>(ShowSkillNumSprite, ESystemEventType.EN_SKILL_NUM_CHANGE);
		Messenger.RemoveListener(GoldChanged, ESystemEventType.EN_DIAMOND_NUMBER_CHANGE);
		Messenger.RemoveListener<int>(CreateTower, ESystemEventType.EN_CREATE_EVENT_TOWER);
		Messenger.RemoveListener<int>(DelTower, ESystemEventType.EN_DESTROY_TOWER);
	}
	
	/// 技能图片的数量
	void ShowSkillNumSprite(int num)
	{	
		// Hides the price when the count goes from zero to non-zero.
		if(SkillNumber_ == 0 && num != 0)
		{
			SKillPriceObj.SetActive(false);
		}
		
		// Also hides it when the count is zero or less while the skill is idle and usable.
		if(num <= 0 && !bIsLoading_ && IsCanClick_)
		{
			SKillPriceObj.SetActive(false);
		}

		SkillNumber_ = num;
	}
	
	void OnEnable () 
	{
		UIEventListener.Get(gameObject).onClick += OnButtonClickhandleEvent;
	}
	
	void OnDisable() 
	{
		UIEventListener.Get(gameObject).onClick -= OnButtonClickhandleEvent;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bIsLoading_)
		{
			// The cooldown is over once Time.time passes fCurTime_ + SkillCoolTime_. With no count
			// left, the overlay is cleared and the fill update below is skipped.
			if(Time.time > fCurTime_ + SkillCoolTime_)
			{	
				bIsLoading_ = false;
				//There is no energy
				if(SkillNumber_ <= 0)
				{	
					SkillNumber_ = 0;
					
					SkillCoolSp_.fillAmount = 0;
					SKillPriceObj.SetActive(false);
					return;
				}
			}
			
			// Fill runs from 1 down to 0. With a 10 s cooldown and 4 s elapsed, the fill is 1 -
			// 4/10 = 0.6.
			SkillCoolSp_.fillAmount = 1.0f - (Time.time - fCurTime_) / SkillCoolTime_;
		}
	}
	
	public void SetSkillInfo(int id, int number, float cooltime, float price, ISkillChoseInterface inter)
	{	
		SkillId = id;
		//设置按钮背景，技能图片，技能Sprite
		transform.FindChild("bg").gameObject.SetActive(false);
		SkillCoolSp_.gameObject.SetActive(false);
		Icon_.gameObject.SetActive(false);
		
		// The overlay and the icon share one sprite name built from the id, for example id 12
		// gives "texture_goods_12_0".
		SkillCoolSp_.spriteName = "texture_goods_"+id+"_0";
		SkillCoolSp_.fillAmount = 0;
		Icon_.spriteName = "texture_goods_"+id+"_0";
		
		// Usable only if at least one tower of this template is on the map. Otherwise the icon is
		// greyed and clicks are marked unavailable.
		if(ISingleton<CObjectDataManager>.Instance().GetTowerCountByTempleteID(id,0) > 0)
		{
			Icon_.color = Color.white;
			IsCanClick_ = true;
			SKillPriceObj.SetActive(false);
			SkillPrice.text = price.ToString();
		}
		else
		{
			Icon_.color = Color.grey;
			IsCanClick_ = false;
			SKillPriceObj.SetActive(false);
			SkillPrice.text = price.ToString();
		}

		Interface_ = inter; 
		SkillCoolTime_ = cooltime;	   //技能冷却时间
		SkillNumber_ = number;
		
		ShowSkillNumSprite(SkillNumber_);
	}
	
	void OnButtonClickhandleEvent(GameObject button)
	{
	}
	
	///监听玩家金币变化事件，改变金币不足时的技能使用价格显示颜色
	void GoldChanged()
	{
		// Below 50 diamonds the price turns red. For example, 49 shows red and 50 shows the normal
		// colour.
		if(CGameData.Instance().GetAllDiamond() < 50)
		{
			SkillPrice.color = Color.red;
		}
		else
		{
			SkillPrice.color = color_;
		}
	}
	
	///监听玩家创建塔事件，用于设置技能是否可用
	void CreateTower(int towerid)
	{
		if(towerid == SkillId)
		{
			Icon_.color = Color.white;
			IsCanClick_ = true;
			
			if(!bIsLoading_ && SkillNumber_ == 0)
			{
				SKillPriceObj.SetActive(false);
			}
		}
	}
	
	void DelTower(int towerid)
	{
		// Greys out only when this template's action list holds exactly one entry at the moment
		// the destroy event arrives.
		if(towerid == SkillId && ISingleton<CObjectDataManager>.Instance().GetTowerAcitonListByTemepleteID(SkillId).Count == 1)
		{
			Icon_.color = Color.grey;
			IsCanClick_ = false;
			SKillPriceObj.SetActive(false);
		}
	}
	
	#region 对外接口
	
	public bool isHaveEnergy()
	{
		return SkillNumber_ > 0;
	}
	
	public bool isLoading()
	{
		return bIsLoading_;	
	}
	
	public void StartLoading()
	{
		bIsLoading_ = true;
		
		ShowSkillNumSprite(SkillNumber_);
		// The cooldown is timed from the stored per-skill start time, not from Time.time, so a
		// cooldown that began earlier keeps its progress.
		fCurTime_ = ISingleton<CGameSceneControl>.Instance().TowerSkillTimeList[SkillId];
	}
	
	#endregion
}
