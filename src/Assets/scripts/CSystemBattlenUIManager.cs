/*
 * Runs the battle screen's HUD: the coin and wave counters, the speed, pause, option, task and
 * new-enemy buttons, the fortress or boss health bar, the limit-time countdown, the task list and
 * the hero skill bar. Start builds the skill items, fills the counters and tasks, and subscribes
 * to Messenger events. OnDestroy unsubscribes them, while the button clicks are hooked and
 * unhooked in OnEnable and OnDisable. A skill is used in three steps: a bar callback freezes time
 * and highlights towers. A later EN_CHOSE_THING_EVENT_UI with CHOSE_SKILL is then handled by
 * OnChoseThingHandleEvent, and IScrollComplete calls the tower's AttackSkill. The local flags
 * isSkillChose_ and isChoseSkill work together with the shared IsChoseSkill_ and
 * IsOnSkillingStatus_ flags on CSceneDataManager to block overlapping clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;
public class CSystemBattlenUIManager : MonoBehaviour,ISkillChoseInterface
{
		
		public GameObject GameSpeedButton;
		public GameObject GamePauseButton;
		public GameObject OptionButton;
		
		public UISprite GameSpeedSprite;
		public UISprite GamePauseSprite;
		public UILabel TotalCoinLabel;//游戏中金额
		public UILabel WaveNumLabel;//游戏中波数
		public GameObject StopMode_;
		
		//点击技能头像界面NPC动画
		public UISprite RoleSprite_;
		public UILabel RoleLabel_;
		public UILabel RoleName_;
		//怪物来袭时NPC动画
		public UISprite NPCSprite_;
		public UILabel NPCLabel_;
		public UILabel NPCName_;
		public GameObject SceneTalkBg_;
		public GameObject ScenetalkObj_;
		public GameObject TipsSKill_;
		public UISprite TipsSkillIcon_;
		public GameObject SkillTips_;
		
		public GameObject LairTalkObj_;//老巢喊话使用
		public GameObject SkillMask_;
		//断点是否在选择技能
		private bool isSkillChose_ = false;
		//断电选择技能ID
		private int ChoseSkillId_ = 0;
		//技能管理器
		public CSystemGameSkillManager ChoseSkillManager;
		//英雄技能列表ID
		private Dictionary<int,CSystemGameSkillItemManager> SkillManagerList = new Dictionary<int, CSystemGameSkillItemManager>();
		//工具技能列表单元
		public GameObject SkillItem_;
		//选择的英雄单位
		private int ChoseSkillItemId_ = -1;
		/// <summary>
		/// Holds a selection index for the skill bar.
		/// </summary>
		private int ChoseSkillIndex_;
		//英雄本身位置
		private Vector3 SkillStarPosition;
		/// <summary>
		/// Set while the icon tween and the delayed skill trigger are running. While it is true,
		/// ClickButtonEvent and both skill callbacks ignore input, and IScrollComplete clears it.
		/// </summary>
		private bool isChoseSkill = false;
		//选择的塔的位置
		private int ChoseTowerIndex_ = 0;
		//选择塔的列表
		private List<CTowerAction> ChoseTowerList_;
		//模式列表
		public List<GameObject> GameMode;
		//老巢进度条
		public UISprite FortressProgressUISprite;
		public UILabel FortressModeLabel;
		public UILabel TimeModeLabel;
		//时间进度条
		public UISprite TimeProgressUISprite;
		/// <summary>
		/// Index 0 is shown while more than 20 seconds remain and index 1 in the last 20 seconds.
		/// Update switches between them, so the array needs at least two entries.
		/// </summary>
		public GameObject[] TimeMode;
		
		//任务入口
		public GameObject TaskButton;
		/// <summary>
		/// Each entry is filled by InitTask from the task data and progress list entry at the same
		/// index.
		/// </summary>
		public CSystemMiniTaskItemManager[] TaskList;
		/// <summary>
		/// Activated by OnBossComeHandleEvent and hidden again when clicked, which also opens the
		/// new-monster panel.
		/// </summary>
		public GameObject BossCome;
		//当前模式
		private ESceneType GameMode_;
		//生命值
		private float InitProgress_;
		
		
		
		// Use this for initialization
		void Start ()
		{
				//技能初始获取信息
				SkillStarPosition=TipsSkillIcon_.transform.localPosition;
				// Starts the top skill manager with the current and maximum energy, no cooldown
				// and the diamond price of a refill. It passes this object so that its clicks come
				// back to ChoseSkillCallBack.
				ChoseSkillManager.SetSkillInfo((int)ISingleton<CGameSceneControl>.Instance().EnergyNumber_,(int)ISingleton<CGameSceneControl>.Instance().MaxEnergyNumber,0,(int)CGlobleConfig.SKILL_HERO_GOLD,this);
				//可以开放的金币
			    Messenger.Broadcast<List<int>>(ESystemEventType.EN_CAN_UPGRADE_EVENT_UI,ISingleton<CObjectDataManager>.Instance().GetListCanUpgradeTower(ISingleton<CSystemBattlenDataManager>.Instance().Gold_));
				// Fills the coin and wave labels once, before any change event can arrive.
				CoinNumberShow(ISingleton<CSystemBattlenDataManager>.Instance().Gold_);
				WaveNumberShow();
				// Must run before any CHOSE_SKILL event, because the handlers index
				// SkillManagerList by a tower's templeteID.
				InitSkillListManager();
				//注册按键自动点击事件
				Messenger.AddListener<GameObject>(EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK,ClickButtonEvent);
				//注册监听
				Messenger.AddListener(ESystemEventType.EN_COIN_NUMBER_CHANGE,OnCoinChangeHandleEvent);
				// Every listener added here is removed in OnDestroy, so the subscriptions last as
				// long as the object does and not just while it is enabled.
				Messenger.AddListener(ESystemEventType.EN_WAVE_NUMBER_CHANGE,OnWaveChangeHandleEvent);
				Messenger.AddListener<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI,OnChoseThingHandleEvent);
				Messenger.AddListener<bool>(ESystemEventType.EN_CHOSE_BIG_SKILL,OnChoseSkillHandleEvent);
				Messenger.AddListener<int,int>(EBossEventType.EN_FORTRESS_HURT_EVNET,OnBossHurtEvent);
				Messenger.AddListener<int,int>(EBossEventType.EN_BOSS_HURT_EVNET,OnBossHurtEvent);
				Messenger.AddListener(ESystemEventType.EN_SINGLE_TASK_NUM_CHANGE,OnTaskSigleNumChangeEvent);
				Messenger.AddListener(ESystemEventType.EN_OVER_BATTLE,OnOverBattleHandleEvent);
				Messenger.AddListener<int,int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE,OnTaskUpdataHandleEvent);
			    Messenger.AddListener(ESystemEventType.EN_NEW_ENEMY_COMMING,OnBossComeHandleEvent);
				//当前模式初始化
				GameMode_=ISingleton<CGameSceneControl>.instance.SceneData_.SceneType;
				
				// Picks the background music and the mode panel. For the fortress and limit-time
				// modes it also resets the progress value to full.
				InitData(GameMode_);
				//初始化任务
				if(ISingleton<CGameSceneControl>.Instance().SceneData_.ID!=0){
			    	// Task rows are only filled when the scene ID is non-zero.
			    	InitTask();
				}
				// Called after InitTask, so the rows show the progress as it was before this
				// analysis.
				ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
				//初始化水晶
				ISingleton<CGameSceneControl>.Instance().InitCrystal();
				// In fortress mode the fortress speaks once at start and again on each wave
				// change.
				if(GameMode_==ESceneType.EN_SCENE_FORTMODE)
					StartCoroutine("LairTalkShow");
				// While the newbie guide is unfinished, the speed and task buttons are registered
				// under guide keys. Until guide step 4 is complete, the task group and the speed,
				// pause and option buttons are hidden.
				if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide){
					ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_speed",GameSpeedButton);
					ISingleton<CUIWindowManager>.Instance().AddGuideObj("game_Task",TaskButton);
					if(!CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4)){
						TaskButton.transform.parent.gameObject.SetActive(false);
						GameSpeedButton.SetActive(false);
						GamePauseButton.SetActive(false);
						OptionButton.SetActive(false);
					}
				}
				// Three seconds of scaled time after start, the data manager is asked to create
				// the arrow action.
				StartCoroutine("PlayArrowEffect");
				
		}
		/// <summary>
		/// WaitForSeconds runs on scaled time, so this delay is longer while the game is slowed and
		/// does not end while Time.timeScale is 0.
		/// </summary>
		IEnumerator PlayArrowEffect(){
			yield return new WaitForSeconds(3);
			ISingleton<CSystemBattlenDataManager>.Instance().CreatArrowAction(true);
		}
		/// <summary>
		/// Rebuilds every task row from the data manager's TaskList_ and progressList_ at the same
		/// index. Both lists must therefore be at least as long as TaskList.
		/// </summary>
		void InitTask(){
			for(int i=0;i<TaskList.Length;i++){
				CSystemMiniTaskItemManager manager=TaskList[i];
				CTaskData data_=ISingleton<CSystemSceneTaskDataManager>.Instance().TaskList_[i];
				CTaskProgress progress_=ISingleton<CSystemSceneTaskDataManager>.Instance().progressList_[i];	
				// Remaining time is the task's complete time minus the seconds since the scene
				// started. For example, a complete time of 60 reached 25 seconds after fStartTime_
				// leaves 35.
				progress_.CurTime=data_.CompleteTime_-(Time.time-(float)(ISingleton<CGameSceneControl>.Instance().fStartTime_));
				//初始化任务
				if(data_.Type==ETaskType.EN_MONEY_NUM){
					// Money tasks show the current count against TaskData1_. Win-scene tasks show
					// the remaining time against the full time. Other tasks show the count against
					// TaskData2_ and pass TaskData1_ as the third value.
					manager.SetInfo(data_.Type,progress_.CurNum_,data_.TaskData1_,0,progress_.CurTime);
 				}else if(data_.Type==ETaskType.EN_WIN_SCENE){
					manager.SetInfo(data_.Type,(int)progress_.CurTime,(int)data_.CompleteTime_,0,progress_.CurTime);
				}else{
					manager.SetInfo(data_.Type,progress_.CurNum_,data_.TaskData2_,data_.TaskData1_,progress_.CurTime);
				}
				// The complete-or-fail state comes from the progress entry's isComplete_ flag.
				manager.SetIsCompleteOrFail(progress_.isComplete_);	
			}
		}
		//监听任务更新
		void OnTaskSigleNumChangeEvent(){
			// Any single task count change redraws all rows and recomputes every row's remaining
			// time.
			InitTask();
		}
		//监听任务发生变化
		void OnTaskUpdataHandleEvent(int index,int kind){
			// Kind 2 turns on a row's effect object, unless the row's background is already the
			// done texture.
			if(kind==2&&!TaskList[index].Bg_.Equals("texture_uigame_DoneBG")){
				TaskList[index].EF_.SetActive(true);
			}
		}
		//BOSS来袭
		void OnBossComeHandleEvent(){
			// The banner's "Hero" sprite is chosen by enemy type. Boss and creep sprites use the
			// ID modulo 100, so an ID of 1203 gives "texture_boss_3" or "texture_enemy_3".
			BossCome.SetActive(true);
			UISprite hero=BossCome.transform.FindChild("Hero").GetComponent<UISprite>();
			CEnemyTemplete data_=ISingleton<CSystemEnemyComeDataManager>.Instance().GetEnemyID();
			//如果是敌方
			if(data_.EnemyType_==EnemyType.TowerBoss){
				hero.spriteName="texture_goods_"+data_.TowerID_+"_0";
			}else if(data_.EnemyType_==EnemyType.EnemyBoss){
				hero.spriteName="texture_boss_"+data_.ID_%100;
			}else if(data_.EnemyType_==EnemyType.Strong_Creeps){
				hero.spriteName="texture_enemy_"+data_.ID_%100;
			}else{
				hero.spriteName="texture_enemy_"+data_.ID_%100;
			}
		}
		//加载游戏场景
		void InitData(ESceneType mode){
			// Known modes show panel (int)mode-1. Any other mode sets key to 1, so SetUIAction(0)
			// shows the first panel.
			int key=(int)mode;
			switch(mode){
					case ESceneType.EN_SCENE_NORMAL:
							ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("normal_bg");
							break;
					case ESceneType.EN_SCENE_FORTMODE:
							ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("fortmode_bg");
							InitProgress_=1;
							break;
					case ESceneType.EN_SCENE_LIMITTIME:
							ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("limittime_bg");
							InitProgress_=1;
							break;
					default:
							key=1;
							break;
			}
			SetUIAction(key-1);
				
		}
		//注册监听
		void OnEnable(){
				// Unity calls OnEnable before Start, so the battle data and the selection flags
				// are reset before Start reads Gold_ and the wave numbers.
				ISingleton<CSystemBattlenDataManager>.Instance().InitData();
				//按键监听
				isSkillChose_=false;
				isChoseSkill=false;
				ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=false;
				UIEventListener.Get (GameSpeedButton).onClick+=ClickButtonEvent;
				UIEventListener.Get (GamePauseButton).onClick+=ClickButtonEvent;
				UIEventListener.Get (OptionButton).onClick+=ClickButtonEvent;
				UIEventListener.Get (SceneTalkBg_).onClick+=ClickButtonEvent;
				UIEventListener.Get (TaskButton).onClick+=ClickButtonEvent;
				UIEventListener.Get (BossCome).onClick+=ClickButtonEvent;
		}
		//消除原生监听
		void OnDisable(){
				// Removes the same handlers OnEnable added, so enabling the object again does not
				// add duplicate click handlers.
				UIEventListener.Get (GameSpeedButton).onClick-=ClickButtonEvent;
				UIEventListener.Get (GamePauseButton).onClick-=ClickButtonEvent;
				UIEventListener.Get (OptionButton).onClick-=ClickButtonEvent;
				UIEventListener.Get (SceneTalkBg_).onClick-=ClickButtonEvent;
				UIEventListener.Get (TaskButton).onClick-=ClickButtonEvent;	
				UIEventListener.Get (BossCome).onClick-=ClickButtonEvent;
		}
		/// <summary>
		/// Receives both real clicks and the newbie-guide callback. Every button is ignored while a
		/// skill is being chosen or played, or while CGlobleConfig.IsCreateTower_ is false.
		/// </summary>
		void ClickButtonEvent(GameObject obj){
				ISingleton<CAudioManager>.Instance().PlayAudio("button");
				if(isChoseSkill||ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_||!CGlobleConfig.IsCreateTower_||ISingleton<CSceneDataManager>.Instance().IsChoseSkill_){
						return ;
				}
				//游戏速度
				if(GameSpeedButton==obj){
						// IsPause records that the game was stopped when the speed button was
						// pressed. The speed is resumed only so that the 1x and 2x toggle can run,
						// and the game is stopped again at the end, keeping the resume sprite.
						bool IsPause=false;
						if(ISingleton<CSystemBattlenDataManager>.Instance().Speed_==0){
							IsPause=true;
							ISingleton<CSystemBattlenDataManager>.Instance().ResumeSpeed();
							StopMode_.SetActive(false);
						}
						if(ISingleton<CSystemBattlenDataManager>.Instance().Speed_==2){
								ISingleton<CSystemBattlenDataManager>.Instance().SetGameSpeedNormal();
								// The sprite shows the multiplier after the toggle: going from 2
								// to normal shows x1, and going from 1 to faster shows x2.
								GameSpeedSprite.spriteName="texture_battle_system_speedup_button_x1";
								GamePauseSprite.spriteName="texture_battle_system_pause_button";
						}else if(ISingleton<CSystemBattlenDataManager>.Instance().Speed_==1){
								ISingleton<CSystemBattlenDataManager>.Instance().SetGameSpeedAdd();
								GameSpeedSprite.spriteName="texture_battle_system_speedup_button_x2";
								GamePauseSprite.spriteName="texture_battle_system_pause_button";
						}
						if(IsPause){
							ISingleton<CSystemBattlenDataManager>.Instance().SetGameSpeedStop();
							GamePauseSprite.spriteName="texture_battle_system_again_small_button";
						}
						return;
				}
				//游戏暂停
				if(GamePauseButton==obj){
					// The background audio is told to pause on every press of this button, whether
					// the game is being stopped or resumed.
					ISingleton<CAudioManager>.Instance().SetBackgroundPause();
						// Toggles between stopped and resumed based on whether Speed_ is 0, and
						// swaps the pause and resume sprites to match.
						if(ISingleton<CSystemBattlenDataManager>.Instance().Speed_!=0){
								ISingleton<CSystemBattlenDataManager>.Instance().SetGameSpeedStop();
						GamePauseSprite.spriteName="texture_battle_system_again_small_button";
						}
						else{
								ISingleton<CSystemBattlenDataManager>.Instance().ResumeSpeed();
						GamePauseSprite.spriteName="texture_battle_system_pause_button";
						}
						return;
				}
				//任务按钮
				else if(TaskButton==obj){
					// During the guide, the task panel stays closed until guide step 4 is
					// complete.
					if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide&&!CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4)){
						return ;
					}
					ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_TASK_PANEL,0);
				}
				//游戏设置
				else if(OptionButton==obj){
						ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_BATTLESETTING_PANEL,0);
						return ;
				}
				//敌方到来
				else if(BossCome==obj){
					BossCome.SetActive(false);
					ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Game,EUIWindowID.EN_UIWID_NEWMONSTER_PANEL,0);
				}
				
		}
		//技能切换事件
		void OnChoseSkillHandleEvent(bool flag){
				// True enters the skill-playing state and shows the mask. False ends it and
				// restarts the cooldown loading on both the chosen hero item and the top manager.
				if(flag){
						ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_=true;
						SkillMask_.SetActive(true);
						return;
				}
				ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_=false;
				// The hero item is looked up by ChoseSkillId_, which is set when a tower's skill
				// is fired. If no item has that key, only the top manager reloads.
				if(SkillManagerList.ContainsKey(ChoseSkillId_)){
					SkillManagerList[ChoseSkillId_].StartLoading();
				}
				ChoseSkillManager.StartLoading();
				isSkillChose_=false;			
			isChoseSkill=false;
				SkillMask_.SetActive(false);
		}
		//货币变化
		void OnCoinChangeHandleEvent(){
			// Refreshes the data manager's coin value from the scene before showing Gold_.
			ISingleton<CSystemBattlenDataManager>.Instance().GetSceneCoin();
				CoinNumberShow(ISingleton<CSystemBattlenDataManager>.Instance().Gold_);
		}
		//波数变化
		void OnWaveChangeHandleEvent(){
			// Refreshes iWaveNum and iMaxWaveNum from the scene before WaveNumberShow reads them.
			ISingleton<CSystemBattlenDataManager>.Instance().GetSceneWave();
				WaveNumberShow();
				if(GameMode_==ESceneType.EN_SCENE_FORTMODE)
					StartCoroutine("LairTalkShow");
		}
		//老巢喊话
		//注册说话,为老巢和BOSS服务
		IEnumerator LairTalkShow(){
				// Places the speech bubble over the fortress. The fortress slot is projected to
				// the screen with the main camera, z is set to 0, and the point is mapped back to
				// world space with the UI camera.
				if(ISingleton<CSceneDataManager>.Instance().FortressAction_!=null){
						Vector3 CurScreenPos_ = Camera.main.WorldToScreenPoint(CGlobleConfig.GetRealPoint(ISingleton<CSceneDataManager>.Instance().FortressAction_.Index_+1,EAnchorType.Center));
						CurScreenPos_.z = 0f;
						Vector3 CurWorldPos_ = UICamera.currentCamera.ScreenToWorldPoint(CurScreenPos_);
						LairTalkObj_.transform.position=CurWorldPos_;
				}
				
				// The bubble is shown only on waves 1, 7 and 12. On wave 7 the text is replaced
				// only while the fortress has at least 90% of its HPMax, so a damaged fortress
				// shows whatever text the label already holds.
				if(ISingleton<CGameSceneControl>.Instance().iWave==1){
						LairTalkObj_.SetActive(true);
						LairTalkObj_.transform.FindChild("Label").GetComponent<UILabel>().text="孩儿们冲啊!";
				}else if(ISingleton<CGameSceneControl>.Instance().iWave==7){
						LairTalkObj_.SetActive(true);
						if(ISingleton<CSceneDataManager>.Instance().FortressAction_!=null&&ISingleton<CSceneDataManager>.Instance().FortressAction_.HP>=ISingleton<CSceneDataManager>.Instance().FortressAction_.HPMax*0.9f){
							LairTalkObj_.transform.FindChild("Label").GetComponent<UILabel>().text="快来打我呀~";
						}
				}else if(ISingleton<CGameSceneControl>.Instance().iWave==12){
						LairTalkObj_.SetActive(true);
						LairTalkObj_.transform.FindChild("Label").GetComponent<UILabel>().text="击败我就赢了哦~";
				}
				// Five seconds later the bubble is hidden. This also runs on waves where it was
				// never shown.
				yield return new WaitForSeconds(5);
				LairTalkObj_.SetActive(false);
		}

		/// <summary>
		/// Only refreshes the hero data in the data manager and updates no label.
		/// </summary>
		void OnHeroChangeHandleEvent(){
				ISingleton<CSystemBattlenDataManager>.Instance().GetSceneHero();
		}
		//通用数字变化
		void CoinNumberShow(int number){
				// Shows the number as plain digits, with no padding.
				TotalCoinLabel.text=number.ToString();
		}
		/// <summary>
		/// Pads each number below 10 with one leading zero. For example, wave 3 of 12 shows
		/// "03/12", and wave 10 of 15 shows "10/15".
		/// </summary>
		void WaveNumberShow(){
				int iCurWaveNum=ISingleton<CSystemBattlenDataManager>.Instance().iWaveNum;
				int iMaxWaveNum=ISingleton<CSystemBattlenDataManager>.Instance().iMaxWaveNum;
				string waveNum=iCurWaveNum.ToString();
				if(iCurWaveNum<10)
						waveNum="0"+iCurWaveNum;
				string maxWaveNum=iMaxWaveNum.ToString();
				if(iMaxWaveNum<10)
						maxWaveNum="0"+iMaxWaveNum;
				WaveNumLabel.text=waveNum+"/"+maxWaveNum;
		}
		//当点击退后恢复游戏
		void OnDialogGoldClickHandleEvent (int index)
		{
				// This is the delegate for the "not enough diamonds" dialog. Button index 1 opens
				// the shop, and any other button resumes the game that the dialog froze.
				if (index == 1) {
						ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
						Logger.i("进入商城界面");
				}else {
						ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
				}
		}
		/// <summary>
		/// Handles clicks on map objects. CHOSE_SKILL fires or buys a tower skill, UPGRADE_TOWER
		/// clears the selection and sets the top manager's cooldown, and any other type cancels the
		/// selection. The cancel steps are repeated in several branches: clear the flags, restore
		/// every tower's layer, reset the ready skill, and hide the tips and the mask.
		/// </summary>
		void OnChoseThingHandleEvent(SChoseType chose_type){
				//点击技能
				if(chose_type.type==EGameChoseType.CHOSE_SKILL){
					
						// Ignored while the top manager is loading, while a skill is playing, or
						// before the game has started.
						if(ChoseSkillManager.isLoading()||ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_||!CGlobleConfig.isStartGame_){
								return ;
						}
						//能量为空时使用钻石
						if((int)ISingleton<CGameSceneControl>.Instance().EnergyNumber_==0){
				              //如果钻石不够
								if(CGameData.Instance().GetAllDiamond()<(int)CGlobleConfig.SKILL_HERO_GOLD){
				                                       
			                             // With no energy and too few diamonds, time is frozen and
			                             // a two-button dialog is shown.
			                             // OnDialogGoldClickHandleEvent later opens the shop or
			                             // resumes the game.
			                             Time.timeScale=0;
		                                 CSimpleDialog dialog=ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform,EDialogType.EN_DIALOG_TYPE_TIPS);
	                                     dialog.ShowDialog("钻石不足,是否购买？","提示");
	                                     dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
	                                     dialog.delegate_=OnDialogGoldClickHandleEvent;
	                                     dialog.DestoryOnClick(true);
										 return ;
								}else{
										// A ChoseSkillItemId_ of -1 means no hero item is
										// selected. In that case one energy is bought for this
										// tower and the choice is replayed.
										if(ChoseSkillItemId_==-1){
						
												ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
												// The diamond cost is split in two. CoustDiamond's
												// return value goes to AddCostFreeYuanBao and the
												// rest goes to AddCostYuanBao. For example, a price
												// of 10 with a return of 4 records 6 and 4.
												int isCoust=CGameData.Instance().CoustDiamond((int)CGlobleConfig.SKILL_HERO_GOLD);
												ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao((int)CGlobleConfig.SKILL_HERO_GOLD-isCoust);
												ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(isCoust);
												ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1,false);
												//消费钻石
												Vector3 pos=CGlobleConfig.GetRealPoint(chose_type.index,true);
												// Sends the negative price and the tower's point so
												// that a cost drop can be shown there.
												Messenger.Broadcast<int,Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT,-(int)CGlobleConfig.SKILL_HERO_GOLD,pos);
												// Selects this tower's template, so that the
												// replayed event matches it as the chosen item.
												CTowerAction action=ISingleton<CObjectDataManager>.Instance().GetActionByIndex(chose_type.index);
												if(action!=null){
														ChoseSkillItemId_=(action.Data.templeteID);
												}
												int index=chose_type.index;
												SChoseType type;
												type.type=EGameChoseType.CHOSE_SKILL;
												type.index=index;
												type.pos=new Vector3(0,0,0);
												type.obj=null;
												// Sends the same choice again, with a zero position
												// and no object, so this handler runs once more
												// after the energy has been added.
												Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI,type);
										}else{
												// A hero item is already selected. Clicking a tower
												// of the same template buys energy and replays the
												// choice, and clicking any other tower cancels the
												// selection.
												CTowerAction action=ISingleton<CObjectDataManager>.Instance().GetActionByIndex(chose_type.index);
												if(action.Data.templeteID==ChoseSkillItemId_){
														ChoseSkillItemId_=-1;
														ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
														// In this branch, diamonds are charged and recorded
														// only when the scene ID is non-zero. The energy is
														// added and the drop is broadcast in every scene.
														if(ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID!=0){
															int isCoust=CGameData.Instance().CoustDiamond((int)CGlobleConfig.SKILL_HERO_GOLD);
															ISingleton<CGameSceneControl>.Instance().BattleData.AddCostFreeYuanBao(isCoust);
															ISingleton<CGameSceneControl>.Instance().BattleData.AddCostYuanBao((int)CGlobleConfig.SKILL_HERO_GOLD-isCoust);
														}
														ISingleton<CGameSceneControl>.Instance().AddEnergyNum(1,false);
														//消费钻石
														Vector3 pos=CGlobleConfig.GetRealPoint(chose_type.index,true);
														Messenger.Broadcast<int,Vector3>(ENatureEventType.EN_BUY_SKILL_DROPOUT,-(int)CGlobleConfig.SKILL_HERO_GOLD,pos);
														int index=chose_type.index;
														SChoseType type;
														type.type=EGameChoseType.CHOSE_SKILL;
														type.index=index;
														type.pos=new Vector3(0,0,0);
														type.obj=null;
														Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI,type);
							
												}else{
														ChoseSkillItemId_=-1;
														ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
														// If a skill is already playing, the game is resumed
														// and the selection is cleared, but the layers and
														// the mask are left as they are.
														if(ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_){
																return ;
														}
														isSkillChose_=false;
														ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=false;
														ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_=false;
														ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
														for(int i=0;i<ChoseTowerList_.Count;i++){
																ChoseTowerList_[i].ResumeLayer();
														}
														ISingleton<CObjectDataManager>.Instance().ResumeReadySkill();
														SkillTips_.SetActive(false);
														SkillMask_.SetActive(false);
												}
										}
										
					
								}
						}else{
							// Energy is available. If this tower's template item is still loading,
							// the click is ignored. The lookup needs the tower's templeteID to be
							// a key in SkillManagerList, or the indexer throws.
							CTowerAction action=ISingleton<CObjectDataManager>.Instance().GetActionByIndex(chose_type.index);
							if(SkillManagerList[action.Data.templeteID].isLoading()){
								return ;	
							}
							// The skill fires when no item was selected or when the clicked tower
							// matches the selected item. A tower of any other template cancels
							// instead.
							if(action.Data.templeteID==ChoseSkillItemId_||ChoseSkillItemId_==-1){
								ChoseSkillItemId_=-1;

								ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
								// The tower index is stored here because IScrollComplete uses it
								// to find the tower whose skill to fire.
								ChoseTowerIndex_=chose_type.index;
								
								ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
								for(int i=0;i<ChoseTowerList_.Count;i++){
										ChoseTowerList_[i].ResumeLayer();
								}
								SkillTips_.SetActive(false);
								CTowerAction action_=ISingleton<CObjectDataManager>.Instance().GetActionByIndex(chose_type.index);
								ChoseSkillId_=action_.Data.GetTemplete().ID_;
								//消耗道具
								ISingleton<CGameSceneControl>.Instance().BattleData.UseSkillTower(ChoseSkillId_);
								ISingleton<CAudioManager>.Instance().SetBackgroundOpen();
							    // Firing a skill always unpauses. The sprites are then set to show
							    // the current multiplier, not to toggle it.
							    if(ISingleton<CSystemBattlenDataManager>.Instance().Speed_==0){
									StopMode_.SetActive(false);
									ISingleton<CSystemBattlenDataManager>.Instance().ResumeSpeed();
								}
								if(ISingleton<CSystemBattlenDataManager>.Instance().Speed_==2){
								
									GameSpeedSprite.spriteName="texture_battle_system_speedup_button_x2";
								GamePauseSprite.spriteName="texture_battle_system_pause_button";
								
								}else if(ISingleton<CSystemBattlenDataManager>.Instance().Speed_==1){
									GameSpeedSprite.spriteName="texture_battle_system_speedup_button_x1";
								GamePauseSprite.spriteName="texture_battle_system_pause_button";
								}
								// The skill is fired by the coroutine after its short delay, not
								// directly here.
								StartCoroutine(IScrollComplete());
								
								return ;
							}else{
								ChoseSkillItemId_=-1;
								
								ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
								// Same cancel path as above: if a skill is playing, only the
								// selection is cleared and the game resumed.
								if(ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_){
										return ;
								}
								isSkillChose_=false;
								ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=false;
								ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_=false;
								ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
								for(int i=0;i<ChoseTowerList_.Count;i++){
										ChoseTowerList_[i].ResumeLayer();
								}
								ISingleton<CObjectDataManager>.Instance().ResumeReadySkill();
								SkillTips_.SetActive(false);
								SkillMask_.SetActive(false);
							}
						}
				}
				//升级塔
				else if(chose_type.type==EGameChoseType.UPGRADE_TOWER){
						// Upgrading clears the item selection first. If a skill is playing,
						// nothing else happens.
						ChoseSkillItemId_=-1;
					
						if(ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_){
								return ;
						}
						isSkillChose_=false;
						ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=false;
						ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_=false;
						ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
						for(int i=0;i<ChoseTowerList_.Count;i++){
								ChoseTowerList_[i].ResumeLayer();
						}
						SkillTips_.SetActive(false);
						SkillMask_.SetActive(false);
						CTowerAction action=ISingleton<CObjectDataManager>.Instance().GetActionByIndex(chose_type.index);
						if(action!=null){
							// Gives the top manager a cooldown of 0 in scene 0, or the template's
							// CoolTime_ otherwise, together with the template's entry in
							// TowerSkillTimeList. That list must contain the tower's templeteID.
							if(ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID==0){
								ChoseSkillManager.SetSkillCollTime(0,ISingleton<CGameSceneControl>.Instance().TowerSkillTimeList[action.Data.templeteID]);
							}else{
								ChoseSkillManager.SetSkillCollTime(action.Data.GetTemplete().CoolTime_,ISingleton<CGameSceneControl>.Instance().TowerSkillTimeList[action.Data.templeteID]);
							}
							
						}
				}
				//什么也不做
				else{
						// Any other choice type cancels skill selection in the same way as the
						// CHOSE_SKILL cancel branches.
						ChoseSkillItemId_=-1;
				
						ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
						if(ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_){
								return ;
						}
						isSkillChose_=false;
						ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=false;
						ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_=false;
						ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
						for(int i=0;i<ChoseTowerList_.Count;i++){
								ChoseTowerList_[i].ResumeLayer();
						}
						ISingleton<CObjectDataManager>.Instance().ResumeReadySkill();
						SkillTips_.SetActive(false);
						SkillMask_.SetActive(false);
				}
		}
		//点击顶部英雄技能栏
		public void ChoseSkillCallBack(CSystemGameSkillManager manager){
			
			// Called by the top skill bar. Every blocking state is rejected, including a paused
			// game (Speed_ 0) and a selection that is already open.
			if(isChoseSkill||ISingleton<CSystemBattlenDataManager>.Instance().Speed_==0||ChoseSkillManager.isLoading()||ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_||ISingleton<CSceneDataManager>.Instance().IsChoseSkill_||!CGlobleConfig.isStartGame_){
					return ;
			}
			// A second call closes the selection: all towers go back to their normal layer, and
			// the tips and the mask are hidden.
			if(isSkillChose_){
				if(ChoseSkillManager!=null){
					ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
					for(int i=0;i<ChoseTowerList_.Count;i++){
							ChoseTowerList_[i].ResumeLayer();
					}
				}
				ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=false;
				SkillTips_.SetActive(false);
				SkillMask_.SetActive(false);
				isSkillChose_=false;
			}else{
				// Collects the SkillId of every hero item that is not loading. All towers of those
				// templates are then raised to the ready layer, so any ready hero can be picked.
				List<int> sameTowerList=new List<int>();
				//一样的英雄
				foreach(KeyValuePair<int,CSystemGameSkillItemManager> key in SkillManagerList){
					if(key.Value.isLoading()){
						continue;	
					}
					sameTowerList.Add(key.Value.SkillId);
				}
				for(int i=0;i<sameTowerList.Count;i++){
					List<CTowerAction> towerList=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonListByTemepleteID(sameTowerList[i]);
					for(int j=0;j<towerList.Count;j++){
						towerList[j].ReadSkillToSetLayer();
					}
				}
				// Time is frozen while the player chooses. It is resumed later through ResumeGame
				// in OnChoseThingHandleEvent or ChoseSkillItemCallBack.
				Time.timeScale=0;
				ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=true;
				SkillTips_.SetActive(true);
				
				isSkillChose_=true;
				SkillMask_.SetActive(true);
			}
		}
		//技能项
		public void ChoseSkillItemCallBack(CSystemGameSkillItemManager manager){

			// Same guard as ChoseSkillCallBack. This is the callback for a single hero item in the
			// bar.
			if(isChoseSkill||ISingleton<CSystemBattlenDataManager>.Instance().Speed_==0||ChoseSkillManager.isLoading()||ISingleton<CSceneDataManager>.Instance().IsOnSkillingStatus_||ISingleton<CSceneDataManager>.Instance().IsChoseSkill_||!CGlobleConfig.isStartGame_){
					return ;
			}
			
			
			// If a selection is open, the game is resumed and only the towers of this item's
			// template are restored.
			if(isSkillChose_){
				ChoseSkillItemId_=-1;
				
				ISingleton<CSystemBattlenDataManager>.Instance().ResumeGame();
				if(ChoseSkillManager!=null){
					ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonListByTemepleteID(manager.SkillId);
					for(int i=0;i<ChoseTowerList_.Count;i++){
							ChoseTowerList_[i].ResumeLayer();
					}
				}
				ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=false;
				SkillTips_.SetActive(false);
				SkillMask_.SetActive(false);
				isSkillChose_=false;
			}else{
				// Remembers the item, so that OnChoseThingHandleEvent fires only for towers of
				// this template.
				ChoseSkillItemId_=manager.SkillId;
				Time.timeScale=0;
				ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=true;
				SkillTips_.SetActive(true);
				isSkillChose_=true;
				SkillMask_.SetActive(true);
				// Only towers of this item's template are raised to the ready layer.
				ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonListByTemepleteID(manager.SkillId);
				for(int i=0;i<ChoseTowerList_.Count;i++){
						ChoseTowerList_[i].ReadSkillToSetLayer();
				}
			}
		}
			//技能栏选择进退动画
		public void OnSkillChosePositionHandleEvent(Vector3 pos){
				// Closes an open selection and runs the delayed fire step. The pos argument is not
				// read.
				if(isSkillChose_){
					isSkillChose_=false;
			        SkillTips_.SetActive(false);
						StartCoroutine(IScrollComplete());
				}
		}

		//移动技能栏
		private void ScrollSkillIcon_(){

				// Blocks input while the icon animates. It starts at the position saved in Start,
				// moves to (0,-307,0) over 0.3 seconds, and the game is stopped during the move.
				isChoseSkill=true;
				TipsSKill_.SetActive(true);
				TipsSkillIcon_.spriteName="texture_skill_30101";
				TipsSkillIcon_.gameObject.transform.localPosition=SkillStarPosition;
				TweenPosition tp=TweenPosition.Begin(TipsSkillIcon_.gameObject,0.3f,new Vector3(0,-307,0));
			    // NGUI calls the method named in callWhenFinished on eventReceiver, so renaming
			    // OnSKillComplete or OnScrollComplete breaks the animation chain.
			    tp.eventReceiver=gameObject;
				tp.callWhenFinished="OnSKillComplete";
				if(ISingleton<CSystemBattlenDataManager>.Instance().Speed_!=0){
					ISingleton<CSystemBattlenDataManager>.Instance().SetGameSpeedStop();
				}
		}
		/// <summary>
		/// Second step of the chain: scales the icon back to one over 0.6 seconds, then calls
		/// OnScrollComplete.
		/// </summary>
		void OnSKillComplete(){
			    TweenScale ts=TweenScale.Begin(TipsSkillIcon_.gameObject,0.6f,Vector3.one);
		        ts.eventReceiver=gameObject;
		        ts.callWhenFinished="OnScrollComplete";
		}
		/// <summary>
		/// Last step of the chain: restores the game speed, then fires the skill through
		/// IScrollComplete.
		/// </summary>
		void OnScrollComplete(){
			ISingleton<CSystemBattlenDataManager>.Instance().ResumeSpeed();
			StartCoroutine(IScrollComplete());
		}
		IEnumerator IScrollComplete(){
			// A 0.1 second wait in scaled time, which cannot end while Time.timeScale is 0.
			yield return new WaitForSeconds(0.1f);
				isChoseSkill=false;
				TipsSKill_.SetActive(false);
				isSkillChose_=false;
				ISingleton<CSceneDataManager>.Instance().IsChoseSkill_=false;
			
				// The tower at ChoseTowerIndex_ is looked up when the wait ends. If no tower is
				// there, the flags are cleared and nothing fires.
				CTowerAction action=ISingleton<CObjectDataManager>.Instance().GetActionByIndex(ChoseTowerIndex_);
				if(action!=null){
						ChoseSkillId_=action.Data.GetTemplete().ID_;
				
						// Each template ID from 1 to 25 is cast to its own tower class before
						// AttackSkill is called. The tower's object must really be that class, or
						// the cast throws. Any other ID fires nothing.
						if(ChoseSkillId_==2){
								CLongMaTowerAction longma=(CLongMaTowerAction)action;
								longma.AttackSkill();
						}else if(ChoseSkillId_==1){
								CWuKongTowerAction wukong=(CWuKongTowerAction)action;
								wukong.AttackSkill();
						}else if(ChoseSkillId_==3){
							CBaJieTowerAction bajie=(CBaJieTowerAction)action;
								bajie.AttackSkill();
						}else if(ChoseSkillId_==4){
								CShaHeShangTowerAction shaheshang=(CShaHeShangTowerAction)action;
								shaheshang.AttackSkill();
						}else if(ChoseSkillId_==5){
								CHuangPaoTowerAction heixiong=(CHuangPaoTowerAction)action;
								heixiong.AttackSkill();
						}else if(ChoseSkillId_==6){
							CWenShuTowerAction tower=(CWenShuTowerAction)action;
								tower.AttackSkill();
						}else if(ChoseSkillId_==7){
								CZhiZhuTowerAction zhizhu=(CZhiZhuTowerAction)action;
								zhizhu.AttackSkill();
						}else if(ChoseSkillId_==8){
								CTaiBaiTowerAction taibai=(CTaiBaiTowerAction)action;
								taibai.AttackSkill();
						}else if(ChoseSkillId_==9){
							CJinYinTowerAction jinyin=(CJinYinTowerAction)action;
								jinyin.AttackSkill();
						}else if(ChoseSkillId_==10){
								CHeiXiongJingTowerAction honghaier=(CHeiXiongJingTowerAction)action;
								honghaier.AttackSkill();
						}else if(ChoseSkillId_==11){
							CBaiGuTowerAction tower=(CBaiGuTowerAction)action;
								tower.AttackSkill();
						}else if(ChoseSkillId_==12){
							CHongHaiErTowerAction tower=(CHongHaiErTowerAction)action;
								tower.AttackSkill();
						}else if(ChoseSkillId_==13){
							CTuDiGongTowerAction tower=(CTuDiGongTowerAction)action;
								tower.AttackSkill();
						}else if(ChoseSkillId_==14){
							CMiLeFoTowerAction tower=(CMiLeFoTowerAction)action;
								tower.AttackSkill();
						}else if(ChoseSkillId_==15){
							CCaiShenTowerAction tower=(CCaiShenTowerAction)action;
								tower.AttackSkill();
						}else if(ChoseSkillId_==16){
							CKongQueTowerAction tower=(CKongQueTowerAction)action;
								tower.AttackSkill();
						}else if(ChoseSkillId_==17){
								CTieShanTowerAction change=(CTieShanTowerAction)action;
								change.AttackSkill();
						}else if(ChoseSkillId_==18){
							CDaPengTowerAction tower=(CDaPengTowerAction)action;
								tower.AttackSkill();
						}else if(ChoseSkillId_==19){
								CHuLiJingTowerAction hulijing=(CHuLiJingTowerAction)action;
								hulijing.AttackSkill();
						}else if(ChoseSkillId_==20){
								CNeZhaTowerActioncs nezha=(CNeZhaTowerActioncs)action;
								nezha.AttackSkill();
						}else if(ChoseSkillId_==24){
								CChangETowerAction change=(CChangETowerAction)action;
								change.AttackSkill();
						}else if(ChoseSkillId_==22){
								CLeiZhenZiTowerAction change=(CLeiZhenZiTowerAction)action;
								change.AttackSkill();
						}else if(ChoseSkillId_==21){
								CNiuMoWangTowerAction change=(CNiuMoWangTowerAction)action;
								change.AttackSkill();
						}else if(ChoseSkillId_==25){
								CGuanYinTowerAction change=(CGuanYinTowerAction)action;
								change.AttackSkill();
						}else if(ChoseSkillId_==23){
								CErLangShenTowerAction change=(CErLangShenTowerAction)action;
								change.AttackSkill();
						}
				}
		}

		/// <summary>
		/// Removes every Messenger listener added in Start. Each removal must use the same generic
		/// signature that was used to add it.
		/// </summary>
		void OnDestroy(){
				Messenger.RemoveListener<GameObject>(EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK,ClickButtonEvent);
				Messenger.RemoveListener(ESystemEventType.EN_OVER_BATTLE,OnOverBattleHandleEvent);
				Messenger.RemoveListener(ESystemEventType.EN_COIN_NUMBER_CHANGE,OnCoinChangeHandleEvent);
				Messenger.RemoveListener(ESystemEventType.EN_WAVE_NUMBER_CHANGE,OnWaveChangeHandleEvent);
				Messenger.RemoveListener<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI,OnChoseThingHandleEvent);
				Messenger.RemoveListener<bool>(ESystemEventType.EN_CHOSE_BIG_SKILL,OnChoseSkillHandleEvent);
				Messenger.RemoveListener<int,int>(EBossEventType.EN_FORTRESS_HURT_EVNET,OnBossHurtEvent);
				Messenger.RemoveListener<int,int>(EBossEventType.EN_BOSS_HURT_EVNET,OnBossHurtEvent);
				Messenger.RemoveListener(ESystemEventType.EN_SINGLE_TASK_NUM_CHANGE,OnTaskSigleNumChangeEvent);
				Messenger.RemoveListener<int,int>(ESystemEventType.EN_TASK_COMPLETE_CHANGE,OnTaskUpdataHandleEvent);
				Messenger.RemoveListener(ESystemEventType.EN_NEW_ENEMY_COMMING,OnBossComeHandleEvent);
		}
		//设置场景图标
		private void SetUIAction(int mode){
				// Shows only the panel whose index equals mode. A mode of -1 or one past the end
				// hides every panel.
				for(int i=0;i<GameMode.Count;i++){
						GameMode[i].SetActive(i==mode);
				}
		}
		//老巢和boss血条变化
		private void SceneProgressUpdata(float progress){
				// Fills the bar with the given ratio and shows it as a truncated percentage. For
				// example, 0.456 fills 45.6% and shows "45%".
				InitProgress_=progress;
				FortressProgressUISprite.fillAmount=InitProgress_;
				int progress_=(int)(InitProgress_*100);
				FortressModeLabel.text=progress_+"%";
		}
		//监听老巢受伤
		private void OnBossHurtEvent(int MaxBlood,int curblood){
				// Negative health is clamped to 0, so the bar stops at empty. For example, -5 of
				// 200 shows "0%".
				if(curblood<0)
						curblood=0;
				SceneProgressUpdata((float)curblood/(float)MaxBlood);
		}
		//游戏结束事件
		private void OnOverBattleHandleEvent(){
				// At the end of a battle the skill tips and mask are hidden and every tower is
				// restored, whatever selection was open.
				SkillTips_.SetActive(false);
				SkillMask_.SetActive(false);
				ChoseTowerList_=ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
				for(int i=0;i<ChoseTowerList_.Count;i++){
						ChoseTowerList_[i].ResumeLayer();
				}
				ISingleton<CObjectDataManager>.Instance().ResumeReadySkill();
		}
		
		/// <summary>
		/// Makes one copy of the SkillItem_ template for each entry in TowerSkillTimeList, under
		/// the template's own parent.
		/// </summary>
		private void InitSkillListManager(){
			int i=0;
			// The copies are named 0, 1, 2 and so on, in the dictionary's enumeration order.
			foreach(KeyValuePair<int,float> key in ISingleton<CGameSceneControl>.Instance().TowerSkillTimeList){
				GameObject obj=Instantiate(SkillItem_) as GameObject;
				obj.name=i+"";
				obj.SetActive(true);
				obj.transform.parent=SkillItem_.transform.parent;
				obj.transform.localScale=Vector3.one;
				CSystemGameSkillItemManager manager=obj.GetComponent<CSystemGameSkillItemManager>();
				CTowerTemplete data=ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(key.Key);
				// In scene 0 the items start with no cooldown. Otherwise each uses the CoolTime_
				// of the template found by the item ID.
				if(ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID==0)
					manager.SetSkillInfo(key.Key,(int)ISingleton<CGameSceneControl>.Instance().EnergyNumber_,0,(int)CGlobleConfig.SKILL_HERO_GOLD,this);
				else
					manager.SetSkillInfo(key.Key,(int)ISingleton<CGameSceneControl>.Instance().EnergyNumber_,data.CoolTime_,(int)CGlobleConfig.SKILL_HERO_GOLD,this);
				// The keys come from a dictionary, so Add never meets a duplicate key here.
				SkillManagerList.Add(key.Key,manager);
				i++;
			}
			// The grid lays out the new copies only when Reposition is called, so this runs after
			// the loop.
			SkillItem_.transform.parent.GetComponent<UIGrid>().Reposition();
		}
		/// <summary>
		/// Drives the countdown only in limit-time mode, after the game has started, and while the
		/// recover panel is closed.
		/// </summary>
		void Update(){
			if(GameMode_==ESceneType.EN_SCENE_LIMITTIME){
				if(CGlobleConfig.isStartGame_){
					//当游戏模式是时间模式时
					if(!ISingleton<CGameSceneControl>.Instance().IsOpenRecoverPanel_){
						//如果时间到了
						if(ISingleton<CGameSceneControl>.Instance().SceneData_.LimitTime_+(float)ISingleton<CGameSceneControl>.Instance().fStartTime_-Time.time<-0.5f){
							// Remaining time is the limit plus the start time minus Time.time. The
							// battle is lost once this drops below -0.5 seconds, and Update
							// returns so the label is not redrawn.
							ISingleton<CGameSceneControl>.Instance().OverBattle(false);
							return ;
						}else{
							//实时剩余时间
							TimeModeLabel.text=(ISingleton<CGameSceneControl>.Instance().SceneData_.LimitTime_+(float)ISingleton<CGameSceneControl>.Instance().fStartTime_-Time.time).ToString("0")+"";
							// In the last 20 seconds the bar shows the remaining fraction of 20.
							// For example, 15 seconds left gives a fill of 0.75, and the "EF"
							// child moves to 0.75 of the sprite's width.
							if(ISingleton<CGameSceneControl>.Instance().SceneData_.LimitTime_+(float)ISingleton<CGameSceneControl>.Instance().fStartTime_-Time.time<=20){
								TimeMode[0].SetActive(false);
								TimeMode[1].SetActive(true);
								TimeProgressUISprite.fillAmount=(ISingleton<CGameSceneControl>.Instance().SceneData_.LimitTime_+(float)ISingleton<CGameSceneControl>.Instance().fStartTime_-Time.time)/20;
								TimeProgressUISprite.transform.FindChild("EF").localPosition=new Vector3(TimeProgressUISprite.localSize.x*TimeProgressUISprite.fillAmount,0,0);
							}else{
								// With more than 20 seconds left, the plain timer is shown and the
								// bar is hidden.
								TimeMode[0].SetActive(true);
								TimeMode[1].SetActive(false);
							}
							
						}
					}
				}
				

			}
		}
}
