/*
 * Boots the game from a component that survives scene loads: it picks the share text, chooses a
 * login server, runs CGameInit and keeps the network pumped. Start launches the CheckIp coroutine,
 * which downloads a share list and then a server list. A test entry matching the app version is
 * used directly; otherwise a random default entry is probed through a separate CNetWorkManager,
 * and its reply or a failed send leads to Init. Each path that initializes successfully sets
 * IsCanNetWork_, which makes Update drop the probe connection and drive the CNetWorkManager
 * singleton instead. The component also runs the novice-reward countdown and crystal recovery
 * timers, writes a logout log after a long background pause, and tears down the singletons in
 * OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Calratec;

public class CGameMain : MonoBehaviour
{
    #region 游戏初始化主要内容

    /// <summary>
    /// Created in Start. Its constructor subscribes to config-completion events, which OnDestroy
    /// releases through RemoveListener.
    /// </summary>
    CGameInit gameInit_;

    public Transform UIRoot_;

    /// <summary>
    /// Index into DefaultLoginIpList_ of the server currently being probed. It is chosen at random
    /// and also supplies the singleton's endpoint once the probe answers or fails to send.
    /// </summary>
    private int logincount = 0;

    /// <summary>
    /// Temporary connection used only to ask a default server for the player's proxy; Update
    /// disconnects and clears it once IsCanNetWork_ is set.
    /// </summary>
    private CNetWorkManager NetWorkManager_;

    /// <summary>
    /// False while probing; once true, Update pumps the CNetWorkManager singleton instead of the
    /// probe.
    /// </summary>
    private bool IsCanNetWork_;

    /// <summary>
    /// Filled by setIpList from server-list lines typed DEFAULT. Lines of any other type go to
    /// TestLoginIpList_, which is searched by version.
    /// </summary>
    private List<CLoginIp> DefaultLoginIpList_ = new List<CLoginIp>();

    private List<CLoginIp> TestLoginIpList_ = new List<CLoginIp>();

    void Start()
    {
        // Keeps this object alive across scene loads, so the timers and network pumping continue.
        DontDestroyOnLoad(this);
        gameInit_ = new CGameInit();
        IsCanNetWork_ = false;
        StartCoroutine(CheckIp());
        // The two novice-reward events start and stop the one-second countdown below; OnDestroy
        // removes both listeners.
        Messenger.AddListener(OnNovicesRewardStartTime, EUIEventType.EN_UI_NOVICESREWARD_STARTTIME);
        Messenger.AddListener(OnNovicesRewardEndTime, EUIEventType.EN_UI_NOVICESREWARD_ENDTIME);
    }

    /// <summary>
    /// 新手有礼倒计时 开始:读取当前奖励,每秒刷新时间
    /// </summary>
    void OnNovicesRewardStartTime()
    {
        ISingleton<CSystemNovicesRewardDataManager>.Instance().InitData();
        // Cancelling first keeps a repeated start event from stacking a second timer. The new
        // timer fires at once and then every second.
        CancelInvoke("UpdateNovicesRewardTime");
        InvokeRepeating("UpdateNovicesRewardTime", 0, 1);
    }

    /// <summary>
    /// 新手有礼倒计时 结束
    /// </summary>
    void OnNovicesRewardEndTime()
    {
        CancelInvoke("UpdateNovicesRewardTime");
    }

    void UpdateNovicesRewardTime()
    {
        ISingleton<CSystemNovicesRewardDataManager>.Instance().UpDateTime();
    }

    /// <summary>
    /// Handles the probe server's answer. Status 0 accepts the probed default entry as the game
    /// server, points the singleton at it and initializes; msg.data is only logged. Any other
    /// status draws another random default entry, possibly the same one, and probes again.
    /// </summary>
    public void OnGetPlayerIpHandleEvent(Sellelio.Unity.Net.Client.ProtobufCommand command)
    {
        pb_message.GetProxyMsg msg = command.Object as pb_message.GetProxyMsg;

        if (msg.status == 0)
        {
            Logger.i("获取ip成功 :   msg.data" + msg.data);
            IsCanNetWork_ = true;

            // The endpoint comes from the list entry indexed by logincount, not from the reply.
            CNetWorkManager.GetInstance().URL = DefaultLoginIpList_[logincount].ipcheck;
            CNetWorkManager.GetInstance().PORT = Int32.Parse(DefaultLoginIpList_[logincount].ipport);

            if (!gameInit_.Init())
            {
                Logger.i("游戏初始化失败!");
            }
            else
            {
                // The network error callback component is added to this object only after Init
                // succeeds.
                gameObject.AddComponent<CNetWorkErrorCallBack>();

                Logger.i("游戏初始化成功！");
                // Starts the per-second crystal recovery check after a one-second delay.
                InvokeRepeating("UpdateCrystalData", 1, 1);

                CNetWorkManager.GetInstance().ConnectNetWork();
            }        
        }
        else
        {
            // Random.Range with integers excludes the upper bound, so the index falls in
            // 0..Count-1.
            logincount = UnityEngine.Random.Range(0, DefaultLoginIpList_.Count);
            if (logincount < DefaultLoginIpList_.Count)
            {
                ConnectCheckIp();
            }
        }
    }
    #endregion


    /// <summary>
    /// Picks the share URL and title for this app channel from lines of the form "channel url
    /// title", split on single spaces. Only lines with exactly three fields count, so a title
    /// containing a space never matches. The first line whose channel equals the SDK's app channel
    /// wins and returns; with no match, the built-in defaults are used.
    /// </summary>
    private void SetSharelist(String text)
    {
        String channel = NtUniSdk.Unity3d.SdkU3d.getAppChannel();

        String[] lines = text.Split('\n');//根据换行分割
        foreach (String line in lines)
        {
            String[] datas = line.Split(' ');//空格
            if (datas.Length == 3) 
            {
                if (datas[0].Equals(channel)) 
                {    
                    CGlobleConfig.ShareUrl = datas[1];
                    CGlobleConfig.ShareTitle = datas[2];
                    return;
                }
            }
        }
       
        // Same defaults as the download-failure branch in CheckIp.
        CGlobleConfig.ShareUrl ="http://www.portal.example";
        CGlobleConfig.ShareTitle = "不许你吃唐僧肉！萌萌唐僧在《塔塔西游》等你保护";
    }

    /// <summary>
    /// Runs two downloads in sequence. A failed share list only means default share text; the
    /// server list decides how the game connects. If the server list cannot be fetched, Init runs
    /// against a fixed local endpoint.
    /// </summary>
    private IEnumerator CheckIp()
    {
        WWW sharewww = new WWW("http://update.portal.example/fxlist");
        yield return sharewww;
        if (sharewww.isDone && string.IsNullOrEmpty(sharewww.error))
        {
            SetSharelist(sharewww.text);
            sharewww.Dispose();
        }
        else 
        {
            CGlobleConfig.ShareUrl = "http://www.portal.example";
            CGlobleConfig.ShareTitle = "不许你吃唐僧肉！萌萌唐僧在《塔塔西游》等你保护";
        }
        Logger.i("CGlobleConfig.ShareUrl : " + CGlobleConfig.ShareUrl);
        Logger.i("CGlobleConfig.ShareTitle : " + CGlobleConfig.ShareTitle);

        //服务器列表
        WWW www = new WWW("http://update.portal.example/serverlist_adr");
        yield return www;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            setIpList(www.text);
            www.Dispose();

            Debug.Log("www.Dispose();");

            // A test entry whose version equals CGlobleConfig.App_ver takes priority and skips the
            // proxy probe entirely.
            CLoginIp login = IsHaveThisIpInTest(CGlobleConfig.App_ver);
            if (login != null)
            {
                IsCanNetWork_ = true;
                CNetWorkManager.GetInstance().URL = login.ipcheck;
                CNetWorkManager.GetInstance().PORT = Int32.Parse(login.ipport);

                if (!gameInit_.Init())
                {
                    Logger.i("游戏初始化失败!");
                }
                else
                {
                    gameObject.AddComponent<CNetWorkErrorCallBack>();

                    Logger.i("游戏初始化成功！");
                    InvokeRepeating("UpdateCrystalData", 1, 1);

                    CNetWorkManager.GetInstance().ConnectNetWork();
                }
            }
            else
            {
                // With an empty default list, Range(0, 0) returns 0, the bound check fails, and no
                // connection or Init is attempted.
                logincount = UnityEngine.Random.Range(0, DefaultLoginIpList_.Count);

                Logger.i(logincount + "   " + (DefaultLoginIpList_.Count-1));
                if (logincount < DefaultLoginIpList_.Count)
                {
                    ConnectCheckIp();
                }
            }        
        }
        else
        {
            if (!gameInit_.Init())
            {
                Logger.i("游戏初始化失败!");
            }
            else
            {
                gameObject.AddComponent<CNetWorkErrorCallBack>();

                Logger.i("游戏初始化成功！");

                IsCanNetWork_ = true;
                // Fallback endpoint used when no server list was available.
                CNetWorkManager.GetInstance().URL = "127.0.0.1";
                CNetWorkManager.GetInstance().PORT = 7091;

                InvokeRepeating("UpdateCrystalData", 1, 1);
                CNetWorkManager.GetInstance().ConnectNetWork();
            }
        }
    }

    /// <summary>
    /// Parses lines of "type version host:port": for example, "DEFAULT 1.0 host:9000" gives type
    /// DEFAULT, vesion 1.0, ipcheck host and ipport "9000". Lines without exactly three
    /// space-separated fields are skipped. Both lists are appended to, never cleared.
    /// </summary>
    void setIpList(String list)
    {
        String[] lines = list.Split('\n');//根据换行分割
        foreach (String line in lines)
        {
            String[] datas = line.Split(' ');//空格
            if (datas.Length != 3) continue;

            CLoginIp login = new CLoginIp();
            for (int i = 0; i < datas.Length; i++)
            {
                if (i == 0)
                {
                    login.type = datas[i];
                }else if(i == 1)
                {
                    login.vesion = datas[i];
                }else if(i == 2)
                {
                    // The host is the text before the first colon of the third field, and the port
                    // is the text between the first and second colon.
                    login.ipcheck = datas[i].Split(':')[0];
                    login.ipport = datas[i].Split(':')[1];
                }
            }

            if ("DEFAULT".Equals(login.type))
            {
                DefaultLoginIpList_.Add(login);
            }
            else
            {
                TestLoginIpList_.Add(login);
            }
        }
    }

    /// <summary>
    /// Linear search that returns the first test entry with the given version, or null.
    /// </summary>
    CLoginIp IsHaveThisIpInTest(String vesion)
    {
        for(int i = 0;i<TestLoginIpList_.Count;i++)
        {
            if (TestLoginIpList_[i].vesion == vesion)
            {
                return TestLoginIpList_[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Points the probe connection at the chosen default entry, connects, registers the proxy reply
    /// handler and sends request 1030 with no body. The probe is created once and reused on
    /// retries.
    /// </summary>
    void ConnectCheckIp()
    {
        if (NetWorkManager_ == null)
        {
            NetWorkManager_ = new CNetWorkManager();
        }

        NetWorkManager_.URL = DefaultLoginIpList_[logincount].ipcheck;
        NetWorkManager_.PORT = Int32.Parse(DefaultLoginIpList_[logincount].ipport);

        NetWorkManager_.ConnectNetWork();
        NetWorkManager_.RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_GET_IP, OnGetPlayerIpHandleEvent);

        Int32 proID = 1030;
        // If the request cannot be sent, the probe is dropped and the game connects straight to
        // the same default entry without a proxy answer.
        if (!NetWorkManager_.SendObject<System.Object>(null, proID, -1))
        {    
            Logger.i(" 请求服务器 连接不上服务器");

            NetWorkManager_.Disconnect();

            if (!gameInit_.Init())
            {
                Logger.i("游戏初始化失败!");
            }
            else
            {
                gameObject.AddComponent<CNetWorkErrorCallBack>();

                IsCanNetWork_ = true;
                Logger.i("游戏初始化成功！");

                CNetWorkManager.GetInstance().URL = DefaultLoginIpList_[logincount].ipcheck;
                CNetWorkManager.GetInstance().PORT = Int32.Parse(DefaultLoginIpList_[logincount].ipport);

                InvokeRepeating("UpdateCrystalData", 1, 1);
                CNetWorkManager.GetInstance().ConnectNetWork();
            }
        }
    }

    void CheckNetwork()
    {    
        CNetWorkManager.GetInstance().Disconnect();
        CNetWorkManager.GetInstance().ConnectNetWork();
    }

    /// <summary>
    /// Once IsCanNetWork_ turns true, the probe is disconnected and released on the first frame,
    /// and the singleton is pumped every frame from then on. Before that, only the probe, if one
    /// exists, is pumped.
    /// </summary>
    void Update()
    {
        if (IsCanNetWork_)
        {
            if (NetWorkManager_ != null)
            {
                NetWorkManager_.Disconnect();
                NetWorkManager_ = null;
            }
            CNetWorkManager.GetInstance().DoFixUpdate();
        }
        else
        {
            if (NetWorkManager_ != null)
                NetWorkManager_.DoFixUpdate();
        }
    }

    void UpdateCrystalData()
    {
        // Recovery time only advances after login and while Strength is above zero.
        if (CGlobleConfig.IsLoginSuccess && CGameData.Instance().GetCrystalData().Strength > 0)
        {
            CGameData.Instance().GetCrystalData().UpdateRecoverTime();
        }
    }

    /// <summary>
    /// Teardown order: listeners are removed first and the login flags reset. Then game data is
    /// destroyed, the UI, login and scene resource singletons are destroyed (scene resources are
    /// cleared of audio and content first), and the Unity cache is cleaned. The network singleton
    /// is destroyed next, and unused assets are unloaded last.
    /// </summary>
    void OnDestroy()
    {
        Logger.i("DestroyAll");
       
        gameInit_.RemoveListener();
        Messenger.RemoveListener(OnNovicesRewardStartTime, EUIEventType.EN_UI_NOVICESREWARD_STARTTIME);
        Messenger.RemoveListener(OnNovicesRewardEndTime, EUIEventType.EN_UI_NOVICESREWARD_ENDTIME);
        gameInit_ = null;
        CGlobleConfig.IsLoginZenvaLor = false;
        CGlobleConfig.IsLoginSuccess = false;
        if (CGameData.Instance() != null)
        {
            CGameData.Instance().Destroy();
        }

        ISingleton<CUIWindowManager>.Destroy();
        Caching.CleanCache();
        ISingleton<CSystemLoginDataManager>.Destroy();
        ISingleton<CSceneResourceDataManager>.Instance().ClearAudio();
        ISingleton<CSceneResourceDataManager>.Instance().Clear();
        ISingleton<CSceneResourceDataManager>.Destroy();
        ISingleton<CAudioManager>.Destroy();
        CNetWorkManager.GetInstance().DoDestory();
        Resources.UnloadUnusedAssets();

    }


    /// <summary>
    /// Going to the background stores the current time as a string under S_GameTime. On return, the
    /// time away is measured, and above 300 seconds (five minutes) a logout log is written for a
    /// previously logged-in user.
    /// </summary>
    void OnApplicationPause(bool ispause)
    {
        Logger.i("Pause == " + ispause);
        if (ispause)//暂停游戏  退到后台
        {
            String time = System.DateTime.Now.ToString();
            PlayerPrefs.SetString("S_GameTime", time);
        }
        else
        {
            // With no stored time, the default is now, so the interval is about zero and no log is
            // written. ToString and Parse both use the current culture, so the stored text
            // round-trips on the same device.
            String oldtime = PlayerPrefs.GetString("S_GameTime", System.DateTime.Now.ToString());
            DateTime oldTime = DateTime.Parse(oldtime);
            // Duration makes the interval positive even if the clock was moved back.
            TimeSpan interval = System.DateTime.Now.Subtract(oldTime).Duration();
            if (interval.TotalSeconds > 300)
            {
                Logger.i("编写登出日志");
                // A UserID of 0 in the last login record means there is no user to log out.
                if (ISingleton<CGameDataConfig>.Instance().ReadLastLoginData().UserID != 0)
                {
                    if (CGameData.Instance() != null)
                    {
                        Logger.i("写入登出日志");
                        CGameData.Instance().GetWriteGameLogMgr().CreateLogOutRoleLog();
                        CGameData.Instance().SaveWriteGameLogData();
                    }
                    else
                    {
                        Logger.i("写入登出日志null");
                        CGlobleConfig.IsLoginZenvaLor = ISingleton<CGameDataConfig>.Instance().ReadLastLoginData().IsLoginZenvaLor;
                        // When no game data is live, it is rebuilt from saved player data just
                        // long enough to write and save the log, then destroyed again. The
                        // IsLoginZenvaLor flag is restored from the login record first.
                        CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                        CGameData.Instance().GetWriteGameLogMgr().CreateLogOutRoleLog();
                        CGameData.Instance().SaveWriteGameLogData();
                        CGameData.Instance().Destroy();
                    }
                }
            }
        }
    }
    void OnApplicationQuit()
    {
        Logger.i("OnApplicationQuit");
    }        
}
