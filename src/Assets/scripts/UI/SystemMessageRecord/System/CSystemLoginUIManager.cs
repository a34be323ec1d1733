/*
 * Drives the login screen: it picks a login path at start-up, shows or hides the login buttons to
 * match the login state, and reacts to login, logout, check, log-upload and scene-data events
 * broadcast through Messenger. Pressing the enter-game button starts an integrity check when a
 * network is available. The app's MD5 is either taken from CGlobleConfig.AppMd5 or recomputed on a
 * worker thread by getMD5. Update then starts the GetMd5Url coroutine, which downloads a
 * channel/version/MD5 list, records the result in CGlobleConfig and PlayerPrefs, and calls
 * EnterWorldScene. Every listener added in Start is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using ProtoBuf;
using System.Collections.Generic;
using System;
using NtUniSdk.Unity3d;
using Calratec;
using LitJson;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.InteropServices;

public class CSystemLoginUIManager : CBaseWindow
{
	public GameObject EnterYouKeGameButton_;
	public GameObject EnterYiXinGameButton_;
	
	public GameObject EnterGameButton_;
	public GameObject ReturnLoginButton_;

	public GameObject CustomerService;

	public GameObject UserAgreementButton_;
	public GameObject SettingButton_;
	public GameObject HelpButton_;

	/// <summary>
	/// Last index handled by OnDialogCallBack; starting at -1 means the first real index is never
	/// ignored.
	/// </summary>
	private int ClickIndex_ = -1;

	/// <summary>
	/// Guards OnGetSceneDataHandleEvent so its login set-up runs once per login; LogOut and
	/// LoginOutCallBack clear it.
	/// </summary>
	bool IsGetInfoComplete_ = false;

	/// <summary>
	/// One-shot guard for EnterWorldScene; only Start resets it, so the world or guide scene is
	/// entered at most once per lifetime of this window.
	/// </summary>
	bool IsGotoEnterGame = false;

	/// <summary>
	/// If CSystemLoginDataManager already reports IsEnterGame_, the screen goes straight to the
	/// logged-in layout; otherwise it shows the logged-out layout and starts a login at once. A
	/// non-zero GotoLogin() result selects ZenvaLorLogin, and zero selects YouKeLogin.
	/// </summary>
	void Start()
	{
		IsGotoEnterGame = false;
		IsGetComplteMd5 = false;
		UserAgreementButton_.SetActive(false);
		UIEventListener.Get(this.EnterYouKeGameButton_).onPress += this.OnButtonPressCallBack;
		UIEventListener.Get(this.EnterYiXinGameButton_).onPress += this.OnButtonPressCallBack;

		UIEventListener.Get(this.EnterYouKeGameButton_).onClick += this.OnButtonCallBack;
		UIEventListener.Get(this.EnterYiXinGameButton_).onClick += this.OnButtonCallBack;
		UIEventListener.Get(this.EnterGameButton_).onClick +=OnButtonCallBack;
		UIEventListener.Get(this.ReturnLoginButton_).onClick +=OnButtonCallBack;
		UIEventListener.Get(this.SettingButton_).onClick +=OnButtonCallBack;
		UIEventListener.Get(this.HelpButton_).onClick +=OnButtonCallBack;
		UIEventListener.Get(this.UserAgreementButton_).onClick +=OnButtonCallBack;
		UIEventListener.Get(this.CustomerService).onClick +=OnButtonCallBack;

		// Each subscription here has a matching RemoveListener in OnDestroy; add or remove them in
		// pairs, or a destroyed window keeps receiving events.
		Messenger.AddListener(LonginDoneCallBack, ESystemEventType.EN_USER_LOGIN_DONE);
		Messenger.AddListener(LoginOutCallBack, ESystemEventType.EN_USER_LOGOUT_DONE);
		Messenger.AddListener(OnCheckLoginCompleteCallBack, ESystemEventType.EN_USER_CHECK_DONE);
		Messenger.AddListener(OnUserYouKeToLoginCallBack, ESystemEventType.EN_USER_YOUKE_TO_LOGIN);

		Messenger.AddListener(OnGetRecordHandleEvent, ESystemEventType.EN_GET_RECORD_COMPLETE);
		Messenger.AddListener(OnGetSceneDataHandleEvent, ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
		Messenger.AddListener(OnLogUploadHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
		Messenger.AddListener(OnGoToStartGameHandleEvent, ESystemEventType.EN_GOTO_START_GAME);
		Messenger.AddListener(this.LogOut, EUIEventType.EN_UI_SETTING_ACCOUNTS);
		Messenger.AddListener(OnGetNoOrderListHandleEvent, ESystemEventType.EN_ORDER_GET_LIST);
		Messenger.AddListener<string>(OnGetKeFuTokenHandleEvent, ESystemEventType.EN_GET_PLAYER_KEFU_TOKEN);

		ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_NEWBIEGUIDE_PANEL, 100);

		ISingleton<CAudioManager>.Instance().PlayBackgroundAudio("logo_bg");
		if (ISingleton<CSystemLoginDataManager>.Instance().IsEnterGame_)
        { 
			ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = true;
			CGameData.Instance().SaveTime();
            LoginIn();
        }
        else
        {
			LogOut();
			if(CNetWorkManager.GetInstance().IsHaveNetWork())
			{
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_UPDATE_PANEL);
			}

			EnterYouKeGameButton_.SetActive(false);
			EnterYiXinGameButton_.SetActive(false);

			if(ISingleton<CSystemLoginDataManager>.Instance().GotoLogin() != 0)
			{
				ISingleton<CSystemLoginDataManager>.Instance().ZenvaLorLogin();
			}
			else
			{
				ISingleton<CSystemLoginDataManager>.Instance().YouKeLogin();
			}
        }
	}


	/// <summary>
	/// On iOS, "__Internal" binds to a native function linked into the app binary; it is only
	/// called when running on RuntimePlatform.IPhonePlayer.
	/// </summary>
	[DllImport("__Internal")] 
	private static extern void GoToKeFu(string token);


	void OnDestroy()
	{
		UIEventListener.Get(this.EnterYouKeGameButton_).onPress -= this.OnButtonPressCallBack;
		UIEventListener.Get(this.EnterYiXinGameButton_).onPress -= this.OnButtonPressCallBack;
		UIEventListener.Get(this.CustomerService).onClick -= OnButtonCallBack;
		UIEventListener.Get(this.EnterYouKeGameButton_).onClick -= this.OnButtonCallBack;
		UIEventListener.Get(this.EnterYiXinGameButton_).onClick -= this.OnButtonCallBack;
		UIEventListener.Get(this.EnterGameButton_).onClick -=OnButtonCallBack;
		UIEventListener.Get(this.ReturnLoginButton_).onClick -=OnButtonCallBack;
		UIEventListener.Get(this.SettingButton_).onClick -=OnButtonCallBack;
		UIEventListener.Get(this.HelpButton_).onClick -=OnButtonCallBack;
		UIEventListener.Get(this.UserAgreementButton_).onClick -=OnButtonCallBack;
		
		Messenger.RemoveListener(LonginDoneCallBack, ESystemEventType.EN_USER_LOGIN_DONE);
		Messenger.RemoveListener(LoginOutCallBack, ESystemEventType.EN_USER_LOGOUT_DONE);
		Messenger.RemoveListener(OnCheckLoginCompleteCallBack, ESystemEventType.EN_USER_CHECK_DONE);
		Messenger.RemoveListener(OnUserYouKeToLoginCallBack, ESystemEventType.EN_USER_YOUKE_TO_LOGIN);
		
		Messenger.RemoveListener(OnGetRecordHandleEvent, ESystemEventType.EN_GET_RECORD_COMPLETE);
		Messenger.RemoveListener(OnGetSceneDataHandleEvent, ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
		Messenger.RemoveListener(OnLogUploadHandleEvent, ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
		Messenger.RemoveListener(OnGoToStartGameHandleEvent, ESystemEventType.EN_GOTO_START_GAME);
		Messenger.RemoveListener(this.LogOut, EUIEventType.EN_UI_SETTING_ACCOUNTS);



		Messenger.RemoveListener<string>(OnGetKeFuTokenHandleEvent, ESystemEventType.EN_GET_PLAYER_KEFU_TOKEN);
		Messenger.RemoveListener(OnGetNoOrderListHandleEvent, ESystemEventType.EN_ORDER_GET_LIST);
	}


	/// <summary>
	/// Returns false only if some line, split on single spaces into exactly three fields, equals
	/// App_channel, App_ver and AppMd5 in that order; otherwise returns true. Example: with the
	/// line "chan 1.0 ABC" and matching config values it returns false; a line with two or four
	/// fields is skipped, and empty text yields one empty entry that is skipped, so the result is
	/// true.
	/// </summary>
	bool ReadMd5List(string str)
	{
		string[] channelList1 = str.Split('\n');
		foreach(string channelitem1 in channelList1)
		{
			string[] channellist = channelitem1.Split(' ');
			if(channellist.Length == 3)
			{
				Logger.i("CGlobleConfig.App_channel == " + CGlobleConfig.App_channel+ "    (channellist[0]" +channellist[0]  );
				Logger.i("CGlobleConfig.App_ver == " + CGlobleConfig.App_ver  + "    (channellist[1]" +channellist[1]  );
				Logger.i("CGlobleConfig.AppMd5 == " + CGlobleConfig.AppMd5  + "    (channellist[2]" +channellist[2] );
				
				if(channellist[0].Equals(CGlobleConfig.App_channel) && channellist[1].Equals(CGlobleConfig.App_ver) && channellist[2].Equals(CGlobleConfig.AppMd5) )
				{
					Logger.i(" 没有被破解");
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Runs as a coroutine started by Update or OnGetNoOrderListHandleEvent. Each outcome,
	/// including a failed download, ends in EnterWorldScene, so the check can never stop the player
	/// from entering.
	/// </summary>
	IEnumerator GetMd5Url()
	{
        WWW www = new WWW("http://update.example/md5list");

		yield return www;
		
		if (www.isDone && string.IsNullOrEmpty (www.error)) {

			// A true result sets CGlobleConfig.IsPoJieThisApp_, stores "IsPoJie" as 1 and writes a
			// login role log before entering; a false result stores 0.
			if(ReadMd5List(www.text))
			{
				Logger.i("被破解");
				CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog(); 
				CGameData.Instance().SaveWriteGameLogData();
				CGlobleConfig.IsPoJieThisApp_ = true;
				PlayerPrefs.SetInt("IsPoJie",1);
				EnterWorldScene();
			}
			else{
				Logger.i("没有被破解");
				CGlobleConfig.IsPoJieThisApp_ = false;
				PlayerPrefs.SetInt("IsPoJie",0);
				EnterWorldScene();
			}
		} else {

			EnterWorldScene();
		}
	}

	/// <summary>
	/// When the "DownloadTower" preference is 1, the Audio2 bundle is fetched first and
	/// OnAudioCompleteCallBack performs the scene choice below. Otherwise the choice runs at once.
	/// If the newbie guide is unfinished and guide step 4 is not complete, scene 0 starts with
	/// tower list [20]; otherwise the world panel is loaded.
	/// </summary>
	void EnterWorldScene()
	{
		if(IsGotoEnterGame)
			return;
		IsGotoEnterGame = true;
		
		CGlobleConfig.IsLoginSuccess = true;
		Messenger.Broadcast (EUIEventType.EN_UI_NOVICESREWARD_STARTTIME);
		if(PlayerPrefs.GetInt("DownloadTower",0) == 1)
		{
			CDownLoadResources.Instance().AssetBundleDownload("Audio2", OnAudioCompleteCallBack, true);
			return;
		}
		if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && 
			!CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
		{
			CSceneData data = ISingleton<CSceneDataConfig>.Instance().GetSceneByScenId(0);
			// When scene 0 has no data nothing starts, and because IsGotoEnterGame is already
			// true, later calls return immediately.
			if(data != null)
			{
				CGameData.Instance().GetNewbieGuideProgress().CompleteAllNewbieGuide(false);
				List<int> list = new List<int>();
				list.Add(20);
				ISingleton<CGameSceneControl>.Instance().SelectTowerList_ = list;
				ISingleton<CGameSceneControl>.Instance().SceneData_ = data;
				ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
				ISingleton<CGameSceneControl>.Instance().StartGame();
			}
		}
		else
		{
			ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
			ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
			ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, 
			    EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true);	
		}
	}
	/// <summary>
	/// 计算md5值
	/// </summary>
	/// <param name="FilePath">被计算的文件路径</param>
	public void getMD5(string FilePath)
	{
		// FilePath is the package archive (Application.dataPath, which on Android is the installed
		// package file). When it is absent, AppMd5 is set empty and the flag is raised, so the
		// check still goes on to GetMd5Url.
		Logger.i(" getMD5  ====" +  FilePath);
		if(!File.Exists(FilePath))
		{
			Logger.i("没找到文件");

			CGlobleConfig.AppMd5 = string.Empty;
			IsGetComplteMd5 = true;
			return;
		}
		string resule1 = string.Empty;
		string resule = string.Empty;

		string path = Application.persistentDataPath;
		// The unzip and hashing run on a Loom worker thread. The result reaches Unity only through
		// IsGetComplteMd5, which Update polls on the main thread.
		Loom.StartSingleThread( () => {
			ZipHelper.UnSingerZip(FilePath, path +"/Tower/", "classes.dex",  "Assembly-CSharp.dll", "1", true);

			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			// Both files are read from path/Tower/, so they must exist there after the unzip call;
			// the folder is deleted once both hashes are taken.
			FileStream fileStream = new FileStream(path +"/Tower/classes.dex", FileMode.Open,FileAccess.Read,FileShare.Read);
			byte[] md5_2 = md5.ComputeHash(fileStream);
			resule1 = BitConverter.ToString(md5_2);
			resule1 = resule1.Replace("-", "");
			fileStream.Close();
			
			fileStream = new FileStream(path +"/Tower/assets/bin/Data/Managed/Assembly-CSharp.dll", FileMode.Open,FileAccess.Read,FileShare.Read);
			md5_2 = md5.ComputeHash(fileStream);
			resule = BitConverter.ToString(md5_2);
			resule = resule.Replace("-", "");
			fileStream.Close();
			ZipHelper.DeleteDirectory(path +"/Tower/");
			// Each MD5 is 16 bytes; BitConverter gives "A1-B2-..." and removing the dashes leaves
			// 32 hex characters. classes.dex comes first and Assembly-CSharp.dll second, giving a
			// 64-character upper-case value that is also stored under the "MD5" preference.
			CGlobleConfig.AppMd5 = (resule1 + resule).ToUpper();
			PlayerPrefs.SetString("MD5", CGlobleConfig.AppMd5);
			IsGetComplteMd5 = true;
		});
		
	}
	/// <summary>
	/// Set by getMD5, possibly from its worker thread, and consumed by Update.
	/// </summary>
	bool IsGetComplteMd5 = false;

	/// <summary>
	/// Clearing the flag before anything else makes the waiting panel close and the coroutine start
	/// once per completed hash.
	/// </summary>
	void Update()
	{
		if(IsGetComplteMd5)
		{
			
			IsGetComplteMd5 = false;
			ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_WAITING_PANEL, true);
			Logger.i("");
			StartCoroutine(GetMd5Url());
		}
	}



	/// <summary>
	/// Recomputes the hash only when the stored "MD5" preference is exactly the string "0", showing
	/// a waiting panel until Update sees the result. Any other stored value means the current
	/// CGlobleConfig.AppMd5 is checked as it stands.
	/// </summary>
	void OnGetNoOrderListHandleEvent()
	{
		if(PlayerPrefs.GetString("MD5").Equals("0"))
		{
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_WAITING_PANEL);
			getMD5(Application.dataPath);
		}
		else
		{
			Logger.i("CGloble.AppMD5 == " + CGlobleConfig.AppMd5);

			StartCoroutine( GetMd5Url());
		}
	}



	/// <summary>
	/// Hands the token to the platform's native customer-service entry; on platforms other than
	/// Android and iOS the token is ignored.
	/// </summary>
	void OnGetKeFuTokenHandleEvent(string token)
	{
			Logger.i("获取token值成功+"+ token);


		if(Application.platform == RuntimePlatform.Android)
		{
			CSdkManager.CallAndroidAPI("EnterCustomerService", token);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GoToKeFu(token);
		}
	}


	/// <summary>
	/// Only the two entry buttons are hooked to this press handler in Start.
	/// </summary>
	void OnButtonPressCallBack(GameObject obj,bool press)
	{
		CGlobleConfig.OnPressHandleEvent(obj, press);
	}

	/// <summary>
	/// All clicks from the buttons wired in Start go through this method, and the sender object
	/// selects the branch.
	/// </summary>
	void OnButtonCallBack(GameObject obj)
	{
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		if(EnterYouKeGameButton_ == obj)
		{
			CGlobleConfig.IsLoginSuccess = false;
			CGlobleConfig.IsLoginZenvaLor = false;
			// A non-negative IsHaveGameLog() result marks a previous login before the YouKe login
			// starts.
			if( ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() >= 0)
			{
				ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = true;
			}
			else
			{
				ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
			}
			ISingleton<CSystemLoginDataManager>.Instance().YouKeLogin();
		}
		else if(EnterYiXinGameButton_ == obj)
		{
			CGlobleConfig.IsLoginZenvaLor = true;

			// Here only a positive GotoLogin() result counts as a previous login, and then the SDK
			// login is opened.
			if(ISingleton<CSystemLoginDataManager>.Instance().GotoLogin() > 0)
			{
				ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = true;
				Debug.Log(" CSystemLoginDataManager.Instance().IsHaveLastLogin_ = true;");
			}
			else
			{
				ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
				Debug.Log(" CSystemLoginDataManager.Instance().IsHaveLastLogin_ = false;");
			}

			CGlobleConfig.IsLoginSuccess = false;
			SdkU3d.ntLogin();
			
			Debug.Log("SdkU3d.ntLogin();");
		}
		else if(UserAgreementButton_ == obj)
		{
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_USERXIEYI_PANEL);
		}
		else if(SettingButton_ == obj)
		{
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_SETTING_PANEL);
		}
		else if(HelpButton_ == obj)
		{
			ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_HELP_PANEL);
		}
		else if(ReturnLoginButton_ == obj)
		{
			SdkU3d.ntLogout();
		}
		else if(EnterGameButton_ == obj)
		{
			// Without a network the MD5 check is skipped and the scene is entered directly. With a
			// network, a ZenvaLor login first asks the server for undelivered orders, and the
			// check continues from OnGetNoOrderListHandleEvent when EN_ORDER_GET_LIST is
			// broadcast. Other logins run the check at once.
			if(CGlobleConfig.IsLoginZenvaLor)
			{
				if(CNetWorkManager.GetInstance().IsHaveNetWork())
				{
					ISingleton<CNetWorkDataManager>.Instance().SendGetNotDeliverOrderID();
				}
				else
				{
					EnterWorldScene();
				}
			}
			else
			{
				if(CNetWorkManager.GetInstance().IsHaveNetWork())
				{
					OnGetNoOrderListHandleEvent();
				}
				else
				{
					EnterWorldScene();
				}
			}
		}
		else if(CustomerService == obj)
		{
			Logger.i("CustomerService");
			if(CNetWorkManager.GetInstance().IsHaveNetWork())
			{
				// Only a ZenvaLor login with a network requests a token for the native service;
				// every other case shows the in-game custom panel.
				if(CGlobleConfig.IsLoginZenvaLor)
				{
					ISingleton<CNetWorkDataManager>.Instance().SendGetKeFuTokenReq();
				}
				else
				{
					ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_CUSTOM_PANEL);
				}
			}
			else
			{
				ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_CUSTOM_PANEL);
			}
		}
	}


	/// <summary>
	/// On a successful download each asset in the bundle is registered as an audio resource by
	/// name. Unload(false) then frees the bundle but keeps the loaded objects. The scene choice
	/// that follows runs whatever the download result was.
	/// </summary>
	void OnAudioCompleteCallBack(SAssetResult obj,EDownLoadResult result)
	{
		if(obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
		{
			UnityEngine.Object[] content;
			content = obj.AssetBundleObj.LoadAll();
			for(int i = 0; i < content.Length; i++)
			{
				ISingleton<CSceneResourceDataManager>.Instance().AddAudioResource(content[i].name, content[i]);
			}
			obj.AssetBundleObj.Unload(false);
		}

			if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && 
				!CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
			{
				CSceneData data = ISingleton<CSceneDataConfig>.Instance().GetSceneByScenId(0);
				if(data != null)
				{
					CGameData.Instance().GetNewbieGuideProgress().CompleteAllNewbieGuide(false);
					List<int> list = new List<int>();
					list.Add(20);
					ISingleton<CGameSceneControl>.Instance().SelectTowerList_ = list;
					ISingleton<CGameSceneControl>.Instance().SceneData_ = data;
					ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
					ISingleton<CGameSceneControl>.Instance().StartGame();
				}
			}
			else
			{
				ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
				ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
				ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, 
				   EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true);	
			}
	}

	/// <summary>
	/// Shows the logged-in layout and marks IsEnterGame_, so a later Start takes the logged-in
	/// path.
	/// </summary>
	void LoginIn()
	{
		ISingleton<CSystemLoginDataManager>.Instance().IsEnterGame_ = true;
			EnterGameButton_.SetActive(true);
		CustomerService.SetActive(true);
		SettingButton_.SetActive(true);
		HelpButton_.SetActive(true);
		EnterYouKeGameButton_.SetActive(false);
		EnterYiXinGameButton_.SetActive(false);
		UserAgreementButton_.SetActive(true);
		UserAgreementButton_.SetActive(false);
	}
	/// <summary>
	/// Clears login state and shows only the entry button for the SDK login; also called through
	/// the EN_UI_SETTING_ACCOUNTS event.
	/// </summary>
	void LogOut()
	{
		IsGetInfoComplete_ = false;
		ISingleton<CSystemLoginDataManager>.Instance().IsEnterGame_ = false;
		ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
		
		EnterGameButton_.SetActive(false);
		ReturnLoginButton_.SetActive(false);
		SettingButton_.SetActive(false);
		HelpButton_.SetActive(false);
		CustomerService.SetActive(false);
		UserAgreementButton_.SetActive(false);
		EnterYouKeGameButton_.SetActive(false);
		
		EnterYiXinGameButton_.SetActive(true);
		UserAgreementButton_.SetActive(false);
	}

	
	/// <summary>
	/// After a login completes, the login is sent off to be checked; its result returns as
	/// EN_USER_CHECK_DONE.
	/// </summary>
	void LonginDoneCallBack()
	{
		ISingleton<CSystemLoginDataManager>.Instance().SendCheckLogin();
	}

	void OnCheckLoginCompleteCallBack()
	{
		EnterYouKeGameButton_.SetActive(false);
		EnterYiXinGameButton_.SetActive(false);
		if(CGlobleConfig.IsLoginZenvaLor)
			ISingleton<CSystemLoginDataManager>.Instance().ZenvaLorLogin();

	}



	/// <summary>
	/// Repeating the previous index is ignored. Index 1 passes true to GetYouKeOrLogin, and any
	/// other index passes false.
	/// </summary>
	void OnDialogCallBack(int index)
	{
		if(ClickIndex_ == index)
		{
			return;
		}

		ClickIndex_ = index;
		Logger.i("Index == " + index);
		if(index == 1)
		{
			ISingleton<CSystemLoginDataManager>.Instance().GetYouKeOrLogin(true);
		}
		else
		{
			ISingleton<CSystemLoginDataManager>.Instance().GetYouKeOrLogin(false);
		}
	}

	void OnUserYouKeToLoginCallBack()
	{
		ISingleton<CSystemLoginDataManager>.Instance().GetYouKeOrLogin(false);
	}
	void OnGetRecordHandleEvent()
	{
		ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Login, EUIWindowID.EN_UIWID_SETTING_PANEL);
	}

	/// <summary>
	/// Runs once per login because of IsGetInfoComplete_. It saves the last-login record and, only
	/// for a new account, takes the session id from the SDK "SESSION" property. It then initialises
	/// crystal data, reads the download preferences and sends the game log. The account and session
	/// ids are copied to CGlobleConfig last, after the session id may have been replaced.
	/// </summary>
	void OnGetSceneDataHandleEvent()
	{
		if(!IsGetInfoComplete_)
		{
			Logger.i("OnGetSceneDataHandleEvent      登录成功！");

			SdkU3d.ntSetFloatBtnVisible(true);
			IsGetInfoComplete_ = true;

			// For this one app channel, the SDK login is called again at this point.
			if (SdkU3d.getAppChannel().Equals("ps_360_assistant"))
			{
				SdkU3d.ntLogin();
			}

			CGlobleConfig.IsLoginSuccess = true;
			Calratec.CLastLoginData data = new Calratec.CLastLoginData();
			data.IsLoginZenvaLor = CGlobleConfig.IsLoginZenvaLor;
			data.UserID = Calratec.CGameData.Instance().GetPlayerDeviceData().UseID;
			ISingleton<CGameDataConfig>.Instance().WriteLastLoginData(data);
			if(ISingleton<CSystemLoginDataManager>.Instance().IsNewAccoundId)
				Calratec.CGameData.Instance().GetPlayerDeviceData().SessionId = SdkU3d.getPropStr("SESSION");
			
			Calratec.CGameData.Instance().GetCrystalData().InitTemplete();
			Calratec.CGameData.Instance().GetCrystalData().InitSkill();
			Calratec.CGameData.Instance().GetCrystalData().ResetStrength();
			Calratec.CGameData.Instance().SaveTime();
			Calratec.CGameData.Instance().IsDownLoadTower = PlayerPrefs.GetInt("DownloadTower",0) == 1;
			Calratec.CGameData.Instance().IsDownLoadLater = PlayerPrefs.GetInt("DownloadLater",0) == 1;
			Logger.i(" CGameData.Instance().IsDownLoadTower ==" + CGameData.Instance().IsDownLoadTower);
			ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

			CGlobleConfig.strAccoundid = Calratec.CGameData.Instance().GetPlayerDeviceData().Account_id;
			CGlobleConfig.strSessionid = Calratec.CGameData.Instance().GetPlayerDeviceData().SessionId;
			
			Logger.i("OnGetSceneDataHandleEvent strAccoundid:" + CGlobleConfig.strAccoundid);

		}
	}

	void OnGetLimitShopItemHandleEvent()
	{
		ISingleton<CUIWindowManager>.Instance().CloseActiveWindow(true);
		ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
		ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, 
		          EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true);	
	}

	/// <summary>
	/// Writes a logout log, sends it, and overwrites the last-login record with user 0 and
	/// IsLoginZenvaLor false, so the next start-up finds no previous login.
	/// </summary>
	void LoginOutCallBack()
	{

		IsGetInfoComplete_ = false;
		CGlobleConfig.IsLoginSuccess = false;

		ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
		ISingleton<CSystemLoginDataManager>.Instance().IsEnterGame_ = false;
		Logger.i("EnterGame False");
		CGameData.Instance().GetWriteGameLogMgr().CreateLogOutRoleLog();
		CGameData.Instance().SaveWriteGameLogData();
		ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

		Calratec.CLastLoginData data = new Calratec.CLastLoginData();
		data.UserID = 0;
		data.IsLoginZenvaLor = false;
		ISingleton<CGameDataConfig>.Instance().WriteLastLoginData(data);

		LogOut();
		EnterYouKeGameButton_.SetActive(false);
	}

	/// <summary>
	/// After uploading the previous account's log, game data is cleared and IsLoginZenvaLor is set
	/// to true. EN_USER_CHECK_DONE is then broadcast, which this class answers in
	/// OnCheckLoginCompleteCallBack with ZenvaLorLogin. LoginId_ of -1 marks the account as new.
	/// </summary>
	void OnLogUploadHandleEvent()
	{
		if(ISingleton<CSystemLoginDataManager>.Instance().IsBeforeLoginToLog)
		{
			Debug.Log("把上一个帐号的日志上传!");
			ISingleton<CSystemLoginDataManager>.Instance().IsBeforeLoginToLog = false;
			ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = false;
			CGlobleConfig.IsLoginSuccess = false;
			CGlobleConfig.IsLoginZenvaLor = true;

			CGameData.Instance().Destroy();
			ISingleton<CGameDataConfig>.Instance().ClearData();

			if(ISingleton<CSystemLoginDataManager>.Instance().LoginId_ == -1)
			{
				ISingleton<CSystemLoginDataManager>.Instance().IsNewAccoundId = true;
						
				Messenger.Broadcast(ESystemEventType.EN_USER_CHECK_DONE);
			}
			else
			{
					ISingleton<CSystemLoginDataManager>.Instance().IsNewAccoundId = false;
					Messenger.Broadcast(ESystemEventType.EN_USER_CHECK_DONE);
			}
			
		}
		else
		{
			Logger.i("OnLogUploadHandleEvent" + ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_);
			// OnGetSceneDataHandleEvent, which is subscribed to this event, sets
			// CGlobleConfig.IsLoginSuccess. The order of this broadcast and the test below decides
			// whether LoginIn runs on this pass.
			if((ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_))
			{
				Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
			}
			
			
			if(CGlobleConfig.IsLoginSuccess)
			{
				LoginIn();
			}
		}
	}

	/// <summary>
	/// Switches to the logged-in layout when EN_GOTO_START_GAME is broadcast.
	/// </summary>
	void OnGoToStartGameHandleEvent()
	{
		LoginIn();
	}
}
