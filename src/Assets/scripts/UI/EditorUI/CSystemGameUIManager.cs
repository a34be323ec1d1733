/*
 * Drives the in-battle HUD of a grid-based tower game: the ring of tower icons for building, the
 * upgrade/sell menu over a placed tower, markers over upgradable towers, the skill and energy
 * purchase buttons, and short alerts such as the start countdown, boss warning and crystal-hit
 * flash. Start subscribes to Messenger events, builds the icons and, while the newbie guide is
 * unfinished, the guide hotspots, and OnDestroy removes those subscriptions. Every click lands in
 * OnButtonClickHandleEvent, which broadcasts a selection that returns through
 * OnChoseThingHandleEvent and opens the matching menu. Grid indices are turned into UI positions
 * by going through the main camera's screen space into the UI camera's world space.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;
using NtUniSdk.Unity3d;

/// <summary>
/// Keeps one build menu or upgrade menu open at a time, tracked by ChoseType. StatusTower_ and
/// UpgradeIndex hold the grid cell that the open menu belongs to.
/// </summary>
public class CSystemGameUIManager : CBaseWindow
{
	public GameObject UpgradeRoot_;
	public UILabel UpgradeGoldLabel_;
	public UILabel DestroyGoldLabel_;
	public UISprite UpgradeSprite_;
	public GameObject BuyHeroButton_;
	public GameObject UpgradeButton_;
	public GameObject DestroyButton_;
	public GameObject BigSkillButton_;
	public UISprite BigSkillCoolSp_;
	public UILabel BigSkillCoolLabel_;
	public GameObject TowerRoot_;
	public GameObject TowerPerfabs;
	public GameObject CanUpgradeSprite_;
	public GameObject NoClickSprite_;
	public GameObject ClickSprite_;
	public GameObject TipsBoss_;
	public UISprite TipsBossSprite_;
	public GameObject TipsStart_;
	public GameObject NatureClean_;
	public GameObject[] RedHurt_;
	public GameObject SkillButton;
	public GameObject BuySkillButton_;
	public GameObject AddSkillNumButton_;
	public GameObject TowerBox;
	
	/// <summary>
	/// Maps each instantiated build icon to the template ID of the tower it creates. The icons are
	/// named after their ring position, so code that needs the position parses the name back.
	/// </summary>
	private Dictionary<GameObject, int> TowerList = new Dictionary<GameObject, int>();
	/// <summary>
	/// Number of towers in the selected list; used as the divisor for the ring angle step.
	/// </summary>
	private int TowerCount_;
	/// <summary>
	/// Grid index of the cell whose build or upgrade menu was opened last; the build, upgrade, sell
	/// and buy-hero actions all act on it.
	/// </summary>
	private int StatusTower_;
	/// <summary>
	/// Set by OnUpgradeTowerHandleEvent from the tower level and current gold; the upgrade click
	/// only broadcasts an upgrade when it is true.
	/// </summary>
	private bool isCanUpgrade_ = false;
	/// <summary>
	/// Size of the pool of "can upgrade" markers, kept equal to UpgradeTitle_.Count.
	/// </summary>
	private int UpgradeCount = 0;
	private Vector3 CurScreenPos_;
	private Vector3 CurWorldPos_;
	/// <summary>
	/// Object currently chosen as the attack target; a second click on the same object clears it.
	/// </summary>
	public GameObject AttackIndex_ = null;
	private int TipsNum_ = 0;
	private bool IsChoseThing_ = false;
	/// <summary>
	/// Scale applied to a tower's attack range to size the range circle in the upgrade menu, so a
	/// range of 2 gives 0.94.
	/// </summary>
	private float QSize_;
	/// <summary>
	/// Last selected grid index; it is also used as the drop point for the skill-purchase effect
	/// and as the target that menus reopen on when gold changes.
	/// </summary>
	private int UpgradeIndex;
	/// <summary>
	/// Stays false until the start countdown finishes, which keeps the build menu from opening
	/// before the battle begins.
	/// </summary>
	private bool IsCanCreateTower_ = false;
	private List<GameObject> UpgradeTitle_ = new List<GameObject>();
	/// <summary>
	/// Current menu state. UPGRADE_TOWER and CREATE_TOWER mean a menu is open, and the next
	/// selection closes it instead of opening another.
	/// </summary>
	private EGameChoseType ChoseType = EGameChoseType.NONE;
	/// <summary>
	/// Newbie-guide hotspots over fixed grid cells, created only while the guide is unfinished;
	/// each is named after its cell number and compared by reference in the click handler.
	/// </summary>
	private GameObject box_5 = null;
	private GameObject box_20 = null;
	private GameObject box_30 = null;
	private GameObject box_32 = null;
	private GameObject box_33 = null;
	private GameObject box_46 = null;
	private GameObject box_47 = null;
	private GameObject box_57 = null;
	private GameObject box_80 = null;

	/// <summary>
	/// Layout positions of the menu buttons as authored, recorded in Start so
	/// OnUpgradeTowerHandleEvent can return the buttons to them after shifting them at grid edges.
	/// </summary>
	private Vector3 UpgradeButtonPos_;
	private Vector3 DestroyButtonPos_;
	private Vector3 SkillButtonPos_;
	#region Init
	void Start()
	{
	//绑定的消息
		Messenger.AddListener<GameObject>(EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK, OnButtonClickHandleEvent);
		Messenger.AddListener<int>(ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL, OnCrystalHandleEvent);
		Messenger.AddListener<int>(ECrystalEventType.EN_BOSS_ATTACK_CRYSTAL, OnCrystalHandleEvent);
		Messenger.AddListener<List<int>>(ESystemEventType.EN_CAN_UPGRADE_EVENT_UI, OnCanUpgradeTowerHandleEvent);
		Messenger.AddListener<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, OnChoseThingHandleEvent);
		Messenger.AddListener(EBossEventType.EN_BOSS_START_EVENT, OnBossAliveHandleEvent);
		Messenger.AddListener(ESystemEventType.EN_LAST_WAVE_EVENT, OnLastWaveHandleEvent);
		Messenger.AddListener(ESystemEventType.EN_COIN_NUMBER_CHANGE, OnCoinChangeHandleEvent);
		Messenger.AddListener(ESystemEventType.EN_SHOW_SKILL, OnShowSkillHandleEvent);
		Messenger.AddListener(ESystemEventType.EN_NATURE_DESTROY_ALL, OnNatureAllDestroyHandleEvent);
		Messenger.AddListener<NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_XIANTAO, OnPaySkillEnergyCallBack);
		// Range-circle scale factor; see QSize_.
		QSize_ = 0.47f;
		
		//随机一座塔的平均价格
		float price = 0.0f;
		if (CGameSceneControl.Instance().SceneData_.isRandomTower)
		{
			for (int i = 0; i < CGameSceneControl.Instance().RandomTowerList_.Count; i++)
			{
				CTowerTemplete tower = CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(CGameSceneControl.Instance().RandomTowerList_[i]);
				price += tower.CreatPrice_0_;
			}
			price /= CGameSceneControl.Instance().RandomTowerList_.Count;
		}
		
		// Places one build icon per selected tower on a circle of radius 100 around TowerRoot_,
		// evenly spread by an integer angle step. With 4 towers the step is 90 degrees, so icon 1
		// sits at (100, 0) and icon 2 at (0, -100). OnCreateTowerHandleEvent moves them again when
		// the menu opens.
		TowerCount_ = CGameSceneControl.Instance().SelectTowerList_.Count;
		for (int i = 0; i < TowerCount_; i++)
		{
			var l_perfabs = (GameObject)Instantiate(TowerPerfabs);
			l_perfabs.SetActive(true);
			var l_iconTower = l_perfabs.transform.FindChild("Item").GetComponent<UISprite>();
			int id = CGameSceneControl.Instance().SelectTowerList_[i];
			var l_tower = CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(id);
			// Writes the averaged price into the template object returned by the config, and the
			// price label below shows it.
			if (id == 0)
			{
				l_tower.CreatPrice_0_ = price;
			}
			l_iconTower.spriteName = "texture_icon_hero" + id + "0";
			var l_goldLabel = l_perfabs.transform.FindChild("Gold").GetComponent<UILabel>();
			l_goldLabel.text = ((int)l_tower.CreatPrice_0_).ToString("0");
			// The ring position is stored in the name so OnCreateTowerHandleEvent can parse it
			// back to look up the selected tower ID.
			l_perfabs.name = i.ToString();
			// Assigning a parent keeps the world scale, so the prefab's local scale is saved and
			// restored to keep its authored size under the new parent.
			var tmpLocalScale = l_perfabs.transform.localScale;
			l_perfabs.transform.parent = TowerPerfabs.transform.parent;
			l_perfabs.transform.localScale = tmpLocalScale;

			l_perfabs.transform.position = TowerRoot_.transform.position + new Vector3(100 * Mathf.Sin((360/TowerCount_) * i * Mathf.PI / 180), 100 * Mathf.Cos((360/TowerCount_) * i * Mathf.PI / 180), 0);
			UIEventListener.Get(l_perfabs).onClick += OnButtonClickHandleEvent;
			TowerList.Add(l_perfabs, l_tower.ID_);
			// During the guide, the icons for tower IDs 1 and 20 are registered so the guide can
			// point at them.
			if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
			{
				if (id == 1)
				{
					CUIWindowManager.Instance().AddGuideObj("game_1",l_perfabs);
				}
				else if (id == 20)
				{
					CUIWindowManager.Instance().AddGuideObj("game_20",l_perfabs);
				}
			}
			
		}
		//   下面是开始新手指引的初始化工作
		if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
		{
      box_33 = (GameObject)Instantiate(TowerBox);
			if (box_33 != null)
			{
				box_33.name = "TowerBox_33";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(33, true));
				box_33.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_33.transform.localScale = Vector3.one;
				box_33.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("TowerBox_33",box_33);
			}
			
      box_20 = (GameObject)Instantiate(TowerBox);
			if (box_20 != null)
			{
				box_20.name = "TowerBox_20";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(20, true));
				box_20.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_20.transform.localScale = Vector3.one;
				box_20.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("TowerBox_20",box_20);
			}
			
      box_30 = (GameObject)Instantiate(TowerBox);
			if (box_30 != null)
			{
				box_30.name = "TowerBox_30";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(30, true));
				box_30.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_30.transform.localScale = Vector3.one;
				box_30.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("TowerBox_30", box_30);
			}
			
      box_46 = (GameObject)Instantiate(TowerBox);
			if (box_46 != null)
			{
				box_46.name = "TowerBox_46";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(46, true));
				box_46.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_46.transform.localScale = Vector3.one;
				box_46.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("TowerBox_46", box_46);
			}
			
      box_32 = (GameObject)Instantiate(TowerBox);
			if (box_32 != null)
			{
				box_32.name = "TowerBox_32";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(32, true));
				box_32.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_32.transform.localScale = Vector3.one;
				box_32.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("TowerBox_32", box_32);
			}
			
      box_5 = (GameObject)Instantiate(TowerBox);
			if (box_5 != null)
			{
				box_5.name = "TowerBox_5";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(5, true));
				box_5.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_5.transform.localScale = Vector3.one;
				box_5.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("TowerBox_5", box_5);
			}
			
      box_47 = (GameObject)Instantiate(TowerBox);
			if (box_47 != null)
			{
				box_47.name = "TowerBox_47";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(47, true));
				box_47.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_47.transform.localScale = Vector3.one;
				box_47.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("TowerBox_47", box_47);
			}
			
      // Cell 57 uses a copy of ClickSprite_ rather than TowerBox, and is registered as a nature
      // object instead of a tower box.
      box_57 = (GameObject)Instantiate(ClickSprite_);
			if (box_57 != null)
			{
				box_57.name = "NatureRoot_57";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(57, true));
				box_57.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_57.transform.localScale = Vector3.one;
				box_57.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("NatureRoot_57",box_57);
			}
			
      box_80 = (GameObject)Instantiate(TowerBox);
			if (box_80 != null)
			{
				box_80.name = "TowerBox_80";
				Vector3 TowerRootPos = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(80, true));
				box_80.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(TowerRootPos.x, TowerRootPos.y));
				box_80.transform.localScale = Vector3.one;
				box_80.transform.parent = TowerBox.transform.parent;
				CUIWindowManager.Instance().AddGuideObj("TowerBox_80", box_80);
			}
			
			// Until guide step 4 is complete, the sell button is disabled and darkened. The click
			// handler checks UIButton.enabled, so a click on it does nothing.
			if (! CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
			{
				var l_button = DestroyButton_.GetComponent<UIButton>();
				if (l_button != null)
				{
					l_button.enabled = false;
					var l_sp = DestroyButton_.transform.FindChild("Background").GetComponent<UISprite>();
					if (l_sp != null)
					{
						l_sp.color = Color.black;
					}
				}
			}
			// Registers the menu and skill buttons so guide steps can highlight them.
			CUIWindowManager.Instance().AddGuideObj("game_Upgrade",UpgradeButton_);
			CUIWindowManager.Instance().AddGuideObj("game_SkillButton",BigSkillButton_);
			CUIWindowManager.Instance().AddGuideObj("game_skill",SkillButton);
			CUIWindowManager.Instance().AddGuideObj("game_buy",AddSkillNumButton_);
			CUIWindowManager.Instance().AddGuideObj("game_IconNumber",BuySkillButton_);
		}
		// All clicks, on these buttons and on the icons and hotspots, go to the one handler, which
		// tells them apart by tag or by reference.
		UIEventListener.Get(UpgradeButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(DestroyButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(BigSkillButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(BuySkillButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(AddSkillNumButton_).onClick += OnButtonClickHandleEvent;
		UIEventListener.Get(BuyHeroButton_).onClick += OnButtonClickHandleEvent;
		
		// Both menus start hidden. The button positions are recorded only after the layout is set
		// so they can be restored later.
		TowerRoot_.SetActive(false);
		UpgradeRoot_.SetActive(false);
		UpgradeButtonPos_ = UpgradeButton_.transform.localPosition;
		DestroyButtonPos_ = DestroyButton_.transform.localPosition;
		SkillButtonPos_ = BigSkillButton_.transform.localPosition;
		// First call at 1 second and then every 2 seconds: the first call shows the start tip and
		// the second, at 3 seconds, hides it and allows building.
		InvokeRepeating("GameStartTipsShow", 1f, 2f);
	}
	
	//水晶被攻击特效
	void OnCrystalHandleEvent(int hurt)
	{
		// Each hit starts its own flash, so hits less than 0.3 seconds apart overlap and the
		// panels go dark at the end of the first flash.
		StartCoroutine(CrystalHurt());
	}
	
	/// <summary>
	/// Shows every red hurt overlay for 0.3 seconds and then hides them again.
	/// </summary>
	IEnumerator CrystalHurt()
	{
		for (int i = 0; i < RedHurt_.Length; i++)
		{
			RedHurt_[i].SetActive(true);
		}
		yield return new WaitForSeconds(0.3f);
		for (int i = 0; i < RedHurt_.Length; i++)
		{
			RedHurt_[i].SetActive(false);
		}
	}
	#endregion
	
	#region Method
	void Update()
	{
		// Called every frame so the selection marker follows a moving target.
		ShowClickIndex();
		
	}
	
	/// <summary>
	/// Handler for the low-diamond dialog: button 1 opens shop page 2; any other button resumes the
	/// game that ShowDialog paused.
	/// </summary>
	private void OnDialogGoldClickHandleEvent(int index)
	{
		if (index == 1)
		{
			ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
			Logger.i("进入商城界面");
		}
		else
		{
			ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
		}
	}
	
	private void ShowDialog()
	{
		
		// Pauses the game by setting timeScale to 0. The dialog's handler resumes it, or the game
		// stays paused while the shop is open.
		Time.timeScale = 0f;
		var l_dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
		l_dialog.ShowDialog("钻石不足,是否购买？","提示");
		l_dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
		l_dialog.delegate_ = OnDialogGoldClickHandleEvent;
		l_dialog.DestoryOnClick(true);
	}
	
	private void OnPaySkillEnergyCallBack(NtOrderInfo info)
	{      
		// On a completed energy order, logs the purchase and grants 3 energy. The product ID must
		// parse as an integer or int.Parse throws.
		CGameData.Instance().GetWriteGameLogMgr().CreatePrepaidLog(System.Int32.Parse(info.productId),0, info.productCurrentPrice, string.Empty, (int)info.orderStatus, info.orderDesc, info.orderChannel, info.orderId);
		ISingleton<CGameSceneControl>.Instance().AddEnergyNum(3,true);
	}
	
	/// <summary>
	/// Handler for the buy-hero dialog. Button 1 buys the hero of the tower on StatusTower_ if
	/// there are enough diamonds; otherwise it shows the low-diamond dialog, which keeps the game
	/// paused. Any other button resumes.
	/// </summary>
	private void OnBuyHeroClickHandleEvent(int index)
	{
		if (index == 1)
		{
			CTowerAction action = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(StatusTower_);
			int price = ISingleton<CLotteryConfig>.Instance().GetHeroPrice(action.Data.GetTemplete().InitialStar_);
			if (CGameData.Instance().GetAllDiamond() >= price)
			{
				ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
				BuyHeroButton_.SetActive(false);
				// The value returned by CoustDiamond is recorded as free currency spent, and the
				// rest of the price as paid currency.
				CodeStage.AntiCheat.ObscuredTypes.ObscuredInt cost = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)CGameData.Instance().CoustDiamond(price);
				ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(cost);
				ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao(price - cost);
				// Goods IDs for heroes are the tower template ID plus 300; the goods panel then
				// shows the single new item.
				ISingleton<CGameSceneControl>.Instance().BattleData.AddGoods(action.Data.GetTemplete().ID_ + 300, action.Data.GetTemplete().InitialStar_);
				CGoodsData data = new CGoodsData();
				data.ID = action.Data.templeteID + 300;
				data.Number = 1;
				List<CGoodsData> list = new List<CGoodsData>();
				list.Add(data);
				ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(list);
				ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
				//更新添加的英雄
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL);
			}
			else
			{
				ShowDialog();
			}
		}
		else
		{
			ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
		}
	}
	//界面按钮点击事件
	void OnButtonClickHandleEvent(GameObject button)
	{
		// A build icon was clicked: it builds the mapped tower on StatusTower_ and broadcasts the
		// new ID only when CreateNewTower returns a positive ID.
		if (button.tag.Equals("Tower"))
		{
			ChoseType = EGameChoseType.NONE;
			if (TowerList.ContainsKey(button))
			{
				ISingleton<CAudioManager>.Instance().PlayAudio("build");
				TowerRoot_.SetActive(false);
				Logger.i("创建这个塔:"+ TowerList[button]);
				CTowerData tower = new CTowerData();
				tower.SetTemplete(CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(TowerList[button]));
				tower.templeteID = TowerList[button];
				//   创建
					
				int id = CGameSceneControl.Instance().CreateNewTower(tower, StatusTower_, 1);
				if (id > 0)
				{
					Messenger.Broadcast<int>(ESystemEventType.EN_CREATE_EVENT_TOWER, id);
				}
			}
		}
		else if (button == BuyHeroButton_)
		{
			// Pauses the game and offers the hero of the selected tower for the lottery price,
			// showing twice that price as the original price.
			Time.timeScale = 0f;
			CTowerAction action = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(StatusTower_);
			var l_dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
			l_dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
			l_dialog.ShowDialog("尚未拥有该英雄，是否消耗" + ISingleton<CLotteryConfig>.Instance().GetHeroPrice(action.Data.GetTemplete().InitialStar_) + "钻石永久获得该英雄(原价" + ISingleton<CLotteryConfig>.Instance().GetHeroPrice(action.Data.GetTemplete().InitialStar_) * 2 + "钻石)","提示");
			l_dialog.delegate_ = OnBuyHeroClickHandleEvent;
		}
		else if (button == UpgradeButton_)
		{
			//  升级按钮的点击事件
			ChoseType = EGameChoseType.NONE;
			// Upgrade only broadcasts when OnUpgradeTowerHandleEvent found the tower affordable
			// and below level 3; otherwise the click only closes the menu. The false flag in the
			// broadcast marks an upgrade, and true marks a sale.
			if (isCanUpgrade_)
			{
				ISingleton<CAudioManager>.Instance().PlayAudio("upgrade");
				UpgradeRoot_.SetActive(false);
				Messenger.Broadcast<bool, int>(ESystemEventType.EN_UPGRADE_DESTROY_TOWER, false, StatusTower_);
			}
			else
			{
				UpgradeRoot_.SetActive(false);
			}
		}
		else if (button == DestroyButton_)
		{
			//  删除这个塔的按钮的点击事件
			if (DestroyButton_.GetComponent<UIButton>().enabled)
			{
				ISingleton<CAudioManager>.Instance().PlayAudio("forbid");
				ChoseType = EGameChoseType.NONE;
				CTowerAction tmpAction = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(StatusTower_);
				if (tmpAction != null)
				{
					// The destroyed tower's template ID is broadcast first, then the generic sell
					// event for the cell.
					Messenger.Broadcast<int>(ESystemEventType.EN_DESTROY_TOWER, tmpAction.Data.templeteID);
				}
				Messenger.Broadcast<bool, int>(ESystemEventType.EN_UPGRADE_DESTROY_TOWER, true, StatusTower_);
				UpgradeRoot_.SetActive(false);
			}
		}
		else if (button == BigSkillButton_)
		{
			//  玫瑰花的点击事件
			if (!CGlobleConfig.isStartGame_)
				return;
			if (ISingleton<CGameSceneControl>.Instance().EnergyNumber_ > 0)
			{
				if (BigSkillCoolSp_.fillAmount != 0f)
				{
					return;
				}
				int index = UpgradeIndex;
				SChoseType mtype;
				mtype.type = EGameChoseType.CHOSE_SKILL;
				mtype.index = index;
				mtype.pos = Vector3.zero;
				mtype.obj = null;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
			}
			else
			{
				if (BigSkillCoolSp_.fillAmount != 0f)
				{
					return;
				}
				if (CGameData.Instance().GetAllDiamond() < (int)CGlobleConfig.SKILL_HERO_GOLD)
				{
					ISingleton<CGameOrderManager>.Instance().OrderPID = 5;
					ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
				}
				else
				{
					ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
					int cost = 0;
					//  非教学关
					if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID != 0)
					{
						cost = CGameData.Instance().CoustDiamond((int)CGlobleConfig.SKILL_HERO_GOLD);
						ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao((int)CGlobleConfig.SKILL_HERO_GOLD - cost);
					}
					ISingleton<CGameSceneControl>.Instance().BattleData.AddBuyEnergy(1);
					ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(cost);
					ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1);
					Vector3 pos = CGlobleConfig.GetRealPoint(UpgradeIndex, true);
					// Broadcasts a negative amount so the drop effect shows the price taken, at
					// the selected cell.
					Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT, -(int)CGlobleConfig.SKILL_HERO_GOLD, pos);
					
					int index = UpgradeIndex;
					SChoseType mtype;
					mtype.type = EGameChoseType.CHOSE_SKILL;
					mtype.index = index;
					mtype.pos = Vector3.zero;
					mtype.obj = null;
					Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
				}
			}
		}
		else if (button == BuySkillButton_)
		{
			//  火焰的点击事件
			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			// Buying energy is blocked before the start, while a skill is being chosen or cast,
			// and once energy reaches MaxEnergyNumber.
			if (!CGlobleConfig.isStartGame_ || ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_ || ISingleton<CSceneDataManager>.Instance().IsChoseSkill_)
				return;
			if (ISingleton<CGameSceneControl>.Instance().EnergyNumber_ < ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber)
			{
				if (CGameData.Instance().GetAllDiamond() < (int)CGlobleConfig.SKILL_HERO_GOLD)
				{
					ISingleton<CGameOrderManager>.Instance().OrderPID = 5;
					ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
				}
				else
				{
					ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
					int cost = 0;
					//  非教学关
					if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID != 0)
					{
						cost = CGameData.Instance().CoustDiamond((int)CGlobleConfig.SKILL_HERO_GOLD);
						ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao((int)CGlobleConfig.SKILL_HERO_GOLD - cost);
					}
					ISingleton<CGameSceneControl>.Instance().BattleData.AddBuyEnergy(1);
					ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(cost);
					ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1);
					// The price effect drops near fixed grid cell 79, moved 0.7 units left.
					Vector3 pos = CGlobleConfig.GetRealPoint(79, true);
					Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT, -(int)CGlobleConfig.SKILL_HERO_GOLD, pos + new Vector3(-0.7f,0,0));
				}
			}
		}
		else if (button == AddSkillNumButton_)
		{
			ISingleton<CAudioManager>.Instance().PlayAudio("button");
			if (!CGlobleConfig.isStartGame_ || ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_ || ISingleton<CSceneDataManager>.Instance().IsChoseSkill_)
				return;
			// The first click only shows BuySkillButton_; a click while it is visible buys one
			// energy the same way, with the effect near cell 91.
			if (ISingleton<CGameSceneControl>.Instance().EnergyNumber_ < ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber)
			{
				if (BuySkillButton_.activeSelf)
				{
					if (CGameData.Instance().GetAllDiamond() < (int)CGlobleConfig.SKILL_HERO_GOLD)
					{
						ISingleton<CGameOrderManager>.Instance().OrderPID = 5;
						ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_ORDER_PANEL);
					}
					else
					{
						ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
						int cost = 0;
						//  非教学关
						if (ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID != 0)
						{
							cost = CGameData.Instance().CoustDiamond((int)CGlobleConfig.SKILL_HERO_GOLD);
							ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao((int)CGlobleConfig.SKILL_HERO_GOLD - cost);
						}
						ISingleton<CGameSceneControl>.Instance().BattleData.AddBuyEnergy(1);
						ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(cost);
						ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1);
						Vector3 pos = CGlobleConfig.GetRealPoint(91, true);
						Messenger.Broadcast<int, Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT, -(int)CGlobleConfig.SKILL_HERO_GOLD, pos + new Vector3(-0.7f, -0.5f, 0));
					}
				}
				else
				{
					BuySkillButton_.SetActive(true);
				}
			}
		}
		else if (button.tag == "Upgrade")
		{
			//  可升级标志的点击事件
			int index = int.Parse(button.gameObject.name);
			SChoseType mtype;
			mtype.type = EGameChoseType.UPGRADE_TOWER;
			mtype.index = index;
			mtype.pos = Vector3.zero;
			mtype.obj = null;
			Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
		}
		else if (button == box_30)
		{
			// Guide hotspots for occupied cells first close any open menu and reset ChoseType, so
			// the broadcast opens the upgrade menu instead of being taken as a second tap that
			// closes it.
			if (ISingleton<CObjectDataManager>.Instance().isHaveTower(30))
			{
				if(ChoseType != EGameChoseType.NONE)
				{
					BuySkillButton_.SetActive(false);
					TowerRoot_.SetActive(false);
					UpgradeRoot_.SetActive(false);
					ClickSprite_.SetActive(false);
					NoClickSprite_.SetActive(false);
					ChoseType = EGameChoseType.NONE;
				}
				SChoseType mtype;
				mtype.type = EGameChoseType.UPGRADE_TOWER;
				mtype.index = 30;
				mtype.pos = Vector3.zero;
				mtype.obj = null;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
			}
		}
		else if (button == box_46)
		{
			// Guide hotspots 46 and 57 select the nature object that stands on that cell, and they
			// do nothing when no such object is found.
			SChoseType mtype;
			mtype.type = EGameChoseType.CLICK_THING;
			mtype.index = 46;
			mtype.pos = Vector3.zero;
			CNatureAction action = ISingleton<CObjectDataManager>.Instance().GetNatureActionByStatus(46);
			if (action != null)
			{
				mtype.obj = action.Obj;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
				action.ResumeLayer();
			}
		}
		else if (button == box_57)
		{
			SChoseType mtype;
			mtype.type = EGameChoseType.CLICK_THING;
			mtype.index = 57;
			mtype.pos = Vector3.zero;
			CNatureAction action = ISingleton<CObjectDataManager>.Instance().GetNatureActionByStatus(57);
			if (action != null)
			{
				mtype.obj = action.Obj;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
				action.ResumeLayer();
			}
		}
		else if (button == box_33)
		{
			//  这里是关于新手指引的点击活动
			SChoseType mtype;
			if (!ISingleton<CObjectDataManager>.Instance().isHaveTower(33))
			{
				mtype.type = EGameChoseType.CREATE_TOWER;
				mtype.index = 33;
				mtype.pos = Vector3.zero;
				mtype.obj = null;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
			}
			else
			{
				if(ChoseType != EGameChoseType.NONE)
				{
					BuySkillButton_.SetActive(false);
					TowerRoot_.SetActive(false);
					UpgradeRoot_.SetActive(false);
					ClickSprite_.SetActive(false);
					NoClickSprite_.SetActive(false);
					ChoseType = EGameChoseType.NONE;
				}
				mtype.type = EGameChoseType.UPGRADE_TOWER;
				mtype.index = 33;
				mtype.pos = Vector3.zero;
				mtype.obj = null;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
			}
		}
		else if (button == box_20)
		{
			// Hotspots 20 and 47 only open the build menu, and only while the cell is empty.
			if (!ISingleton<CObjectDataManager>.Instance().isHaveTower(20))
			{
				SChoseType mtype;
				mtype.type = EGameChoseType.CREATE_TOWER;
				mtype.index = 20;
				mtype.pos = Vector3.zero;
				mtype.obj = null;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
			}
		}
		else if (button == box_47)
		{
			if (!ISingleton<CObjectDataManager>.Instance().isHaveTower(47))
			{
				SChoseType mtype;
				mtype.type = EGameChoseType.CREATE_TOWER;
				mtype.index = 47;
				mtype.pos = Vector3.zero;
				mtype.obj = null;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
			}
		}
		else if (button == box_5)
		{
			if (ISingleton<CObjectDataManager>.Instance().isHaveTower(5))
			{
				if(ChoseType != EGameChoseType.NONE)
				{
					BuySkillButton_.SetActive(false);
					TowerRoot_.SetActive(false);
					UpgradeRoot_.SetActive(false);
					ClickSprite_.SetActive(false);
					NoClickSprite_.SetActive(false);
					ChoseType = EGameChoseType.NONE;
				}
				SChoseType mtype;
				mtype.type = EGameChoseType.UPGRADE_TOWER;
				mtype.index = 5;
				mtype.pos = Vector3.zero;
				mtype.obj = null;
				Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
			}
		}
	}
	//处理选择的对象
	void OnChoseThingHandleEvent(SChoseType chose_type)
	{
		// Every selection first hides all menus and markers, so at most one menu is shown
		// afterwards.
		UpgradeIndex = chose_type.index;
		BuySkillButton_.SetActive(false);
		TowerRoot_.SetActive(false);
		UpgradeRoot_.SetActive(false);
		ClickSprite_.SetActive(false);
		NoClickSprite_.SetActive(false);
		// While a skill is being chosen or cast, selections only reset the state.
		if (ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_ || ISingleton<CSceneDataManager>.Instance().IsChoseSkill_)
		{
			ChoseType = EGameChoseType.NONE;
			return;
		}
		// If a build or upgrade menu was open, this selection closes it: ChoseType becomes NONE
		// and nothing reopens. A tap on a cell therefore opens its menu, and a second tap anywhere
		// closes it.
		if ((ChoseType != EGameChoseType.NONE) && (ChoseType != EGameChoseType.CLICK_THING) && (ChoseType != EGameChoseType.NO_CAN_CLICK) && (ChoseType != EGameChoseType.CHOSE_SKILL))
		{
			ChoseType = EGameChoseType.NONE;
		}
		else
		{
			ChoseType = chose_type.type;
		}
		switch (ChoseType)
		{
		case EGameChoseType.CLICK_THING:
			OnChoseThing(chose_type.obj);
			break;
		case EGameChoseType.NO_CAN_CLICK:
			ISingleton<CAudioManager>.Instance().PlayAudio("forbid");
			OnCanTCHoseThingHandleEvent(chose_type.pos);
			break;
		case EGameChoseType.NONE:
			break;
		case EGameChoseType.CHOSE_SKILL:
			break;
		case EGameChoseType.UPGRADE_TOWER:
			OnUpgradeTowerHandleEvent(chose_type.index);
			break;
		case EGameChoseType.CREATE_TOWER:
			OnCreateTowerHandleEvent(chose_type.index);
			break;
		default:
			break;
		}
	}
	//    创建新的塔的事件
	void OnCreateTowerHandleEvent(int index)
	{
		// Ignored until the start countdown has finished.
		if (!IsCanCreateTower_)
			return;
		UpgradeIndex = index;
		// Projects the cell centre through the main camera and back through the UI camera. z is
		// zeroed so the UI point lands on the UI plane.
		CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(index, EAnchorType.Center));
		CurScreenPos_.z = 0;
		CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_);
		TowerRoot_.transform.position = CurWorldPos_;
		StatusTower_ = index;
		TowerRoot_.SetActive(true);
		int count = 0;
		// Lays out each icon, colours it by whether current gold covers its build price, and then
		// adjusts the layout for cells at the grid edges.
		foreach (KeyValuePair<GameObject, int> pair in TowerList)
		{
			GameObject tower = pair.Key;
			tower.SetActive(true);
			int tmpIndex = int.Parse(tower.name);
			var l_iconTower = tower.transform.FindChild("Item").GetComponent<UISprite>();
			int id = 0;
			// The icon's parsed name indexes SelectTowerList_. If it is out of range, the method
			// returns and later icons keep their old state.
			if (CGameSceneControl.Instance().SelectTowerList_ != null && tmpIndex < CGameSceneControl.Instance().SelectTowerList_.Count)
			{
				id = CGameSceneControl.Instance().SelectTowerList_[tmpIndex];
			}
			else
			{
				return;
			}
			var l_tower = CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(id);
			// Default layout: a ring of radius 0.28 around the cell, with the same integer angle
			// step as in Start.
			tower.transform.position = CurWorldPos_ + new Vector3(0.28f * Mathf.Sin((360/TowerCount_) * tmpIndex * Mathf.PI / 180), 0.28f * Mathf.Cos((360/TowerCount_) * tmpIndex * Mathf.PI / 180), 0);
			var l_goldLabel = tower.transform.FindChild("Gold").GetComponent<UILabel>();
			// An affordable tower gets a white icon and label; otherwise the icon turns black and
			// the price red.
			if (l_tower.CreatPrice_0_ <= CGameSceneControl.Instance().iGold)
			{
				l_iconTower.spriteName = "texture_goods_" + l_tower.ID_ + "_0";
				l_iconTower.color = Color.white;
				l_goldLabel.color = Color.white;
			}
			else
			{
				l_iconTower.spriteName = "texture_goods_" + l_tower.ID_ + "_0";
				l_iconTower.color = Color.black;
				l_goldLabel.color = Color.red;
			}
			#region Create Pos

			// The index is read as a cell on a 13-column grid: column = index % 13, row = index /
			// 13. In rows 0-1 the icons form a row below the cell, and in rows 5 and higher a row
			// above it, extending right in the left half and left in the right half. For example,
			// cell 5 (column 5, row 0) places icon k at (0.3k, -0.3).
			if (index % 13 == 0)
			{
				if (index / 13 <= 1)
				{
					tower.transform.position = CurWorldPos_ + new Vector3(0.3f * tmpIndex, -0.3f, 0);
				}
				else if (index / 13 >= 5)
				{
					tower.transform.position = CurWorldPos_ + new Vector3(0.3f * tmpIndex, 0.3f, 0);
				}
				else
				{
					// Left-edge cells in middle rows use a half circle opening right: with 3
					// towers the step is 90 degrees, giving top, right and bottom.
					if (TowerCount_ > 1)
					{
						tower.transform.position = CurWorldPos_ + new Vector3(0.34f * Mathf.Sin((180/(TowerCount_ - 1)) * tmpIndex * Mathf.PI / 180), 0.34f * Mathf.Cos((180/(TowerCount_ - 1)) * tmpIndex * Mathf.PI / 180), 0);
					}
					else
					{
						tower.transform.position = CurWorldPos_ + new Vector3(0, 0.34f, 0);
					}
				}
				
			}
			else if (index % 13 == 12)
			{
				if (index / 13 <= 1)
				{
					tower.transform.position = CurWorldPos_ + new Vector3(-0.3f * tmpIndex, -0.3f, 0);
				}
				else if (index / 13 >= 5)
				{
					tower.transform.position = CurWorldPos_ + new Vector3(-0.3f * tmpIndex, 0.3f, 0);
				}
				else
				{
					if (TowerCount_ > 1)
					{
						// Subtracting mirrors the half circle for right-edge cells so the icons
						// fan out to the left.
						tower.transform.position = CurWorldPos_ - new Vector3(0.34f * Mathf.Sin((180/(TowerCount_ - 1)) * tmpIndex * Mathf.PI / 180), 0.34f * Mathf.Cos((180/(TowerCount_ - 1)) * tmpIndex * Mathf.PI / 180), 0);
					}
					else
					{
						tower.transform.position = CurWorldPos_ + new Vector3(0, 0.34f, 0);
					}
				}
			}
			else if (index % 13 < 6)
			{
				if (index / 13 <= 1)
				{
					tower.transform.position = CurWorldPos_ + new Vector3(0.3f*tmpIndex, -0.3f, 0);
				}
				else if (index / 13 >= 5)
				{
					tower.transform.position = CurWorldPos_ + new Vector3(0.3f*tmpIndex, 0.3f, 0);
				}
			}
			else
			{
				if (index / 13 <= 1)
				{
					tower.transform.position = CurWorldPos_ + new Vector3(-0.3f*tmpIndex, -0.3f, 0);
				}
				else if (index / 13 >= 5)
				{
					tower.transform.position = CurWorldPos_ + new Vector3(-0.3f*tmpIndex, 0.3f, 0);
				}
			}

			#endregion
			
			count++;
		}
	}
	//    点击某个塔的事件
	void OnUpgradeTowerHandleEvent(int index)
	{
		// BuyHeroButton_ is hidden first and shown again below only for a hero the player does not
		// own.
		UpgradeRoot_.SetActive(true);
		BuyHeroButton_.SetActive(false);
		UpgradeIndex = index;
		CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(index, EAnchorType.Center));
		CurScreenPos_.z = 0;
		CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_);
		UpgradeRoot_.transform.position = CurWorldPos_;

		StatusTower_ = index;
		CTowerAction action = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(index);
		// With no tower on the cell, the menu stays open at that cell with the previous labels.
		if(action == null)
		{
			return;
		}
		if (!CGameData.Instance().IsHaveTower(action.Data.GetTemplete().ID_))
		{
			BuyHeroButton_.SetActive(true);
		}
		var hero = BuyHeroButton_.transform.FindChild("hero").GetComponent<UISprite>();
		hero.spriteName = "texture_goods_" + action.Data.templeteID + "_0";
		var l_sp = UpgradeRoot_.transform.FindChild("Back").transform;
		l_sp.localScale = new Vector3(QSize_ * action.AttackRange_, QSize_ * action.AttackRange_, 1);
		int tower = 0;
		int price = 0;
		int sellPrice = 0;
		// Sell value is half of all build and upgrade prices paid so far, in integer division.
		// With prices 100, 150 and 200, level 3 sells for 450/2 = 225 and level 2 for 250/2 = 125.
		// Level 3 cannot upgrade and shows 0.
		if (action.Level_ == 3)
		{
			//满级
			price = (int)(action.Data.GetTemplete().CreatPrice_0_ + action.Data.GetTemplete().CreatPrice_1_ + action.Data.GetTemplete().CreatPrice_2_);
			isCanUpgrade_ = false;
			UpgradeSprite_.spriteName = "texture_battle_heroMenu_topLevel";
			UpgradeGoldLabel_.gameObject.SetActive(true);
			UpgradeGoldLabel_.text = "0";
			DestroyGoldLabel_.text = (price / 2).ToString("0");
		}
		else if (action.Level_ == 1)
		{
			tower = (int)(action.Data.GetTemplete().CreatPrice_0_);
			// Upgrading costs the next level's price, CreatPrice_1_ from level 1. If it exceeds
			// gold, the disabled sprite and a red price are shown and isCanUpgrade_ is cleared.
			if (action.Data.GetTemplete().CreatPrice_1_ > CGameSceneControl.Instance().iGold)
			{
				isCanUpgrade_ = false;
				UpgradeSprite_.spriteName = "texture_battle_heroMenu_upgrade_disable";
				UpgradeSprite_.MakePixelPerfect();
				UpgradeGoldLabel_.gameObject.SetActive(true);
				UpgradeGoldLabel_.color = Color.red;
				UpgradeGoldLabel_.text = action.Data.GetTemplete().CreatPrice_1_.ToString("0");
				DestroyGoldLabel_.text = (tower / 2).ToString("0");
			}
			else
			{
				isCanUpgrade_ = true;
				UpgradeSprite_.spriteName = "texture_battle_heroMenu_upgrade";
				UpgradeSprite_.MakePixelPerfect();
				UpgradeGoldLabel_.gameObject.SetActive(true);
				UpgradeGoldLabel_.color = Color.white;
				UpgradeGoldLabel_.text = action.Data.GetTemplete().CreatPrice_1_.ToString("0");
				DestroyGoldLabel_.text = (tower / 2).ToString("0");
			}
		}
		else if (action.Level_ == 2)
		{
			sellPrice = (int)(action.Data.GetTemplete().CreatPrice_0_ + action.Data.GetTemplete().CreatPrice_1_);
			if (action.Data.GetTemplete().CreatPrice_2_ > CGameSceneControl.Instance().iGold)
			{
				isCanUpgrade_ = false;
				UpgradeSprite_.spriteName = "texture_battle_heroMenu_upgrade_disable";
				UpgradeGoldLabel_.color = Color.red;
				UpgradeSprite_.MakePixelPerfect();
				UpgradeGoldLabel_.gameObject.SetActive(true);
				UpgradeGoldLabel_.text = action.Data.GetTemplete().CreatPrice_2_.ToString("0");
				DestroyGoldLabel_.text = (sellPrice / 2).ToString("0");
			}
			else
			{
				isCanUpgrade_ = true;
				UpgradeSprite_.spriteName = "texture_battle_heroMenu_upgrade";
				UpgradeSprite_.MakePixelPerfect();
				UpgradeGoldLabel_.color = Color.white;
				UpgradeGoldLabel_.gameObject.SetActive(true);
				UpgradeGoldLabel_.text = action.Data.GetTemplete().CreatPrice_2_.ToString("0");
				DestroyGoldLabel_.text = (sellPrice / 2).ToString("0");
			}
		}
		#region Target Pos
		// Rearranges the buttons at grid edges. Columns 0 and 12 move the skill button, rows 0 and
		// 6 bring the upgrade or sell button in line with it, and the buy-hero button is hidden
		// there. Other positions use the recorded layout.
		if (index % 13 == 0)
		{
			BigSkillButton_.transform.localPosition = SkillButtonPos_;
			if (index / 13 == 0)
			{
				BuyHeroButton_.SetActive(false);
				DestroyButton_.transform.localPosition = DestroyButtonPos_;
				UpgradeButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x, DestroyButton_.transform.localPosition.y, 0);
			}
			else if (index / 13 == 6)
			{
				BuyHeroButton_.SetActive(false);
				UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
				DestroyButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x, UpgradeButton_.transform.localPosition.y, 0);
			}
			else
			{
				DestroyButton_.transform.localPosition = DestroyButtonPos_;
				UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
			}
		}
		else if (index % 13 == 12)
		{
			BigSkillButton_.transform.localPosition = SkillButtonPos_ + new Vector3(-180, 0, 0);
			if (index / 13 == 0)
			{
				BuyHeroButton_.SetActive(false);
				DestroyButton_.transform.localPosition = DestroyButtonPos_;
				UpgradeButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x, DestroyButton_.transform.localPosition.y, 0);
			}
			else if (index / 13 == 6)
			{
				BuyHeroButton_.SetActive(false);
				UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
				DestroyButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x, UpgradeButton_.transform.localPosition.y, 0);
			}
			else
			{
				DestroyButton_.transform.localPosition = DestroyButtonPos_;
				UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
			}
		}
		else
		{
			BigSkillButton_.transform.localPosition = SkillButtonPos_;
			if (index / 13 == 0)
			{
				BuyHeroButton_.SetActive(false);
				DestroyButton_.transform.localPosition = DestroyButtonPos_;
				UpgradeButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x - 180, BigSkillButton_.transform.localPosition.y, 0);
			}
			else if (index / 13 == 6)
			{
				BuyHeroButton_.SetActive(false);
				UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
				DestroyButton_.transform.localPosition = new Vector3(BigSkillButton_.transform.localPosition.x - 180, BigSkillButton_.transform.localPosition.y, 0);
			}
			else
			{
				DestroyButton_.transform.localPosition = DestroyButtonPos_;
				UpgradeButton_.transform.localPosition = UpgradeButtonPos_;
			}
		}
		#endregion
		// The buy-hero offer is never shown in scene 0.
		if (CGameSceneControl.Instance().SceneData_.SceneID == 0)
		{
			BuyHeroButton_.SetActive(false);
		}
	}

	//    显示可以升级的塔
	void OnCanUpgradeTowerHandleEvent(List<int> list)
	{
		// Reuses a pool of marker copies. The first UpgradeCount entries are moved and shown, new
		// ones are created past the pool size, and markers left over from a longer earlier list
		// are hidden.
		int count = list.Count;

		for (int i = 0; i < count; i++)
		{
			if (i < UpgradeCount)
			{
				// Without a main camera, positions cannot be projected, so the update stops where
				// it is.
				if(Camera.main == null)
				{
					return;
				}
				CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(list[i], EAnchorType.Center));
				CurScreenPos_.z = 0;
				// The marker sits above the cell by 5.5% of the screen height, about 40 pixels at
				// 720.
				CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_ + new Vector3(0, Screen.height * 0.055f, 0));
				UpgradeTitle_[i].gameObject.name = list[i].ToString();
				UpgradeTitle_[i].transform.position = CurWorldPos_;
				UpgradeTitle_[i].SetActive(true);
			}
			else
			{
				if(Camera.main == null)
				{
					return;
				}
				GameObject title = (GameObject)Instantiate(CanUpgradeSprite_);
				CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(list[i], EAnchorType.Center));
				CurScreenPos_.z = 0;
				CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_ + new Vector3(0, Screen.height * 0.055f, 0));
				title.transform.parent = CanUpgradeSprite_.transform.parent;
				title.name = list[i].ToString();
				title.transform.localScale = CanUpgradeSprite_.transform.localScale;
				title.transform.position = CurWorldPos_;
				title.SetActive(true);
				UpgradeTitle_.Add(title);
				UpgradeCount = UpgradeTitle_.Count;
				UIEventListener.Get(title).onClick += OnButtonClickHandleEvent;
			}
		}
		//如果放置的数量小于当前UI需要放置的个数
		if (count < UpgradeCount)
		{
			for (int i = count; i < UpgradeCount; i++)
			{
				UpgradeTitle_[i].SetActive(false);
			}
		}
	}
	//当不能点击选择的瞬间
	void OnCanTCHoseThingHandleEvent(Vector3 pos)
	{
		// Shows the not-allowed marker at the tapped world point for 0.5 seconds, and hides the
		// selection marker.
		CurScreenPos_ = Camera.main.WorldToScreenPoint(pos);
		CurScreenPos_.z = 0;
		CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_);
		NoClickSprite_.SetActive(true);
		NoClickSprite_.transform.position = CurWorldPos_;
		ClickSprite_.SetActive(false);
		StartCoroutine(OnTweenAlphaComplete());
	}
	
	IEnumerator OnTweenAlphaComplete()
	{
		yield return new WaitForSeconds(0.5f);
		NoClickSprite_.SetActive(false);
		ClickSprite_.SetActive(false);
	}
	
	#endregion
	private void OnCoinChangeHandleEvent()
	{
		// When gold changes, whichever menu is open is rebuilt for UpgradeIndex so the prices,
		// colours and upgrade flag match the new amount.
		if (UpgradeRoot_.activeInHierarchy)
		{
			OnUpgradeTowerHandleEvent(UpgradeIndex);
		}
		if (TowerRoot_.activeInHierarchy)
		{
			OnCreateTowerHandleEvent(UpgradeIndex);
		}
	}
	
	/// <summary>
	/// After the banner tween ends, waits 1 second and then moves the banner off to the left.
	/// </summary>
	IEnumerator WaitNatureClean()
	{
		yield return new WaitForSeconds(1f);
		NatureClean_.transform.localPosition = new Vector3(-1000, -200, 0);
	}
	
	void OnNatureCleanMoveCallBack()
	{
		StartCoroutine(WaitNatureClean());
	}
	
	void OnNatureAllDestroyHandleEvent()
	{
		// Slides the nature-cleared banner into view over 1 second; the tween then calls
		// OnNatureCleanMoveCallBack.
		TweenPosition l_tween = TweenPosition.Begin(NatureClean_, 1f, new Vector3(0, -200, 0));
		l_tween.eventReceiver = gameObject;
		l_tween.callWhenFinished = "OnNatureCleanMoveCallBack";
		l_tween.PlayForward();
	}
	
	//处理点击到的不同物体
	void OnChoseThing(GameObject index)
	{
		// Broadcasts a nature or enemy selection, then toggles the attack target: clicking the
		// current target clears it, and clicking any other object makes that object the target.
		if (index.tag == "Nature")
		{
			Messenger.Broadcast<GameObject>(ESystemEventType.EN_SELECTED_EVENT_NATURE, index);
		}
		else if (index.tag == "Enemy")
		{
			Messenger.Broadcast<GameObject>(ESystemEventType.EN_SELECTED_EVENT_ENEMY, index);
		}
		if ((AttackIndex_ != null) && (index == AttackIndex_))
		{
			ClickSprite_.SetActive(false);
			AttackIndex_ = null;
			IsChoseThing_ = false;
			ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = null;
			return;
		}
		AttackIndex_ = index;
		ISingleton<CSceneDataManager>.Instance().SelectAttackTarget_ = AttackIndex_;
		IsChoseThing_ = true;
		ShowClickIndex();
	}
	//敌人被选择的事件显示
	void ShowClickIndex()
	{
		// A destroyed target compares equal to null under Unity's GameObject equality, so the
		// marker is then hidden and the selection flag cleared.
		if (AttackIndex_ != null)
		{
			if (IsChoseThing_)
			{
				CurScreenPos_ = Camera.main.WorldToScreenPoint(AttackIndex_.transform.position);
				CurScreenPos_.z = 0;
				// Places the marker 45 screen pixels above the target.
				CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_ + new Vector3(0, 45f, 0));
				ClickSprite_.transform.position = CurWorldPos_;
				ClickSprite_.SetActive(true);
			}
		}
		else
		{
			ClickSprite_.SetActive(false);
			IsChoseThing_ = false;
		}
	}
	//Boss出现事件
	void OnBossAliveHandleEvent()
	{
		BossOrLastWaveStart(true);
	}
	//最后一波的事件
	void OnLastWaveHandleEvent()
	{
		BossOrLastWaveStart(false);
	}
	//    游戏开始倒数3，2，1，开始
	void GameStartTipsShow()
	{
		// Counts the timer calls: the first call shows the start tip, and the second ends the
		// countdown, cancels the timer, allows building and starts the guide trigger while the
		// guide is unfinished.
		switch (TipsNum_)
		{
		case 0:
			TipsStart_.SetActive(true);
			break;
		case 1:
			ISingleton<CAudioManager>.Instance().PlayAudio("fight");
			TipsStart_.SetActive(false);
			CancelInvoke("GameStartTipsShow");
			//确认了场景怪物数据，创建类数据
			IsCanCreateTower_ = true;
			CGlobleConfig.IsCreateTower_ = true;
			if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
			{
				ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.SceneLevel_Complete);
			}
			break;
		}
		TipsNum_++;
	}
	#region 设置Boss是否出现
	/// <summary>
	/// Both the boss and the last-wave cases show TipsBoss_ for 1 second.
	/// </summary>
	void BossOrLastWaveStart(bool isboss)
	{
		if (isboss)
		{
			TipsBoss_.SetActive(true);
			StartCoroutine(TipBossGetDown());
		}
		else
		{
			TipsBoss_.SetActive(true);
			StartCoroutine(TipBossGetDown());
		}
	}
	
	IEnumerator TipBossGetDown()
	{
		yield return new WaitForSeconds(1f);
		TipsBoss_.SetActive(false);
	}
	#endregion
	//显示点击龙魂按钮
	void OnShowSkillHandleEvent()
	{
		SkillButton.SetActive(true);
	}
	//结束游戏时候的方法
	void OnDestroy()
	{
		// Removes the Messenger subscriptions made in Start and the click handlers of the icons
		// and buttons.
		Messenger.RemoveListener<GameObject>(EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK, OnButtonClickHandleEvent);
		Messenger.RemoveListener<List<int>>(ESystemEventType.EN_CAN_UPGRADE_EVENT_UI, OnCanUpgradeTowerHandleEvent);
		Messenger.RemoveListener<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, OnChoseThingHandleEvent);
		Messenger.RemoveListener(EBossEventType.EN_BOSS_START_EVENT, OnBossAliveHandleEvent);
		Messenger.RemoveListener(ESystemEventType.EN_LAST_WAVE_EVENT, OnLastWaveHandleEvent);
		Messenger.RemoveListener(ESystemEventType.EN_COIN_NUMBER_CHANGE, OnCoinChangeHandleEvent);
		Messenger.RemoveListener(ESystemEventType.EN_SHOW_SKILL, OnShowSkillHandleEvent);
		Messenger.RemoveListener<int>(ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL, OnCrystalHandleEvent);
		Messenger.RemoveListener<int>(ECrystalEventType.EN_BOSS_ATTACK_CRYSTAL, OnCrystalHandleEvent);
		Messenger.RemoveListener(ESystemEventType.EN_NATURE_DESTROY_ALL, OnNatureAllDestroyHandleEvent);
		Messenger.RemoveListener<NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE_XIANTAO, OnPaySkillEnergyCallBack);
		foreach (KeyValuePair<GameObject, int> pair in TowerList)
		{
			if (pair.Key != null)
			{
				UIEventListener.Get(pair.Key).onClick -= OnButtonClickHandleEvent;
			}
		}
		UIEventListener.Get(UpgradeButton_).onClick -= OnButtonClickHandleEvent;
		UIEventListener.Get(DestroyButton_).onClick -= OnButtonClickHandleEvent;
		UIEventListener.Get(BigSkillButton_).onClick -= OnButtonClickHandleEvent;
		UIEventListener.Get(BuySkillButton_).onClick -= OnButtonClickHandleEvent;
		UIEventListener.Get(AddSkillNumButton_).onClick -= OnButtonClickHandleEvent;
		TowerList.Clear();
    UpgradeTitle_.Clear();
	}

	void OnApplicationPause(bool ispause)
	{
		// On returning from the background, during an active battle outside scene 0, opens the
		// battle settings panel, unless the recover panel is already open.
		if (ispause == false)
		{
			if (ISingleton<CGameSceneControl>.Instance().IsOpenRecoverPanel_)
				return;
			if (CGlobleConfig.isStartGame_ && ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID != 0)
			{
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game, EUIWindowID.EN_UIWID_BATTLESETTING_PANEL,200);
			}
		}
	}
}
