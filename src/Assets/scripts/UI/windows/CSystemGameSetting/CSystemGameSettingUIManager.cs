/*
 * Pause window shown during a level. On enable it pauses background audio, shows up to five life
 * hearts and the level label, hooks the three buttons, freezes scaled time and starts the open
 * animation. A click only records which button was pressed and starts the closing tween. When the
 * tween ends, OnTweenEndCallBack acts on that record: Home and Restart both zero the level's
 * stars, write a guard log, deduct one life, save, send logs, end the game and load the next UI;
 * Continue just closes the window. OnDisable asks the battle manager to resume and unhooks the
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSystemGameSettingUIManager : CBaseWindow
{
	public GameObject HomeButton;	//返回主界面
	public GameObject RestartButton;	//重置当前关卡
	public GameObject ContinueButton;	//继续游戏
	
	public List<UISprite> PowerHearts = new List<UISprite>();	//体力条
	
	public UILabel LevelText;	//关卡信息
	
	GameObject SelectButton_;
	
	void OnEnable () 
	{
		ISingleton<CAudioManager>.Instance().SetBackgroundPause();
		
		int tmpLifeNum = CGameData.Instance().LifeNum;
		
		// Caps the hearts at five. For example, LifeNum 7 still lights five hearts.
		if(tmpLifeNum > 5)
		{
			tmpLifeNum = 5;
		}
		
		for(int i=0;i<PowerHearts.Count;i++)
		{
			// Heart i is visible only when i < tmpLifeNum. With three lives and five hearts,
			// indices 0 to 2 show and 3 to 4 hide.
			PowerHearts[i].gameObject.SetActive(!(i >= tmpLifeNum));
		}
		
		// Scene 0 shows a bare "0". Any other scene shows "SceneID-Level", for example "2-5".
		if(ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 0)
		{
			LevelText.text = "0";
		}
		else
		{
			LevelText.text = ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID+"-"+ISingleton<CGameSceneControl>.Instance().SceneData_.Level;	
		}
		
		// Handlers are added here and removed in OnDisable, so reopening the window does not stack
		// duplicate click handlers.
		UIEventListener.Get(HomeButton).onClick += OnCallBackHandleEvent;
		UIEventListener.Get(RestartButton).onClick += OnCallBackHandleEvent;
		UIEventListener.Get(ContinueButton).onClick += OnCallBackHandleEvent;
		
		// With timeScale at 0, anything driven by scaled time stops until it is raised again.
		Time.timeScale = 0.0f;
        AnimationStart(false);
	}
	
	void OnDisable()
	{
		ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
		UIEventListener.Get(HomeButton).onClick -= OnCallBackHandleEvent;
		UIEventListener.Get(RestartButton).onClick -= OnCallBackHandleEvent;
		UIEventListener.Get(ContinueButton).onClick -= OnCallBackHandleEvent;
	}
	
	public override void OnTweenEndCallBack ()
	{
		// SelectButton_ is set by the click handler before the tween starts. If no button was
		// clicked, none of the branches run.
		if(HomeButton == SelectButton_)
		{
			ISingleton<CGameSceneControl>.Instance().BattleData.setCustomEndInfo(System.DateTime.Now);
			ISingleton<CGameSceneControl>.Instance().BattleData.SetCustomStar(0,0,0);
			ISingleton<CGameSceneControl>.Instance().BattleData.SetAchievementCustomsStar(0);
			ISingleton<CGameSceneControl>.Instance().BattleData.SetCustomTaskChange(0);
			
			CGameData.Instance().GetWriteGameLogMgr().CreateGuardLog(ISingleton<CGameSceneControl>.Instance().BattleData, true);
			
			CGameData.Instance().UserLife(1);   //扣体力
			CGameData.Instance().SaveTime();
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
			
			ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
			ISingleton<CGameSceneControl>.Instance().EndGame();                                  //销毁当前地图对象及相应数据
			ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);           //关闭当前窗口，并释放其占用的内存
			ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World,EUIWindowID.EN_UIWID_WORLD_PANEL,
				    EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);                    //下载世界选关面板
		}
		else if(RestartButton == SelectButton_)
		{
			ISingleton<CGameSceneControl>.Instance().BattleData.setCustomEndInfo(System.DateTime.Now);
			ISingleton<CGameSceneControl>.Instance().BattleData.SetCustomStar(0,0,0);
			ISingleton<CGameSceneControl>.Instance().BattleData.SetAchievementCustomsStar(0);
			ISingleton<CGameSceneControl>.Instance().BattleData.SetCustomTaskChange(0);
			CGameData.Instance().UserLife(1);   //扣体力
			
			CGameData.Instance().GetWriteGameLogMgr().CreateGuardLog(ISingleton<CGameSceneControl>.Instance().BattleData, true);
			
			CGameData.Instance().SaveTime();
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
			
			ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");	//背景音乐
			// Copies the current tower selection out before EndGame tears down the map data, so
			// the tower-select panel can start from it.
			ISingleton<CSystemSelectTowerDataManager>.Instance().SetSelectTowerList(ISingleton<CGameSceneControl>.Instance().SelectTowerList_);
			ISingleton<CGameSceneControl>.Instance().EndGame();                                  //销毁当前地图对象及相应数据
			ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);           //关闭当前窗口，并释放其占用的内存
			// Passes the level minus one, so level 3 selects item index 2.
			ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(ISingleton<CGameSceneControl>.Instance().SceneData_.Level - 1);
			
			
			ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_Scene,EUIWindowID.EN_UIWID_SCENE_PANEL,
				    EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, true, false);
		}
		else if(ContinueButton == SelectButton_)
		{
			ISingleton<CAudioManager>.Instance().SetBackgroundPause();
			
			BeiYing_.SetActive(true);
			ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_,false);
		}
	}
	
	/// <summary>
	/// One handler serves all three buttons. The real action is deferred to OnTweenEndCallBack,
	/// after the closing animation finishes.
	/// </summary>
	void OnCallBackHandleEvent(GameObject Obj)
	{
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		SelectButton_ = Obj;
		
		TweenEnd();
	}
}
