/*
 * Shows the result screen after a lost battle and sends the player to the chosen destination.
 * OnEnable marks the game as no longer started, broadcasts the battle-over event, routes all six
 * buttons to one click handler and starts the opening animation. A click plays the button sound
 * and stores the pressed button, and every button except HelpButton starts the closing tween. When
 * the tween ends, OnTweenEndCallBack branches on the stored button to end the game, close the
 * window and load the next scene or world panel. After any branch it plays the menu music, saves
 * the time and sends the game log.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;

public class CSystemFailSettleUIManager:CBaseWindow
{
	public GameObject ReturnShop;
	public GameObject ReturnHero;
	public GameObject ReturnTang;
	public GameObject HelpButton;
	public GameObject ReBackButton;
	public GameObject HomeButton;
	/// <summary>
	/// Written by OnButtonCallBack and read only after the closing tween, in OnTweenEndCallBack, so
	/// the destination is chosen when the animation ends, not at the click.
	/// </summary>
	private GameObject SelectButton_;
	private void OnEnable()
	{
        CGlobleConfig.isStartGame_ = false;
        Messenger.Broadcast(ESystemEventType.EN_OVER_BATTLE);
        
        
		// Each += here is matched by a -= in OnDisable. Without that, every re-enable would add
		// the handler again and one click would run it several times.
		UIEventListener.Get(ReturnShop).onClick += OnButtonCallBack;
		UIEventListener.Get(ReturnHero).onClick += OnButtonCallBack;
		UIEventListener.Get(ReturnTang).onClick += OnButtonCallBack;
		UIEventListener.Get(HelpButton).onClick += OnButtonCallBack;
		UIEventListener.Get(ReBackButton).onClick += OnButtonCallBack;
		UIEventListener.Get(HomeButton).onClick += OnButtonCallBack;
        HelpButton.transform.FindChild("Background").GetComponent<UISprite>().color = Color.black;
		AnimationStart(false);
	}

	public override void OnAnimationStartCallBack ()
	{
		base.OnAnimationStartCallBack ();
	}


	void OnDisable()
	{
		UIEventListener.Get(ReturnShop).onClick -= OnButtonCallBack;
		UIEventListener.Get(ReturnHero).onClick -= OnButtonCallBack;
		UIEventListener.Get(ReturnTang).onClick -= OnButtonCallBack;
		UIEventListener.Get(HelpButton).onClick -= OnButtonCallBack;
		UIEventListener.Get(ReBackButton).onClick -= OnButtonCallBack;
		UIEventListener.Get(HomeButton).onClick -= OnButtonCallBack;
	}
	
	public override void OnTweenEndCallBack ()
	{
		base.OnTweenEndCallBack ();
		// The tower selection is cleared for every destination. Only the ReBackButton branch
		// refills it, from the game scene's SelectTowerList_.
		ISingleton<CSystemSelectTowerDataManager>.Instance ().SetSelectTowerList (null);

		// HelpButton is matched first and takes no navigation. Its click never calls TweenEnd in
		// OnButtonCallBack.
		if (SelectButton_ == HelpButton) 
		{
		}
		else if (SelectButton_ == ReBackButton) 
		{
			// The tower list is read from the game scene control before EndGame runs in the next
			// line.
			ISingleton<CSystemSelectTowerDataManager>.Instance ().SetSelectTowerList (ISingleton<CGameSceneControl>.Instance ().SelectTowerList_);
			ISingleton<CGameSceneControl>.Instance ().EndGame ();

			ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
			// Level is passed minus one. For example, level 3 passes item 2, while the win
			// window's continue path passes Level itself to reach the following level.
			ISingleton<CSystemChoseSceneDataManager>.Instance ().OnChoseSceneItem (ISingleton<CGameSceneControl>.Instance ().SceneData_.Level - 1);
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            // Loads the scene panel with the tower-select panel as its second window.
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SCENE_PANEL, EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, true, false);



		}
		else if (SelectButton_ == HomeButton) 
		{
			ISingleton<CGameSceneControl>.Instance ().EndGame ();

			ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
            ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
            // Loads the world panel with no second window (EN_UI_NULL).
            ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);
		}
		else if (SelectButton_ == ReturnShop )
		{
			ISingleton<CGameSceneControl>.Instance ().EndGame ();
			ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
			// Resets the shop tab index to 0 before the shop panel is requested as the world
			// panel's second window.
			CGlobleConfig.ShopPanelIndex = 0;
			ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHOP_PANEL, true, false);
		}
		else if (SelectButton_ == ReturnHero)
		{
			ISingleton<CGameSceneControl>.Instance ().EndGame ();
			ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
			ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_HEROPREVIEW_PANEL, true, false);
		}
		else if (SelectButton_ == ReturnTang )
		{
			ISingleton<CGameSceneControl>.Instance ().EndGame ();
			ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
			ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_DEVELOP_PANEL, true, false);
		}

		// Runs after every branch above, including the empty one.
		ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
		
		CGameData.Instance().SaveTime ();
		ISingleton<CNetWorkDataManager>.Instance ().SendGameLog ();
	}

	private void OnButtonCallBack(GameObject button)
	{
		// The sound plays for every button, HelpButton included.
		ISingleton<CAudioManager>.Instance().PlayAudio ("button");
		SelectButton_ = button;
		// HelpButton stores itself as the selection but leaves the window open, because the tween
		// is never started for it.
		if (button != HelpButton) 
		{

			TweenEnd ();

		}
	}

	/// <summary>
	/// Waits for the screenshot coroutine to finish and then another half second. It then sets the
	/// screenshot flag and marks the scene as not won before opening the share panel.
	/// </summary>
	private IEnumerator Cat()
	{
	yield return StartCoroutine(ISingleton<CSceneShootManager>.Instance().CatScreenShoot());
	
	yield return new WaitForSeconds(0.5f);
	
	CGlobleConfig.IsShowScreenShot_ = true;
	CGlobleConfig.IsWinScene_ = false;
	
	ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHARE_PANEL,0);
	
	}
}
