/*
 * Decides whether a login restores the game data saved on the device or fetches it from the
 * server, and keeps the result in the CGameData singleton. The constructor registers handlers for
 * the register, login, user-check and log-time replies. The public entry points (GotoLogin,
 * SendCheckLogin, YouKeLogin, ZenvaLorLogin, GetYouKeOrLogin) read the saved data and choose a
 * path. State shared across calls lives in LoginId_, IsNewAccoundId, IsHaveLastLogin_ and the
 * CGlobleConfig flags, so the same method can branch differently depending on which replies
 * arrived earlier. Almost every path rebuilds CGameData from ReadPlayerData before writing to it.
 * When the server's data is chosen, SendLoginToServer sends request 1001, and
 * OnLoginCompleteHandleEvent copies the reply field by field into CGameData.
 */
using LitJson;
using Calratec;
using Sellelio.Unity.Net.Client;
using System;
using pb_message;
using UnityEngine;

public class CSystemLoginDataManager : ISingleton<CSystemLoginDataManager>
{
    //服务器UID
    public long LoginId_;
    public bool IsEnterGame_;
    public bool IsHaveServerData_;

    /// <summary>
    /// Default identity strings. Nothing else in this class reads them; TestZenvaLorUser switches
    /// all three between two fixed sets.
    /// </summary>
    public string UID = "player0001@ios.zenvalor.win.163.com";
    public string SessionID = "SESSION_ID_PLACEHOLDER_1";
    public string DeviceID = "device0001-d";
    /// <summary>
    /// True when the user-check reply gave player_id -1. ZenvaLorLogin uses it to choose the
    /// guest-save prompt. OnLoginCompleteHandleEvent only marks the newbie guide finished when it
    /// is false.
    /// </summary>
    public bool IsNewAccoundId = false;
    /// <summary>
    /// Set by GotoLogin from the last-login record and set true by every path that enters the game.
    /// YouKeLogin and ZenvaLorLogin read it to choose between entering locally and downloading
    /// server data.
    /// </summary>
    public bool IsHaveLastLogin_ = false;
    public bool IsOrderIosCheck_ = false;

    /// <summary>
    /// Toggle state for TestZenvaLorUser. It starts false, so the first call picks the first set
    /// (the same values as the defaults), the second call picks the second set, and so on.
    /// </summary>
    private bool IsCheck = false;
    /// <summary>
    /// Set true only on the paths that upload the saved log before any server login: an account-id
    /// mismatch in the check reply, or a local log in ZenvaLorLogin that does not match LoginId_.
    /// </summary>
    public bool IsBeforeLoginToLog = false;

