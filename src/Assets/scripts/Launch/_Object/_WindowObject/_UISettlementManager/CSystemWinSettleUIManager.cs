/*
 * Shows the result screen after a won battle and starts the next step. OnEnable marks the game as
 * not started and broadcasts the battle-over event. It sends both newbie-guide callbacks and
 * button clicks to one handler and fills the level name, stars, task rows and reward slots. It
 * then hides Continue at the last level of map 6 and starts the opening animation. Continue and
 * Home navigate at once through OnLogUploadCompleteHandleEvent and then save the time and send the
 * log, while Close runs the closing tween, whose end closes this window. Stars appear through a
 * coroutine at half-second steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;

public class CSystemWinSettleUIManager : CBaseWindow
{
	public GameObject CloseButton;
	public UISprite MedalSp_;
	public UILabel LevelNameLabel_;
	public GameObject[] WinStarList;
	public CSystemSettleTaskManager[] TaskList;
	public CSystemSettleGoodsManager[] GoodsList;
	public GameObject ShareButton;
	public GameObject ContinueButton;
	public GameObject HomeButton;
	public GameObject StarEffect;

	/// <summary>
	/// Set before OnLogUploadCompleteHandleEvent runs, which branches on it.
	/// </summary>
	private GameObject selectButton;
	/// <summary>
	/// Ranges from 0 to 3 and is derived from the battle medal in SetSettleInfo.
	/// </summary>
	private int StarNum = 0;

	private void OnEnable()
	{
        CGlobleConfig.isStartGame_ = false;
        Messenger.Broadcast(ESystemEventType.EN_OVER_BATTLE);
        
     

        // A newbie-guide event carrying a GameObject is handled exactly like a click on that
        // object. It is removed again in OnDisable, as are the click handlers.
        Messenger.AddListener<GameObject>(OnButtonCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
		//消息事件：对本界面相关按钮注册回调
		UIEventListener.Get(CloseButton).onClick += OnButtonCallBack;
        UIEventListener.Get(ShareButton).onClick += OnButtonCallBack;
        UIEventListener.Get(ContinueButton).onClick += OnButtonCallBack;
		UIEventListener.Get(HomeButton).onClick += OnButtonCallBack;
		SetSettleInfo();//结算数据展示



        int id = CGameData.Instance().GetChoseSceneId();
        // id + 1 is used as the map item ID. For example, with id 5 and a map of 10 levels,
        // finishing level 10 hides Continue.
        if (ISingleton<CGameSceneControl>.Instance().SceneData_.Level == ISingleton<CMapConfig>.Instance().GetMapByItemID(id + 1).LevelList_.Count && (id + 1) == 6)
        {
            ContinueButton.SetActive(false);
        }
		
		AnimationStart (false);

        ShareButton.transform.FindChild("Background").GetComponent<UISprite>().color = Color.black;

	}

	
	void OnDisable()
	{
		Messenger.RemoveListener<GameObject>(OnButtonCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
		UIEventListener.Get(CloseButton).onClick -= OnButtonCallBack;
        UIEventListener.Get(ShareButton).onClick -= OnButtonCallBack;
        UIEventListener.Get(ContinueButton).onClick -= OnButtonCallBack;
		UIEventListener.Get(HomeButton).onClick -= OnButtonCallBack;
	}

	public override void OnAnimationStartCallBack ()
	{
		base.OnAnimationStartCallBack ();

		// The guide only runs while the tutorial is unfinished. It tries the Settlement_Complete
		// trigger first and falls back to Settlement_TSLevel when that returns false.
		if (CGameData.Instance ().GetNewbieGuideProgress().IsOverNewbieGuide == false) 
		{
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("winsettle_HomeButton", HomeButton);
			
			if(ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide (GuideModelTriggerType.Settlement_Complete) == false)
			{
				ISingleton<CSystemNewbieGuideDataManager>.Instance ().InitNewbieGuide (GuideModelTriggerType.Settlement_TSLevel);
			}
		}
	}
	public override void OnTweenEndCallBack ()
	{
		base.OnTweenEndCallBack ();

		// Closes this window by its own ID rather than the active window.
		ISingleton<CUIWindowManager>.Instance().CloseWindow (windowID_, true);

		ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
	}

    
	private void OnButtonCallBack(GameObject button)
	{
		selectButton = button;
		ISingleton<CAudioManager>.Instance().PlayAudio ("button");
		// The tower selection is cleared for every button, Close included.
		ISingleton<CSystemSelectTowerDataManager>.Instance ().SetSelectTowerList (null);
		if (button == CloseButton ) 
		{
			TweenEnd ();
		}
		else if (button == ContinueButton )
		{
			// Navigation runs before the time is saved and the log is sent.
			OnLogUploadCompleteHandleEvent();

            Calratec.CGameData.Instance().SaveTime();
            ISingleton<CNetWorkDataManager>.Instance ().SendGameLog ();
            
            ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
		}
		else if (button == HomeButton )
		{
			OnLogUploadCompleteHandleEvent();

            Calratec.CGameData.Instance().SaveTime();
            ISingleton<CNetWorkDataManager>.Instance ().SendGameLog ();
            
            ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
		}
	}

    private void OnLogUploadCompleteHandleEvent()
    {
		if (selectButton == ContinueButton) 
		{
			ISingleton<CGameSceneControl>.Instance ().EndGame ();
			ISingleton<CUIWindowManager>.Instance ().CloseActiveWindow (true);
			int id = CGameData.Instance ().GetChoseSceneId ();
			// Finishing the map's last level either returns to the world panel, for scene 2 when
			// IsDownLoadLater is false, or moves on. Moving on selects map id + 1, picks its item
			// 0 and resets LastBattleLevel_ to 0.
			if (ISingleton<CGameSceneControl>.Instance ().SceneData_.Level == ISingleton<CMapConfig>.Instance ().GetMapByItemID (id + 1).LevelList_.Count) 
			{
                if (!CGameData.Instance().IsDownLoadLater && ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 2)
                {

                    ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                    ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true,false);
                }
                else
                {
                    ISingleton<CSystemChoseSceneDataManager>.Instance().SetChoseSceneId(id + 1);
                    ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(0);


                    ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
                    ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, true, false);
                    CGlobleConfig.LastBattleLevel_ = 0;
                }
			}
			else 
			{
				//继续
				CSceneData temp  = ISingleton<CSceneDataConfig>.Instance ().GetSceneByScenId (ISingleton<CGameSceneControl>.Instance ().SceneData_.ID + 1);
				// If no scene follows, the game has already ended and the window is closed, but
				// nothing new is loaded.
				if (temp != null) 
				{
					// Remembers the level just finished.
					CGlobleConfig.LastBattleLevel_ = ISingleton<CGameSceneControl>.Instance ().SceneData_.Level;
					// Checks whether the next scene has rewards that are not yet claimed, looking
					// up its progress with zero-based indexes SceneID - 1 and Level - 1. In both
					// branches, OnChoseSceneItem(Level) picks the following level; finishing level
					// 4 passes 4.
					if (temp.RewardList_.Count != 0 && CGameData.Instance ().GetSceneProgress ().GetLevelProgress (temp.SceneID - 1, temp.Level - 1).isreward != true) 
					{
					
						// In the reward branch, every path loads the scene panel with no second
						// window.
						if (CGameData.Instance ().IsDownLoadTower == false) {
							if (ISingleton<CGameSceneControl>.Instance ().SceneData_.SceneID == 1 && ISingleton<CGameSceneControl>.Instance ().SceneData_.Level < 10) {
								ISingleton<CSystemChoseSceneDataManager>.Instance ().OnChoseSceneItem (ISingleton<CGameSceneControl>.Instance ().SceneData_.Level);
								ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
								ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_NULL, true, false);
								
							}
							else {
								ISingleton<CSystemChoseSceneDataManager>.Instance ().OnChoseSceneItem (ISingleton<CGameSceneControl>.Instance ().SceneData_.Level);
								ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
								ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_NULL, true, false);
							}
						} else {
							ISingleton<CSystemChoseSceneDataManager>.Instance ().OnChoseSceneItem (ISingleton<CGameSceneControl>.Instance ().SceneData_.Level);//加载新场景
							
							ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
							ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_NULL, true, false);
						}
					
					} 
					//否则当前关卡没有奖励
					else 
					{
						// Without a reward, the tower-select panel is added when IsDownLoadTower
						// is true, or when it is false and this is scene 1 below level 10.
						// Otherwise no second window is loaded.
						if (CGameData.Instance ().IsDownLoadTower == false) {
							if (ISingleton<CGameSceneControl>.Instance ().SceneData_.SceneID == 1 && ISingleton<CGameSceneControl>.Instance ().SceneData_.Level < 10) {
								ISingleton<CSystemChoseSceneDataManager>.Instance ().OnChoseSceneItem (ISingleton<CGameSceneControl>.Instance ().SceneData_.Level);
								ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
								ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, true, false);
								
								
							}
							else {
								ISingleton<CSystemChoseSceneDataManager>.Instance ().OnChoseSceneItem (ISingleton<CGameSceneControl>.Instance ().SceneData_.Level);
								ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
								ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_NULL, true, false);
							}
						} else {
							ISingleton<CSystemChoseSceneDataManager>.Instance ().OnChoseSceneItem (ISingleton<CGameSceneControl>.Instance ().SceneData_.Level);//加载新场景
							
							ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
							ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, true, false);
							
						}
					}
				}
			}
		}
		else if (selectButton == HomeButton) 
		{
			// Ends the game, closes the active window and loads the world panel with no second
			// window.
			ISingleton<CGameSceneControl>.Instance ().EndGame ();
			ISingleton<CUIWindowManager>.Instance ().CloseActiveWindow (true);
			
			ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);
		}
   }

	/// <summary>
	/// Waits for the screenshot coroutine, then half a second, and marks the scene as won before
	/// opening the share panel.
	/// </summary>
	private IEnumerator Cat()
	{
		yield return StartCoroutine(ISingleton<CSceneShootManager>.Instance().CatScreenShoot());
		
		yield return new WaitForSeconds(0.5f);
		
		CGlobleConfig.IsWinScene_ = true;
		CGlobleConfig.IsShowScreenShot_ = true;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHARE_PANEL,0);

		
	}
	

	/// <summary>
	/// Reveals the stars at 0.5, 1.0 and 1.5 seconds. StarEffect turns on at 1.0 seconds for any
	/// star count. WinStarList only needs as many entries as StarNum.
	/// </summary>
	private IEnumerator ShowStar()
	{
		yield return new WaitForSeconds(0.5f);

		if(StarNum >= 1)
		{
			WinStarList [0].SetActive (true);
		}

		yield return new WaitForSeconds(0.5f);

		if(StarNum >= 2)
		{
			WinStarList [1].SetActive (true);
		}
		StarEffect.SetActive (true);
		
		yield return new WaitForSeconds(0.5f);

		if(StarNum >= 3)
		{
			WinStarList [2].SetActive (true);
		}
	}

	private void SetSettleInfo()
	{
		//关卡结算数据填充
		StarEffect.SetActive (false);
		// Produces text such as "2-5" from the scene ID and level.
		LevelNameLabel_.text = ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID.ToString() + "-" + ISingleton<CGameSceneControl>.Instance().SceneData_.Level.ToString();
		// Normal, silver and gold medals give 1, 2 and 3 stars, and any other medal gives 0.
		switch (ISingleton<CGameSceneControl>.Instance().BattleWinType_)
		{
			case EMedalType.EN_MEDAL_NORMAL:
				StarNum = 1;
				break;
			case EMedalType.EN_MEDAL_SILVER:
				StarNum = 2;
				break;
			case EMedalType.EN_MEDAL_GOLD:
				StarNum = 3;
                break;
            default:
                StarNum = 0;
                break;
		}

		StartCoroutine (ShowStar ());
		
		//任务奖励填充(数量以及已完成情况)
		for (int i = 0; i < TaskList.Length; i++) 
		{
			CSystemSettleTaskManager temp = TaskList[i];
			temp.SetTaskInfo (ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_[i].Desc, ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_[i].Type, ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_[i].GetDiamond_, ISingleton<CGameSceneControl>.Instance().SceneData_.TaskList_[i].TaskData1_,ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i].isComplete_ == 2);
		}
		
		// With 3 battle goods and 5 slots, slots 0 to 2 show the goods and slot 3 shows ID 101
		// with get_free_yuanbao when it is above 0. Slot 4 is shown empty.
		for (int i = 0; i < GoodsList.Length; i++) 
		{
            if (i < ISingleton<CGameSceneControl>.Instance().BattleData.GetGoodsList.Count)
			{
                CGoodsData goodsData = new CGoodsData();
                goodsData.ID = ISingleton<CGameSceneControl>.Instance().BattleData.GetGoodsList[i].item_id;
                // The item count is cast to int for display.
                goodsData.Number = (int)(ISingleton<CGameSceneControl>.Instance().BattleData.GetGoodsList[i].item_num);
				GoodsList[i].SetGoodsInfo (true, goodsData);
			}
            else if (i == ISingleton<CGameSceneControl>.Instance().BattleData.GetGoodsList.Count)
            {
                CGoodsData goodsData = new CGoodsData();
                goodsData.ID = 101;
                goodsData.Number = ISingleton<CGameSceneControl>.Instance().BattleData.get_free_yuanbao;
                if (goodsData.Number > 0)
                {
                    GoodsList[i].SetGoodsInfo(true, goodsData);
                }
                else
                {
                    GoodsList[i].SetGoodsInfo(false, null);
                }
            }
			else 
			{
				GoodsList[i].SetGoodsInfo (false, null);
			}
		}
	}
}
