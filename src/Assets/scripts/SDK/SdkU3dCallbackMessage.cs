/*
 * Receives string messages sent from the native SDK layer to this Unity component and turns them
 * into game state, log lines and Messenger events. OnSdkMsgCallback parses a JSON envelope of
 * callbackType, code and data, then dispatches by callbackType to private handlers; login, logout
 * and order results are re-broadcast so other systems can react. Device info, network type and
 * share completion arrive through their own public methods and write straight into CGlobleConfig,
 * PlayerPrefs and the daily-task data. Two coroutines post form fields to HTTP endpoints and log
 * how the JSON reply turns out. Every handler logs through log, which also passes the text up the
 * transform hierarchy as a setMessage message. ShareInfo packs share fields into a LitJson object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
namespace NtUniSdk.Unity3d
{
        /// <summary>
        /// Each public handler takes exactly one string argument, which is the only shape a message
        /// sent by method name can carry, so changing a name or signature breaks any sender that
        /// addresses it by name.
        /// </summary>
        public class SdkU3dCallbackMessage : MonoBehaviour
        {
                public void GetMD5HandleEvent(string md5)
                {
                    // The value is only logged here; CGlobleConfig.AppMd5 is filled from
                    // PlayerPrefs in OnGetUdidCallBack instead.
                    Debug.Log("Md5== " + md5);
                }

                public void OnNetWorkChange(string info)
                {
                    Debug.Log("网络类型为  " + info);
                    // int.Parse throws FormatException on a non-numeric string and nothing here
                    // catches it, so in that case NetWorkType keeps its old value after the log
                    // line has already run.
                    CGlobleConfig.NetWorkType = int.Parse(info);
                }

                public void OnGetShareDataComplete(string info)
                {
                    Debug.Log("分享成功!   " + info);
                    // Index 6 of the day-task list is the entry completed by sharing, so the list
                    // must hold at least seven entries or this throws; IsComplete together with
                    // CurNum = 1 marks it done.
                    Calratec.CGameData.Instance().GetDayTaskData()[6].IsComplete = true;
                    Calratec.CGameData.Instance().GetDayTaskData()[6].CurNum = 1;
                    // The whole list is written back so the completion persists, and this happens
                    // before the share panel closes.
                    Calratec.CGameDataConfig.Instance().WriteDayTaskData(Calratec.CGameData.Instance().GetDayTaskData());

                    CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_SHARE_PANEL, true);
                }

                public void OnGetUdidCallBack(string deveinfo)
                {
                    Debug.Log("从设备上获得:  " + deveinfo);
                    // Expects at least seven '|'-separated fields in a fixed order: udid, IP, MAC,
                    // OS name, OS version, device model, app version. Extra fields are ignored.
                    // With only five fields, the first five assignments succeed and then
                    // strArray[5] throws IndexOutOfRangeException, so the model and version stay
                    // unchanged.
                    string[] strArray = deveinfo.Split('|');
                    CGlobleConfig.strUdid = strArray[0];
                    CGlobleConfig.strIP = strArray[1];
                    CGlobleConfig.strMACddr = strArray[2];
                    CGlobleConfig.strOSName = strArray[3];
                    CGlobleConfig.strOSVer = strArray[4];
                    CGlobleConfig.strDeviceModel = strArray[5];
                    CGlobleConfig.App_ver = strArray[6];

                    // Only a stored 1 means true; the default 0, or any other stored value, gives
                    // false.
                    CGlobleConfig.IsPoJieThisApp_ = PlayerPrefs.GetInt("IsPoJie",0)==1 ;
                    // The version saved on the previous run is compared with the one just
                    // reported. On a first run nothing is stored, so the default "0" is compared
                    // and a real version string falls through to the else branch.
                    string verpprefs =  PlayerPrefs.GetString("VER","0");
                    if(CGlobleConfig.App_ver.Equals(verpprefs))
                    {
                        // Same build as last time: the cached MD5 is reused, or "0" if none was
                        // ever saved.
                        CGlobleConfig.AppMd5 = PlayerPrefs.GetString("MD5","0");
                        Debug.Log("版本相同 直接使用：  " + CGlobleConfig.AppMd5);
                    }
                    else
                    {
                        // A new build overwrites the saved version and resets the saved MD5 to
                        // "0", so an MD5 cached for the previous build is not carried over.
                        PlayerPrefs.SetString("VER",CGlobleConfig.App_ver);
                        PlayerPrefs.SetString("MD5","0");
                        Debug.Log("版本不同替换版本跟md5:  "+PlayerPrefs.GetString("MD5") + "    " + PlayerPrefs.GetString("VER"));
                        CGlobleConfig.AppMd5 = "0";
                    }
                }

                /// <summary>
                /// The envelope must look like {"callbackType": string, "code": int, "data": ...}.
                /// The LitJson casts below throw if a key is missing or holds the wrong JSON type,
                /// and a parse failure throws before any dispatch happens.
                /// </summary>
                public void OnSdkMsgCallback(string jsonstr)
                {
                        log("CallbackMessage - OnGameSdkCallback message: jsonstr=" + jsonstr);
                        JsonData msgData = JsonMapper.ToObject(jsonstr);
                        // The match is case-sensitive and exact. "onLogoutDone" starts with a
                        // lower-case letter while the other types are capitalised, and the SDK has
                        // to send that exact spelling.
                        string callbackType = (string)msgData["callbackType"];
                        int code = (int)msgData["code"];
                        JsonData data = msgData["data"];

                    // A callbackType that matches no case is dropped without logging anything
                    // beyond the line above.
                    switch (callbackType)
                        {
                        case "OnFinishInit":
                        {
                            // For the cases that cast data to string, data must be a JSON string;
                            // an object, number or bool there makes the cast throw.
                            OnFinishInit(code,(string)data);
                            break;
                        }
                            //SSO登录成功
                        case "OnLoginDone": {
                            OnLoginDone(code,(string)data);
                             // The broadcast follows OnLoginDone, so listeners are signalled only
                             // after the login has been logged, and only for this callback type.
                             Messenger.Broadcast(ESystemEventType.EN_USER_LOGIN_DONE);
                            break;
                                    }

                            //注销成功
                        case "onLogoutDone": {
                            OnLogoutDone(code,(string)data);
                            Messenger.Broadcast(ESystemEventType.EN_USER_LOGOUT_DONE);

                            break;
                            }
                    
                            //请求离开SDK
                        case "OnLeaveSdk": {
                            OnLeaveSdk(code,(string)data);

                            break;
                            }
                            //验证订单
                        case "OnOrderCheck": {
                            // Order data stays as raw JsonData because it is a JSON object that
                            // NtOrderInfo.FromJsonData parses field by field.
                            OnOrderCheck(code,data);
                            break;
                                    }
                    
                            //接着玩 (暂时不用)
                        case "OnContinue":{
                            OnContinue(code,(string)data);
                            break;
                                    }
                            //退出界面
                        case "OnExitView":{
                            OnExitView(code,(string)data);
                            break;
                                    }
                            //查询好友列表
                        case "OnQueryFriendList":{
                            break;
                                            }
                            //查询可邀请好友列表
                        case "OnQueryAvailablesInvitees":{
                            break;
                                            }
                            //查询自己的状态
                        case "OnQueryMyAccount":{
                            break;
                                            }
                            //申请添加好友
                        case "OnApplyFriend":{
                            break;
                                            }
                            //大V绑定（暂时不用，游戏调用后通过回调返回，其他完全不知道）
                        case "OnIsDarenUpdated":{
                            // For this type, data must be a JSON boolean.
                            OnIsDarenUpdated(code, (bool)data);
                            break;
                                            }
                            //查询排行榜
                        case "OnQueryRank":{
                            break;
                                }
                        }
                        return;
                }

                //初始化
                private void OnFinishInit(int code, string msg)
                {
                        log(string.Format("CallbackMessage - OnFinishInit: code={0}, msg={1}", code, msg));
                }


                //登录成功
                private void OnLoginDone(int code, string msg)
                {
                        log(string.Format("CallbackMessage - OnLoginDone: code={0}, msg={1}", code, msg));
                        // UIN falls back to "0" when absent, and the session is written as "***",
                        // so the real session value never reaches the log.
                        log(string.Format("uid={0}, session={1}", SdkU3d.getPropStr("UIN") != null ? SdkU3d.getPropStr("UIN") : "0", "***"));
                }

                //第二版本登录验证
                IEnumerator validateAccessTokenUsingOauthCodeGAS()
                {
                        log("validateAccessTokenUsingOauthCodeGAS");
                        // This is a coroutine and only runs when it is passed to StartCoroutine.
                        // It builds a form, waits for the POST, then reads the reply's code; every
                        // outcome is only logged, and nothing is returned or broadcast.
                        WWWForm form = new WWWForm();
                        string channel_name = SdkU3d.getChannel();
                        // A null UIN and an empty UIN both end up as "0", the null case here and
                        // the empty case just below.
                        string uid = (null == SdkU3d.getPropStr("UIN")) ? "0" : SdkU3d.getPropStr("UIN");
                        if (uid == string.Empty)
                        {
                                uid = "0";
                        }
                        string platform = (SdkU3d.getPlatform() == null) ? string.Empty : SdkU3d.getPlatform();
                        string deviceId = (null == SdkU3d.getPropStr("DEVICE_ID")) ? "0" : SdkU3d.getPropStr("DEVICE_ID");
                        string username = uid + "@" + platform + "." + channel_name + ".win.example";

                        form.AddField("gameid", "g0");
                        form.AddField("hostid", "600");
                        form.AddField("channel", channel_name);
                        form.AddField("platform", platform);
                        form.AddField("ip", "127.0.0.1");
                        form.AddField("username", username);
                        form.AddField("sessionid", SdkU3d.getPropStr("SESSION"));
                        form.AddField("deviceid", deviceId);
                        form.AddField("channel_gameid", "g0");	//资讯类为gi，其他为g0
                        form.AddField("app_channel", channel_name + "_appchannel");
                        string postUrl = "http://203.0.113.10:9999/sauth";

                        // The logged query repeats the form values but prints "***" for the
                        // session id, so the log never carries the real session.
                        log(string.Format("validateAccessTokenUsingOauthCodeGAS:{0}?gameid={1}&hostid={2}&channel={3}&platform={4}&ip={5}&username={6}&sessionid={7}&deviceid={8}&channel_gameid={9}&app_channel={10}"
                                                  , postUrl, "g0", "600", channel_name, platform, "127.0.0.1", username, "***", deviceId, "g0", channel_name + "_appchannel"));
                        WWW www = new WWW(postUrl, form);
                        yield return www;
                        string errorRet = string.Empty;
                        if (!string.IsNullOrEmpty(www.error))
                        {
                                //请求错误
                                errorRet = "WWW error: " + www.error + "content: " + www.text;
                                log(errorRet);
                        }
                        else
                        {
                                // JsonMapper.ToObject throws on a body that is not valid JSON,
                                // which ends the coroutine with an exception rather than a logged
                                // error.
                                JsonData jsonNode = JsonMapper.ToObject(www.text);

                                log("validateAccessTokenUsingOauthCodeGAS " + www.text);

                                int code = (int)jsonNode["code"];
                                // Every branch ends the coroutine with yield break, so the
                                // outcomes differ only in their log text. 200 logs success, and a
                                // code not listed here ends silently.
                                switch (code)
                                {
                                        //请求参数出错
                                        case 400:
                                                // subcode is read only for a 400 reply; any value
                                                // other than 0 or 1, for example 2, is reported as a
                                                // bad gameid.
                                                int subCode = (int)jsonNode["subcode"];
                                                if (subCode == 0)
                                                {
                                                        errorRet = "validateAccessTokenUsingOauthCodeGAS code 400: unknown cmd";  //未知命令
                                                }
                                                else if (subCode == 1)
                                                {
                                                        errorRet = "validateAccessTokenUsingOauthCodeGAS code 400: invalid param";  //非法参数
                                                }
                                                else
                                                {
                                                        errorRet = "validateAccessTokenUsingOauthCodeGAS code 400: bad gameid";  //bad gameid
                                                }

                                                log(errorRet);
                                                yield break;

                                        case 401:
                                                errorRet = "validateAccessTokenUsingOauthCodeGAS code 401: auth fail";  //登录失败
                                                log(errorRet);
                                                yield break;

                                        case 501:
                                                errorRet = "validateAccessTokenUsingOauthCodeGAS code 501: internal error";  //服务器内部错误
                                                log(errorRet);
                                                yield break;

                                        case 502:
                                                errorRet = "validateAccessTokenUsingOauthCodeGAS code 502: external system error";  //外部系统错误
                                                log(errorRet);
                                                yield break;

                                        case -1:
                                                errorRet = "validateAccessTokenUsingOauthCodeGAS :parse code error";  //json解析错误
                                                log(errorRet);
                                                yield break;

                                        case 200:
                                                //token校验成功
                                                log("jfLogin OK!");
                                                yield break;
                                                
                                        default:
                                                yield break;
                                }
                        }
                }

                //注销成功
                private void OnLogoutDone(int code, string msg)
                {
                        log(string.Format("CallbackMessage - OnLogoutDone: code={0}, msg={1}", code, msg));
                }

                //请求离开SDK
                private void OnLeaveSdk(int code, string msg)
                {
                        log(string.Format("CallbackMessage - OnLeaveSdk: code={0}, msg={1}", code, msg));
                }

                //验证订单
                private void OnOrderCheck(int code, JsonData jsonOrder)
                {
                        NtOrderInfo order = NtOrderInfo.FromJsonData(jsonOrder);
                        log(string.Format("CallbackMessage - OnOrderCheck: code={0} order={1} status={2}",
                                                          code, order.orderId, order.orderStatus));
                        // A status that is still being checked is treated the same way as one that
                        // already passed, so both enter the success path.
                        if (order.orderStatus == OrderStatus.OS_SDK_CHECK_OK || order.orderStatus == OrderStatus.OS_SDK_CHECKING)
                        {
                                log("order.orderStatus == OrderStatus.OS_SDK_CHECK_OK");
                                //安全需求:客户端发送订单ID到服务端，然后服务端获取登入时的包含机器信息和用户信息段，发送到服务器
                                //验证订单
                                if (CGlobleConfig.IsLoginZenvaLor == true )
                                {
                                    // When IsLoginZenvaLor is true, the order goes to the server
                                    // for checking. Otherwise EN_ORDER_SUCCE is broadcast at once
                                    // with the order as its argument.
                                    CNetWorkDataManager.Instance().CheckOrderId(order);
                                }
                                else
                                {
                                     Messenger.Broadcast(ESystemEventType.EN_ORDER_SUCCE, order);
                                }
                            
                        }
                        else if (order.orderStatus == OrderStatus.OS_SDK_CHECK_ERR)
                        {
                                //订单验证受理失败
                        }
                }

                IEnumerator validateMpayResult(NtOrderInfo order)
                {
                        log("validateMpayResult");
                        WWWForm form = new WWWForm();
                        string channel_name = SdkU3d.getChannel();
                        string username = SdkU3d.getPropStr("UIN") + "@" + SdkU3d.getPlatform() + "." + channel_name + ".win.example";
                        // A missing DEVICE_ID is sent as "iphone", where the login check sends
                        // "0".
                        string deviceId = (null == SdkU3d.getPropStr("DEVICE_ID")) ? "iphone" : SdkU3d.getPropStr("DEVICE_ID");

                        form.AddField("channel", channel_name);
                        form.AddField("platform", SdkU3d.getPlatform());
                        form.AddField("app_channel", channel_name + "_appchannel");
                        form.AddField("gameid", "g0");
                        form.AddField("hostnum", "600");
                        form.AddField("userip", "127.0.0.1");
                        form.AddField("username", username);
                        form.AddField("unum", username);
                        form.AddField("aid", "123456789");	//让易盾去查询isleaf pps该字段是必传项
                        form.AddField("sessionid", SdkU3d.getPropStr("SESSION"));
                        form.AddField("devname", deviceId);
                        form.AddField("channel_gameid", "g0");//资讯类为gi，其他为g0
                        form.AddField("sn", order.orderId);
                        form.AddField("goodsid", order.productId);
                        form.AddField("goodsinfo", order.orderDesc);
                        form.AddField("goodscount", order.productCount);
                        // Appending "" turns the price into a string. originalmoney and ordermoney
                        // both carry the current price.
                        form.AddField("originalmoney", order.productCurrentPrice + "");
                        form.AddField("ordermoney", order.productCurrentPrice + "");
                        // amount is the count times 10; for example productCount 3 sends 30.
                        form.AddField("amount", order.productCount * 10);
                        form.AddField("currency", "CNY");
                        form.AddField("uinistest", 1);

                        string postUrl = "http://203.0.113.11:7660/mp/mpay_result";
                        WWW www = new WWW(postUrl, form);
                        yield return www;
                        string errorRet = string.Empty;
                        if (!string.IsNullOrEmpty(www.error))
                        {
                                //请求错误
                                errorRet = "WWW error: " + www.error + "content: " + www.text;
                                log(errorRet);
                        }
                        else
                        {
                                JsonData jsonNode = JsonMapper.ToObject(www.text);

                                log("validateMpayResult " + www.text);

                                // The reply's field is "ret", not "code"; 1 counts as success and
                                // any other value as failure.
                                int code = (int)jsonNode["ret"];
                                switch (code)
                                {
                                        case 1:     // 成功
                                                //订单验证成功
                                                log("jfOrder OK!");

                                                yield break;

                                        default:
                                                log("jfOrder fail!");
                                                yield break;
                                }
                        }
                }
                //接着玩（暂时不用）
                private void OnContinue(int code, string msg)
                {
                        log(string.Format("CallbackMessage - OnContinue: code={0}, msg={1}", code, msg));
                }

        //游戏退出
                private void OnExitView(int code, string msg)
                {
                        log(string.Format("CallbackMessage - OnExitView: code={0}, msg={1}", code, msg));
                        // The SDK's exit runs first. Application.Quit has no effect inside the
                        // Unity editor, so only a built player actually closes.
                        SdkU3d.exit();

                        //如果不加下列的代码 则游戏不会退出
                        Application.Quit();

                }

                //查询好友列表
                private void OnQueryFriendList(int code, JsonData data)
                {
                        // One JSON line is built per account; an empty list logs an empty
                        // FriendList.
                        List<AccountInfo> list = AccountInfo.ListFromJsonData(data);
                        string echo = string.Empty;
                        foreach (AccountInfo element in list)
                        {
                                echo += element.toJsonData().ToJson() + "\n";
                        }

                        log(string.Format("CallbackMessage - OnQueryFriendList: code={0}, FriendList={1}",
                                                          code, echo));
                }

                //查询可以邀请的好友列表
                private void OnQueryAvailablesInvitees(int code, JsonData data)
                {
                        List<AccountInfo> list = AccountInfo.ListFromJsonData(data);
                        string echo = string.Empty;
                        foreach (AccountInfo element in list)
                        {
                                echo += element.toJsonData().ToJson() + "\n";
                        }
                        log(string.Format("CallbackMessage - OnQueryAvailablesInvitees: code={0}, FriendList={1}",
                                                          code, echo));
                }

                //查询自己
                private void OnQueryMyAccount(int code, JsonData data)
                {
                        // A single account object is parsed and logged again as JSON.
                        log(string.Format("CallbackMessage - OnQueryMyAccounts: code={0}, FriendList={1}",
                                                          code, AccountInfo.fromJsonData(data).toJsonData().ToJson()));
                }

                //申请成为好友
                private void OnApplyFriend(int code, bool result)
                {
                        log(string.Format("CallbackMessage - OnApplyFriend: code={0}, msg={1}", code, result));
                }

                //大V绑定
                private void OnIsDarenUpdated(int code, bool result)
                {
                        log(string.Format("CallbackMessage - OnIsDarenUpdated: code={0}, msg={1}", code, result));
                }

                //查询排行榜
                private void OnQueryRank(int code, JsonData data)
                {
                        // This builds the log the same way as the friend list, one JSON line per
                        // ranked account.
                        List<AccountInfo> list = AccountInfo.ListFromJsonData(data);
                        string echo = string.Empty;
                        foreach (AccountInfo element in list)
                        {
                                echo += element.toJsonData().ToJson() + "\n";
                        }
                        log(string.Format("CallbackMessage - OnQueryRank: code={0}, FriendList={1}",
                                                          code, echo));
                }

                private void log(string msg)
                {
                        Logger.i(msg);
                        // SendMessageUpwards calls setMessage on this GameObject and its
                        // ancestors. With the default options, Unity logs an error if none of them
                        // has a receiver.
                        this.SendMessageUpwards("setMessage", msg);
                }

                #region 通知类回调
                /// <summary>
                /// These notification handlers are private, so ordinary C# callers cannot reach
                /// them; Unity's by-name messaging can. Each one writes its text through both
                /// Debug.Log and log.
                /// </summary>
                private void NT_NOTIFICATION_REGISTER()
                {
                        Debug.Log("NT_NOTIFICATION_REGISTER");
                        string showMsg = "NT_NOTIFICATION_REGISTER\n";
                        log(showMsg);
                }

                private void NT_NOTIFICATION_LOGIN()
                {
                        Debug.Log("NT_NOTIFICATION_LOGIN");
                        // The session is masked as "***" here, just as in OnLoginDone.
                        string showMsg = "NT_NOTIFICATION_LOGIN\n"
                                + "UID:" + SdkU3d.getPropStr("UIN") + "\n"
                                + "UserName:" + SdkU3d.getPropStr("USR_NAME") + "\n"
                                + "Session:" + "***" + "\n";
                        log(showMsg);
                }

                private void NT_NOTIFICATION_LOGOUT()
                {
                        Debug.Log("NT_NOTIFICATION_LOGOUT");
                        string showMsg = "NT_NOTIFICATION_LOGOUT\n";
                        log(showMsg);
                }

                private void NT_NOTIFICATION_CLOSE_MANAGERVIEW()
                {
                        Debug.Log("NT_NOTIFICATION_CLOSE_MANAGERVIEW");
                        string showMsg = "NT_NOTIFICATION_CLOSE_MANAGERVIEW\n";
                        log(showMsg);
                }

                private void NT_NOTIFICATION_CLOSE_PAYVIEW()
                {
                        Debug.Log("NT_NOTIFICATION_CLOSE_PAYVIEW");
                        string showMsg = "NT_NOTIFICATION_CLOSE_PAYVIEW\n";
                        log(showMsg);
                }

                private void NT_NOTIFICATION_CLOSE_PAUSEVIEW()
                {
                        // The logged text ends in "PAUSEVIEWR", unlike the method name, so a log
                        // search has to use that spelling.
                        Debug.Log("NT_NOTIFICATION_CLOSE_PAUSEVIEWR");
                        string showMsg = "NT_NOTIFICATION_CLOSE_PAUSEVIEWR\n";
                        log(showMsg);
                }

                private void NT_NOTIFICATION_FINISH_INIT()
                {
                        Debug.Log("NT_NOTIFICATION_FINISH_INIT");
                        string showMsg = "NT_NOTIFICATION_FINISH_INIT\n";
                        log(showMsg);
                }
                #endregion
        }



        /// <summary>
        /// 分享需要的信息
        /// </summary>
        public class ShareInfo
        {
                /// <summary>
        /// 要分享给谁 目前无实际意义 永远传空串
        /// </summary>
                public string toUser;

                /// <summary>
        /// 分享标题
        /// </summary>
                public string title;

                /// <summary>
        /// 分享正文
        /// </summary>
                public string desc;

                /// <summary>
        ///  图片地址
        /// </summary>
                public string image;

                /// <summary>
        /// 文字
        /// </summary>
                public string text;
                /// <summary>
        /// 网址
        /// </summary>
                public string link;

                public JsonData ToJsonData()
                {
                        // A fresh JsonData becomes a JSON object once keys are assigned. The six
                        // keys match the field names exactly, so ToJson() on the result gives an
                        // object with those six members.
                        JsonData data = new JsonData();
                        data["toUser"] = (JsonData)this.toUser;
                        data["title"] = (JsonData)this.title;
                        data["desc"] = (JsonData)this.desc;
                        data["image"] = (JsonData)this.image;
                        data["text"] = (JsonData)this.text;
                        data["link"] = (JsonData)this.link;
                        return data;
                }
        }



}