    /// <summary>
    /// The handlers are registered only here, so this singleton must already exist before these
    /// commands are sent if their replies are to reach these methods.
    /// </summary>
    public CSystemLoginDataManager()
    {
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_REGISTER, OnRegisterHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOGIN, OnLoginCompleteHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_CHECK_USER, OnCheckUserLoginHandleEvent);
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_CHECK_LOGTIME, OnCheckGameLogHandleEvent);

    }

    /// <summary>
    /// 易信验证
    /// </summary>
    public void TestZenvaLorUser()
    {
        // Flips IsCheck and loads the matching set, so the two identities alternate on every call.
        if (IsCheck)
        {
            IsCheck = false;
            UID = "player0002@ios.zenvalor.win.163.com";
            SessionID = "SESSION_ID_PLACEHOLDER_2";
            DeviceID = "device0002-d";
        }
        else
        {
            IsCheck = true;
            UID = "player0001@ios.zenvalor.win.163.com";
            SessionID = "SESSION_ID_PLACEHOLDER_1";
            DeviceID = "device0001-d";
        }
    }

    /// <summary>
    /// 注册
    /// </summary>
    /// <param name="command"></param>
    private void OnRegisterHandleEvent(Sellelio.Unity.Net.Client.ProtobufCommand command)
    {
        // The cast assumes the register reply carries a pb_message.Player. Int32.Parse throws on
        // an id that is not numeric or does not fit in an int, even though LoginId_ itself is a
        // long.
        pb_message.Player Msg = (pb_message.Player)command.Object;
            Logger.i("Msg.id ====" + Msg.id);
            LoginId_ = Int32.Parse(Msg.id);
            CGameData.Instance().GetPlayerDeviceData().UseID = Int32.Parse(Msg.id);
            CGameData.Instance().GetPlayerDeviceData().Account_id = Msg.account_id;
            CGameData.Instance().GetPlayerDeviceData().Old_Account_id = Msg.old_accountid;
            // Marks the device as having logged in, which lets later YouKeLogin and ZenvaLorLogin
            // calls take the entered-before branches.
            IsHaveLastLogin_ = true;
            Logger.i("CGameData.Instance().GetPlayerDeviceData().Account_id       "+ CGameData.Instance().GetPlayerDeviceData().Account_id);
            Logger.i("注册日志上传成功!");

            CGlobleConfig.IsLoginSuccess = true;

            // Once registration succeeds, the pending scene log held by CNetWorkDataManager is
            // cleared.
            ISingleton<CNetWorkDataManager>.Instance().ClearScenGameLog();
            
    }

    /// <summary>
    /// 用户验证
    /// </summary>
    /// <param name="command"></param>
    private void OnCheckUserLoginHandleEvent(Sellelio.Unity.Net.Client.ProtobufCommand command)
    {
        // Only code "200" is acted on. Any other code is logged and nothing is broadcast, so
        // whoever waits for EN_USER_CHECK_DONE will not be notified.
        CheckUserMsg Msg = (CheckUserMsg)command.Object;
        Logger.i("Msg == " + Msg.code + "   " + Msg.player_id + "   " + Msg.subcode + "   " + Msg.status);
        if (Msg.code == "200")
        {
            Logger.i("验证成功!玩家进行登录或者注册");
            
            // The server player id is parsed into LoginId_ before it is compared. A value of -1 is
            // what the branches below treat as a new account.
            LoginId_ = Int32.Parse(Msg.player_id);
            long UserId = ISingleton<CGameDataConfig>.Instance().ReadPlayerDeviceData().UseID;
            Logger.i("LoginId ==  " + LoginId_ +"   Accoundid == "+UserId);
            
            // UserId is the id saved on the device, and -1 means none is saved. Saved 5 with
            // server 7, or saved 5 with server -1, takes this branch: the saved data is loaded and
            // its log is uploaded instead of broadcasting. Saved -1, or saved equal to the server
            // id, falls through to the broadcast.
            if (UserId != -1 && LoginId_ != UserId)
            {
                Logger.i("删除本地文件");
                IsHaveLastLogin_ = false;
                CGlobleConfig.IsLoginSuccess = true;
                CGlobleConfig.IsLoginZenvaLor = true;
                IsBeforeLoginToLog = true;
                // CGameData is replaced with the saved player data before the log upload starts.
                Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                // Both branches broadcast the same event; only IsNewAccoundId differs. For
                // example, saved -1 with server -1 gives a new account, and saved 5 with server 5
                // gives an existing one.
                if (LoginId_ == -1)
                {
                    IsNewAccoundId = true;
                    Messenger.Broadcast(ESystemEventType.EN_USER_CHECK_DONE);
                }
                else
                {
                    IsNewAccoundId = false;
                    Messenger.Broadcast(ESystemEventType.EN_USER_CHECK_DONE);
                }
            }
        }
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="command"></param>
    private void OnLoginCompleteHandleEvent(Sellelio.Unity.Net.Client.ProtobufCommand command)
    {
        Logger.i("登录成功");
        // The log count is read before CGameData is rebuilt. Its value -1 is tested later to
        // decide whether to skip the newbie guide.
        int count = ISingleton<CGameDataConfig>.Instance().IsHaveGameLog();
        CGlobleConfig.IsLoginSuccess = true;
        pb_message.Player Msg = (pb_message.Player)command.Object;

        // The previous instance is destroyed first so that SetInstance replaces it rather than
        // leaving two sets of player data.
        if (CGameData.Instance() != null)
        {
            CGameData.Instance().Destroy();
        }
        Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
        // Only an existing account whose saved-log query returned -1 has the newbie guide marked
        // finished. A new account keeps whatever the saved data says.
        if (!IsNewAccoundId && count == -1)
        {
            CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide = true;
        }
        // The id from the login reply overwrites any earlier LoginId_ and becomes the saved UseID
        // below. Like the other handlers, it throws if Msg.id is not a numeric int.
        LoginId_ = Int32.Parse(Msg.id);
        if (CGlobleConfig.IsLoginZenvaLor)
        {
            // The SDK session is stored only for a channel login. Guest logins keep the session
            // already in the saved data.
            CGameData.Instance().GetPlayerDeviceData().SessionId = NtUniSdk.Unity3d.SdkU3d.getPropStr("SESSION");
        }
        CGameData.Instance().GetPlayerDeviceData().UseID = LoginId_;
        CGameData.Instance().GetPlayerDeviceData().Account_id = Msg.account_id;
        CGameData.Instance().GetPlayerDeviceData().Old_Account_id = Msg.old_accountid;
        CGameData.Instance().BuyDiamond = Msg.yuanbao;
        CGameData.Instance().FreeDiamond = Msg.free_yuanbao;

        //内政属性数值总和          
        CGameData.Instance().GetCrystalData().PropertyCount = Msg.level - Msg.metals - Msg.wood -
                                                              Msg.water - Msg.fire - Msg.soil - Msg.immortal;
        // PropertyCount, set just above, is the level minus the six property values. For example,
        // level 20 with metals 3, wood 2, water 1, fire 0, soil 4 and immortal 1 gives 20 − 10 =
        // 10.
        CGameData.Instance().GetCrystalData().Level = Msg.level;
        CGameData.Instance().GetCrystalData().Exp = Msg.exp;
        //内政属性
        CGameData.Instance().GetCrystalData().SetPropertyAdd(0, Msg.metals);
        CGameData.Instance().GetCrystalData().SetPropertyAdd(1,Msg.wood);
        CGameData.Instance().GetCrystalData().SetPropertyAdd(2,Msg.soil);
        CGameData.Instance().GetCrystalData().SetPropertyAdd(3,Msg.water);
        CGameData.Instance().GetCrystalData().SetPropertyAdd(4,Msg.fire);
        CGameData.Instance().GetCrystalData().SetPropertyAdd(5,Msg.immortal);


        //饥饿值
        CGameData.Instance().GetCrystalData().Strength = Msg.hungry;
        //灵岩体力
        CGameData.Instance().LifeNum = Msg.power;
        //灵岩消环时间
        CGameData.Instance().DataTime = Msg.off_line_time;

        // The download step from the reply is copied as it is.
        CGameData.Instance().DownLoadGift = Msg.down_load_step;
        
        Logger.i("当前体力：    " + CGameData.Instance().LifeNum + "  消化时间:" + CGameData.Instance().DataTime);
        Logger.i("喂食时间:" + Msg.feed_time +  "    Strength:  " + CGameData.Instance().GetCrystalData().Strength);
        //灵岩饥饿时间
        CGameData.Instance().GetCrystalData().DataTime = Msg.feed_time;
        //灵动购买次数
        CGameData.Instance().GetCrystalData().BuyStengthNumber = Msg.feed_times;
        // The server value is capped at 5: 7 becomes 5, while 3 is kept. There is no lower bound.
        CGameData.Instance().MaxEnergyNum = Msg.max_energy_num;
        if(CGameData.Instance().MaxEnergyNum > 5)
            CGameData.Instance().MaxEnergyNum = 5;
        //充值信息
        Logger.i("充值标识   "+Msg.prepaid_flag);
        // GetShopLog clears and rebuilds the shop list and premium gifts before the first-pay and
        // food-purchase flags are copied.
        GetShopLog(Msg.prepaid_flag);
        //gift字段判断是否为第一次充值
        CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge = Msg.first_pay_gift;
        //购买食物状态
        CGameData.Instance().GetPlayerGameShopLog().IsBuyOneFood = Msg.buy_one;
        CGameData.Instance().GetPlayerGameShopLog().IsBuyTenFood = Msg.buy_ten;
        Logger.i("msg.newGift== " + Msg.new_gift + "   " + Msg.buy_one + "  " + Msg.buy_ten);
        // new_gift works as a count of rewards already claimed. With 5 rewards, new_gift 3 marks
        // indices 0–2. new_gift of 5 or more marks all of them and sets IsNovicesReward. Flags are
        // only ever set true here, and a value of 0 or less marks none.
        if (Msg.new_gift >= CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardList.Count)
        {
            CGameData.Instance().GetPlayerGameShopLog().IsNovicesReward = true;
            for(int di = 0;di<CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardList.Count;di++)
            {
                CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardList[di].isReceive = true;
            }
        }
        else
        {
             for (int di = 0; di < CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardList.Count; di++)
             {
                 if (di < Msg.new_gift)
                 {
                     CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardList[di].isReceive = true;
                 }
             }
        }
        //上次领取筹码时间
        Logger.i("msg.unlockCustom == " + Msg.unlock_custom);
        // DateTime.Parse throws FormatException if c_time is empty or malformed, and it parses
        // using the current culture.
        CGameData.Instance().GetPlayerGameShopLog().LastGetDateTime = DateTime.Parse(Msg.c_time);
        // The unlocked stage count is stored minus one, so 4 gives WinLevel 3 and 0 gives -1.
        // UpdateWinLevel runs after the value is set.
        CGameData.Instance().GetSceneProgress().WinLevel = Msg.unlock_custom - 1;
        CGameData.Instance().GetSceneProgress().UpdateWinLevel();
        CGameData.Instance().GetCrystalData().SetLastLevel();
        CGameData.Instance().GetCrystalData().InitSkill();
        // The last step asks the server for the player's scene progress, after all the fields
        // above are filled in.
        ISingleton<CNetWorkDataManager>.Instance().GetPlayerSceneProcess();
    }
    /// <summary>
    /// Parses "id_number" pairs separated by '|'. For example, "2_1|8_1" adds id 2 to the shop list
    /// and calls SetPremiumGiftComplete(16) for id 8. A pair without exactly two parts is skipped,
    /// a non-numeric part makes int.Parse throw, and a null string throws at Split.
    /// </summary>
    private void GetShopLog(string shop)
    {
        // The list and premium gifts are cleared first, so each login reply replaces the previous
        // purchase record instead of adding to it.
        Calratec.CGameData.Instance().GetPlayerGameShopLog().GetShopList.Clear();
        Calratec.CGameData.Instance().GetPlayerGameShopLog().ResetPremiumGift();
        string[] shopLogList = shop.Split('|');
        foreach (string strList in shopLogList)
        {
            string[] shopLogTmp = strList.Split('_');
            if (shopLogTmp.Length != 2)
                continue;
            CShopLog shopLog = new CShopLog();
            // Position 0 is the id and position 1 is the count. The Length check above guarantees
            // that both are present.
            for (int i = 0; i < shopLogTmp.Length; i++)
            {
                if (i == 0)
                {
                    shopLog.id = int.Parse(shopLogTmp[i]);
                }
                else if (i == 1)
                {
                    shopLog.number = int.Parse(shopLogTmp[i]);
                }
            }
            // Ids above 6 are recorded as premium gifts at id + 8 and are not added to the regular
            // list. Ids 6 and below go to the list.
            if(shopLog.id > 6)
                CGameData.Instance().GetPlayerGameShopLog().SetPremiumGiftComplete(shopLog.id + 8);
            else
                Calratec.CGameData.Instance().GetPlayerGameShopLog().GetShopList.Add(shopLog);
            // IsRecharge is set true as soon as the list holds an entry and is never reset here. A
            // string with only premium ids leaves it unchanged.
            if (Calratec.CGameData.Instance().GetPlayerGameShopLog().GetShopList.Count != 0)
            {
                Calratec.CGameData.Instance().GetPlayerGameShopLog().IsRecharge = true;
            }
        }
    }
    /// <summary>
    /// Sends login request 1001 with a fixed channel and the local time in "yyyy-MM-dd HH:mm:ss".
    /// The player id goes to SendObject, not into the message.
    /// </summary>
    public void SendLogin(long loginid)
    {
        pb_message.LoginReq Msg = new pb_message.LoginReq();
        Msg.channel = "zenvalor";
        Msg.c_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        int cmd = 1001;
        CNetWorkManager.GetInstance().SendObject(Msg, cmd, loginid);
    }

    /// <summary>
    /// nt登录
    /// </summary>
    /// <param name="uid">Uid.</param>
    public void Login(int uid)
    {
       
        // uid 1 selects a guest login and any other value selects a channel login. The method only
        // sets the flag and logs; it sends nothing.
        if (uid == 1)
        {
            CGlobleConfig.IsLoginZenvaLor = false;
            Logger.i("正在申请游客登录");
        }
        else
        {
            CGlobleConfig.IsLoginZenvaLor = true;
            Logger.i("正在申请易信登录");
        }
    }
    /// <summary>
    /// 游戏验证
    /// </summary>
    public void SendCheckLogin()
    {
        // The flag is set before the request is built, so a channel login is assumed from this
        // point.
        CGlobleConfig.IsLoginZenvaLor = true;
       
        Logger.i("发送验证");
        pb_message.CheckUserReq Msg = new pb_message.CheckUserReq();
        Msg.app_channel = NtUniSdk.Unity3d.SdkU3d.getAppChannel();
        Msg.channel = NtUniSdk.Unity3d.SdkU3d.getChannel();
        Msg.channel_gameid = "g0";
        Msg.deviceid = NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID");
        Msg.platform = NtUniSdk.Unity3d.SdkU3d.getPlatform();
        string a_str = NtUniSdk.Unity3d.SdkU3d.getChannel();
        // A null or empty UIN becomes "0", so the built identity always has a user part.
        string slog = NtUniSdk.Unity3d.SdkU3d.getPropStr("UIN") == null
            ? "0"
            : NtUniSdk.Unity3d.SdkU3d.getPropStr("UIN");
        if (slog == string.Empty)
        {
            slog = "0";
        }
        string v_str = NtUniSdk.Unity3d.SdkU3d.getPlatform() == null
            ? string.Empty
            : NtUniSdk.Unity3d.SdkU3d.getPlatform();
        string d_str = NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID") == null
            ? "0"
            : NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID");

        string fk =   slog + "@" + v_str + "." + a_str + ".win.163.com";

        Msg.sdk_uid = fk;
        Msg.sessionid = NtUniSdk.Unity3d.SdkU3d.getPropStr("SESSION");
        Msg.version = "1.0";
        Msg.udid = NtUniSdk.Unity3d.SdkU3d.getUdid();

        // The identity and session are kept in CGlobleConfig for code outside this method.
        CGlobleConfig.strAccoundid = Msg.sdk_uid;
        CGlobleConfig.strSessionid = Msg.sessionid;

        Logger.i("SendCheckLogin strAccoundid:" + CGlobleConfig.strAccoundid
                      + "\n    deviceid  " + Msg.deviceid);

        // Check request 1012 is sent with player id -1, because no server id is known yet.
        int cmd = 1012;
        CNetWorkManager.GetInstance().SendObject(Msg, cmd, -1);
    }

    /// <summary>
    /// 选择是否使用游客信息
    /// </summary>
    public void GetYouKeOrLogin(bool flag)
    {

        // true keeps the guest save for this account. The saved data is loaded into CGameData
        // before ClearData wipes storage. IsLoginZenvaLor is false only while the login-role log
        // is created, and is then set back to true.
        if (flag)
        {
            Logger.i("确定使用游客信息");
            CGlobleConfig.IsLoginZenvaLor = false;
            Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
            ISingleton<CGameDataConfig>.Instance().ClearData();
            CGlobleConfig.IsLoginZenvaLor = true;
            Calratec.CGameData.Instance().SaveTime();
            // Online, the game starts and the log is uploaded. Offline, the log is only saved
            // locally through SaveWriteGameLogData, and no start event is broadcast.
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                IsHaveLastLogin_ = true;
                Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                Logger.i("上传用户日志");
            }
            else
            {
                Logger.i("没有网络登录游戏");
                Calratec.CGameData.Instance().SaveWriteGameLogData();
            }
        }
        else
        {
            Logger.i("不使用游客信息,自己创建存档");
            CGlobleConfig.IsLoginZenvaLor = true;
            // false discards the guest save. Storage is cleared before it is read, the reverse of
            // the other branch, and the new data gets the current time as both create and login
            // time.
            ISingleton<CGameDataConfig>.Instance().ClearData();
            Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            Calratec.CGameData.Instance().GetPlayerDeviceData().CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Calratec.CGameData.Instance().GetPlayerDeviceData().LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            IsHaveLastLogin_ = true;
            string a_str = NtUniSdk.Unity3d.SdkU3d.getChannel();
            string slog = NtUniSdk.Unity3d.SdkU3d.getPropStr("UIN") == null
                ? "0"
                : NtUniSdk.Unity3d.SdkU3d.getPropStr("UIN");
            if (slog == string.Empty)
            {
                slog = "0";
            }
            string v_str = NtUniSdk.Unity3d.SdkU3d.getPlatform() == null
                ? string.Empty
                : NtUniSdk.Unity3d.SdkU3d.getPlatform();
            string d_str = NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID") == null
                ? "0"
                : NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID");

            string fk = slog + "@" + v_str + "." + a_str + ".win.163.com";

            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(fk,fk);
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
            IsHaveLastLogin_ = true;
            Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            Logger.i("上传用户日志");
        }
    }
    //游客登录
    public void SendLoginToServer()
    {
        // LoginId_ -1 means the server has no account. A fresh local save is created, with
        // account, activation and login logs, and the game starts. Any other id sends login 1001
        // and waits for the reply.
        if (LoginId_ == -1)
        {
            if (CGameData.Instance() != null)
            {
                CGameData.Instance().Destroy();
            }
            ISingleton<CGameDataConfig>.Instance().ClearData();
            Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            Calratec.CGameData.Instance().GetPlayerDeviceData().CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Calratec.CGameData.Instance().GetPlayerDeviceData().LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // This writes the flag through the singleton's Instance() rather than this. It is
            // assigned again on this object a few lines later.
            ISingleton<CSystemLoginDataManager>.Instance().IsHaveLastLogin_ = true;
            string a_str = NtUniSdk.Unity3d.SdkU3d.getChannel();
            string slog = NtUniSdk.Unity3d.SdkU3d.getPropStr("UIN") == null
                ? "0"
                : NtUniSdk.Unity3d.SdkU3d.getPropStr("UIN");
            if (slog == string.Empty)
            {
                slog = "0";
            }
            string v_str = NtUniSdk.Unity3d.SdkU3d.getPlatform() == null
                ? string.Empty
                : NtUniSdk.Unity3d.SdkU3d.getPlatform();
            string d_str = NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID") == null
                ? "0"
                : NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID");

            string fk = slog + "@" + v_str + "." + a_str + ".win.163.com";
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(fk, fk);
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
            Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
            IsHaveLastLogin_ = true;
            Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            Logger.i("上传用户日志");
        }
        else
        {
            SendLogin(LoginId_);
        }
    }

    /// <summary>
    /// 服务器上面最新的日志时间
    /// </summary>
    /// <param name="command"></param>
    public void OnCheckGameLogHandleEvent(ProtobufCommand command)
    {
        // The server's newest log time decides the source. An unparsable or empty time means the
        // server has no log, so the local data is used.
        GetCTimeMsg msg = (GetCTimeMsg)command.Object;
        Logger.i("服务器日志时间为：" + msg.c_time);
        DateTime time;
        if (!DateTime.TryParse(msg.c_time, out time))
        {
            //无日志
            ReadyUseLocalOrServer(true);
        }
        else
        {
            time = DateTime.Parse(msg.c_time);
            // A server log exists but the local log 0 is empty, so the local path is still taken.
            int count = ISingleton<CGameDataConfig>.Instance().ReadGameLog(0).LogList.Count;
            if (count == 0)
            {
                //有日志
                //本地日志无数据
                ReadyUseLocalOrServer(true);
                return;
            }
            // Compares the newest local entry, the last one in LogList, with the server time. For
            // example, local 10:05 against server 10:00 gives +300 s, so local is used. An equal
            // or older local time reloads LoginId_ from the saved UseID and logs in to the server.
            // An unparsable CreateTime throws.
            string LoaclLogTime = ISingleton<CGameDataConfig>.Instance().ReadGameLog(0).LogList[count - 1].CreateTime;
            if (DateTime.Parse(LoaclLogTime).Subtract(time).TotalSeconds > 0)
            {
                ReadyUseLocalOrServer(true);
            }
            else
            {
                LoginId_ = ISingleton<CGameDataConfig>.Instance().ReadPlayerDeviceData().UseID;
                ReadyUseLocalOrServer(false);
            }
        }
    }

    /// <summary>
    /// 发送本地日志时间给服务器
    /// </summary>
    private void SendGameLogTimeToServer()
    {
        // Only ZenvaLorLogin calls this, when a local log matches LoginId_ and the network is
        // available.
        ISingleton<CNetWorkDataManager>.Instance().GetServerLogTime();
    }

    /// <summary>
    /// 是否执行使用本地日志
    /// </summary>
    /// <param name="IsLocal">If set to <c>true</c> is local.</param>
    public void ReadyUseLocalOrServer(bool IsLocal)
    {
        // true loads the saved data, starts the game and uploads the local log. false goes through
        // SendLoginToServer, which may still create a new local save when LoginId_ is -1.
        Logger.i("检验出是否用本地日志!");
        if (IsLocal)
        {
            Logger.i("用本地日志");
            Logger.i("上传本地日志");
            Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            IsHaveLastLogin_ = true;
            Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        }
        else
        {
            Logger.i("不使用本地日志,则进行登录获取服务器数据");
            SendLoginToServer();
        }
    }

    /// <summary>
    /// 游客登录
    /// </summary>
    public void YouKeLogin()
    {
        // Guest entry point. It records the app channel and sets up ordering, and registers
        // products only while CGlobleConfig.IsRegisterProduct is false.
        Logger.i("检验是否有本地游客登录");
        CGlobleConfig.App_channel = NtUniSdk.Unity3d.SdkU3d.getAppChannel();
        Logger.i("渠道号为：   " + CGlobleConfig.App_channel);
        ISingleton<CGameOrderManager>.Instance().InitOrderChannelID();
        if (!CGlobleConfig.IsRegisterProduct)
        {
            ISingleton<CGameOrderManager>.Instance().RegisterProductbyChannel();
        }
        CGlobleConfig.IsLoginZenvaLor = false;
        // A positive log count whose saved UseID equals LoginId_ means this device's own guest log
        // exists.
        if (ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() > 0 && ISingleton<CGameDataConfig>.Instance().ReadPlayerDeviceData().UseID == LoginId_)
        {
            Logger.i("有本地日志");
            // Online broadcasts EN_GOTO_START_GAME and uploads the log. Offline broadcasts
            // EN_GET_SCENE_INFO_COMPLETE without an upload, and also overwrites CreateTime.
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                Calratec.CGameData.Instance().GetPlayerDeviceData().LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            }
            else
            {
                Logger.i("网络异常，进行登录");
                Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                Calratec.CGameData.Instance().GetPlayerDeviceData().CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                Calratec.CGameData.Instance().GetPlayerDeviceData().LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
            }
        }
        else
        {
            Logger.i("本地没有日志");
            // A log count of exactly 0 forces IsHaveLastLogin_ true. The "never logged in" branch
            // is therefore reached only when the count is not 0 and the flag is still false, for
            // example a negative count after GotoLogin found no record.
            if (ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() == 0)
            {
                IsHaveLastLogin_ = true;
                
            }
            if (IsHaveLastLogin_)
            {
                Logger.i("在本地登录过");
                if (CNetWorkManager.GetInstance().IsHaveNetWork())
                {
                    Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                    Calratec.CGameData.Instance().GetPlayerDeviceData().LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                    Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
                    ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                }
                else
                {
                    Logger.i("网络异常，进行登录");
                    Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                    Calratec.CGameData.Instance().GetPlayerDeviceData().LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                    Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
                }
            }
            else
            {
                Logger.i("在本地没有登录过");
                // A new guest's account and activation logs are keyed by CGlobleConfig.strUdid.
                // Online and offline differ only in the upload and in which event is broadcast.
                if (CNetWorkManager.GetInstance().IsHaveNetWork())
                {
                    Logger.i("有网络，发送验证，判断服务器上面是否有账户记录");
                    IsHaveLastLogin_ = true;
                    Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                    Calratec.CGameData.Instance().GetPlayerDeviceData().CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Calratec.CGameData.Instance().GetPlayerDeviceData().LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(CGlobleConfig.strUdid, CGlobleConfig.strUdid);
                    Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
                    Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                    IsHaveLastLogin_ = true;
                    Messenger.Broadcast(ESystemEventType.EN_GOTO_START_GAME);
                    ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                }
                else
                {
                    Logger.i("没有网络，进行本地登录");
                    Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                    Calratec.CGameData.Instance().GetPlayerDeviceData().CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Calratec.CGameData.Instance().GetPlayerDeviceData().LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateCreateAccountLog(CGlobleConfig.strUdid, CGlobleConfig.strUdid);
                    Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateActivationLog();
                    Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                    Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
                }
            }
        }

    }

    /// <summary>
    /// 易信登录
    /// </summary>
    public void ZenvaLorLogin()
    {
        // Channel-account entry point. It has the same channel and product setup as YouKeLogin,
        // then checks the cases in order: matching local log, some local log, existing account,
        // new account.
        Logger.i("有渠道登录信息");
        Logger.i("是否有该帐号对应的本地渠道日志");
        CGlobleConfig.App_channel = NtUniSdk.Unity3d.SdkU3d.getAppChannel();
        Logger.i("渠道号为：   " + CGlobleConfig.App_channel);
        ISingleton<CGameOrderManager>.Instance().InitOrderChannelID();
        if (!CGlobleConfig.IsRegisterProduct)
        {
            ISingleton<CGameOrderManager>.Instance().RegisterProductbyChannel();
        }
        CGlobleConfig.IsLoginZenvaLor = true;
        Logger.i(ISingleton<CGameDataConfig>.Instance().ReadPlayerDeviceData().UseID);
        // Matching log: the saved UseID equals LoginId_ and is not -1, so the local and server
        // logs must be compared.
        if (ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() > 0 && ISingleton<CGameDataConfig>.Instance().ReadPlayerDeviceData().UseID == LoginId_ && LoginId_ != -1)
        {
            Logger.i("有对应的日志,判断当前本地日志跟网络渠道日志，哪个新？");
            // Online, the choice is postponed until the server's log time is known. Offline, the
            // local data is used directly with LoginId_ as UseID.
            if (CNetWorkManager.GetInstance().IsHaveNetWork())
            {
                Logger.i("发送最新的日志时间给服务端进行验证");
                SendGameLogTimeToServer();
            }
            else
            {
                Logger.i("网络异常，本地进入游戏");
                Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                Calratec.CGameData.Instance().GetPlayerDeviceData().UseID = LoginId_;
                Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
            }
        }
        else if (ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() > 0)
        {

            // A local log exists but belongs to a different or unknown id. The saved data is
            // loaded and its log is uploaded, without broadcasting a start event here.
            IsBeforeLoginToLog = true;
            Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
        }
        else if(!IsNewAccoundId)
        {
            // Existing server account with no local log. A recorded previous login enters with
            // local data; otherwise the server data is downloaded.
            Logger.i("是否上次有在这里登录过？");
            if (IsHaveLastLogin_)
            {
                Logger.i("上次登录过，但是当前没有日志,进行请求每日签到，邮件，商城等");
                Calratec.CGameData.SetInstance(ISingleton<CGameDataConfig>.Instance().ReadPlayerData());
                Calratec.CGameData.Instance().GetPlayerDeviceData().UseID = LoginId_;
                Calratec.CGameData.Instance().GetWriteGameLogMgr().CreateLoginRoleLog();
                Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
            }
            else
            {
                Logger.i("本地没有登录记录，就下载服务器数据");
                SendLoginToServer();
            }
        }
        else
        {
            // New account. Here a count of 0 or more counts as a guest log, unlike the > 0 tests
            // above, and the player is asked whether to keep it. GetYouKeOrLogin(true/false)
            // carries out keeping or discarding that save.
            Logger.i("是新用户，检验是否有游客日志");
            CGlobleConfig.IsLoginZenvaLor = false;
            if (ISingleton<CGameDataConfig>.Instance().IsHaveGameLog() >= 0)
            {
                Logger.i("有游客日志，提示玩家是否使用游客日志登录");
                Messenger.Broadcast(ESystemEventType.EN_USER_YOUKE_TO_LOGIN);
            }
            else
            {
                // With no guest log the channel flag is restored to true, and SendLoginToServer
                // creates a local save because LoginId_ is -1.
                CGlobleConfig.IsLoginZenvaLor = true;
                Logger.i("没有游客日志,进行登录获取服务器数据");
                SendLoginToServer();
            }
        }
    }

    /// <summary>
    /// 进行登录,登录游客或者易信
    /// </summary>
    /// <returns>The login.</returns>
    public long GotoLogin()
    {
        // A UserID of 0 means there is no last-login record. Only a channel record returns its id:
        // {42, channel} returns 42, while {42, guest} sets LoginId_ to 42 but returns 0, and no
        // record also returns 0.
        CLastLoginData lastLoginData = ISingleton<CGameDataConfig>.Instance().ReadLastLoginData();
        Logger.i("判断是否有上次的登录信息");
        Logger.i(lastLoginData.UserID);
        if (lastLoginData.UserID != 0)
        {
            Logger.i("有登录信息！判断上次登录的是否是渠道帐号信息");
            if (lastLoginData.IsLoginZenvaLor)
            {
                LoginId_ = lastLoginData.UserID;
                CGlobleConfig.IsLoginZenvaLor = lastLoginData.IsLoginZenvaLor;
                IsHaveLastLogin_ = true;
                return LoginId_;
            }
            LoginId_ = lastLoginData.UserID;
            IsHaveLastLogin_ = true;
            CGlobleConfig.IsLoginZenvaLor = false;
            Logger.i("上次登录的为游客登录");
            return 0;
        }
        else
        {
            Logger.i("没有上次登录的信息");
            IsHaveLastLogin_ = false;
            return 0;
        }
    }
}
