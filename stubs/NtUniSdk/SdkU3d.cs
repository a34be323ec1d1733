// Stand-in for the NetEase UniSDK's NtUniSdk.Unity3d.SdkU3d: guest sign-in and a billing check that never takes money; answers as the real one does, by SendMessage("OnSdkMsgCallback", json) to the SdkU3dCallbackMessage object.
// It also stands in for the phone's side of the WeChat share that the game asks for by name (CSdkManager.CallAndroidAPI "WeiXinShare").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NtUniSdk.Unity3d
{
    public static class SdkU3d
    {
        /// <summary>Name of the GameObject holding SdkU3dCallbackMessage (src never says; set it to match the scene).</summary>
        public static string callbackObjectName = "SdkU3dCallbackMessage";
        // The game's own channel, which its login (CSystemLoginDataManager) and order tables (COrderConfig) name.
        public static string appChannel = "zenvalor";
        public static string channel = "zenvalor";
        public static string payChannel = "zenvalor";
        public static string platform = "pc";
        public static string sdkVersion = "1.0.0";
        /// <summary>Device id and guest uid: derived from this machine and user, so the same across runs.</summary>
        public static string udid = StableId("udid");
        public static string guestUid = StableId("guest");
        /// <summary>What getPropStr answers; UIN, SESSION and USR_NAME are set by ntLogin and removed by ntLogout.</summary>
        public static readonly Dictionary<string, string> props = new Dictionary<string, string> { { "DEVICE_ID", udid } };

        static bool inited, loggedIn;
        static readonly Dictionary<string, NtProduct> products = new Dictionary<string, NtProduct>();
        static readonly HashSet<string> paidOrders = new HashSet<string>();
        static readonly Dictionary<string, NtOrderInfo> unpaidOrders = new Dictionary<string, NtOrderInfo>();
        static readonly List<NtOrderInfo> checkedOrders = new List<NtOrderInfo>();

        public static string getAppChannel() { return appChannel; }
        public static string getChannel() { return channel; }
        public static string getChannelByImsi() { return ""; }             // no SIM card here
        public static string getChannelByImsiEx() { return payChannel; }  // falls back to the non-carrier pay channel
        public static string getPayChannel() { return payChannel; }
        public static string getPayChannelByPid(string pid) { return payChannel; }
        public static string getPlatform() { return platform; }
        public static string getSDKVersion(string channelName) { return sdkVersion; }
        public static string getUdid() { return udid; }
        public static string getPropStr(string key)
        {
            string v;
            return key != null && props.TryGetValue(key, out v) ? v : "";
        }
        public static bool hasLogin() { return loggedIn; }
        public static void ntSetFloatBtnVisible(bool visible) { }
        public static void exit() { }   // the game quits itself right after

        /// <summary>Signs in as this machine's guest; answers OnLoginDone, code 0.</summary>
        public static void ntLogin()
        {
            loggedIn = true;
            props["UIN"] = guestUid;
            props["SESSION"] = Guid.NewGuid().ToString("N");
            props["USR_NAME"] = "guest";
            Callback("OnLoginDone", 0, "guest");
        }

        /// <summary>Signs out; answers onLogoutDone, code 0.</summary>
        public static void ntLogout()
        {
            loggedIn = false;
            props.Remove("UIN"); props.Remove("SESSION"); props.Remove("USR_NAME");
            Callback("onLogoutDone", 0, "");
        }

        public static void regProduct(string pid, string name, float price, int eRatio, Dictionary<string, string> extPayInfo)
        {
            products[pid] = new NtProduct { id = pid, name = name, price = price };
        }

        internal static NtProduct FindProduct(string pid)
        {
            NtProduct p;
            return pid != null && products.TryGetValue(pid, out p) ? p : null;
        }

        /// <summary>Checks (i.e. "pays") an order; answers OnOrderCheck with the order. Nobody pays here, so the answer is
        /// OS_SDK_CHECK_ERR (code 1) unless a test has called SetOrderPaidForTest for its id: then OS_SDK_CHECK_OK (code 0).</summary>
        public static void ntCheckOrder(NtOrderInfo info)
        {
            NtOrderInfo o = info.Clone();
            o.orderId = o.orderId ?? "";
            if (paidOrders.Contains(o.orderId)) { Complete(o); return; }
            o.orderStatus = OrderStatus.OS_SDK_CHECK_ERR;
            unpaidOrders[o.orderId] = o;
            Callback("OnOrderCheck", 1, JObject.FromObject(o));
        }

        /// <summary>Paid orders that were checked and not yet removed.</summary>
        public static NtOrderInfo[] getCheckedOrders() { return checkedOrders.Select(o => o.Clone()).ToArray(); }

        public static void removeCheckedOrders(string orderId) { checkedOrders.RemoveAll(o => o.orderId == orderId); }

        /// <summary>For tests only (nothing in the game calls it): marks the order paid. An order already checked unpaid
        /// is answered again, now OS_SDK_CHECK_OK, as when a payment completes late; a later ntCheckOrder of it answers OK.</summary>
        public static void SetOrderPaidForTest(string orderId)
        {
            paidOrders.Add(orderId);
            NtOrderInfo o;
            if (unpaidOrders.TryGetValue(orderId, out o)) Complete(o);
        }

        /// <summary>The WeChat share (type 1/3 to a friend, 2/4 to the moments; an image, the page's url and title): there is
        /// no WeChat here, so the share is taken as done at once, and answered as the phone's side answers, by
        /// SendMessage("OnGetShareDataComplete", type) to the SdkU3dCallbackMessage object.</summary>
        public static void WeiXinShare(int type, string imgurl, string url, string title)
        {
            UnityEngine.GameObject go = UnityEngine.GameObject.Find(callbackObjectName);
            if (go != null) go.SendMessage("OnGetShareDataComplete", type.ToString());
        }

        static void Complete(NtOrderInfo o)
        {
            unpaidOrders.Remove(o.orderId);
            o.orderStatus = OrderStatus.OS_SDK_CHECK_OK;
            checkedOrders.RemoveAll(c => c.orderId == o.orderId);
            checkedOrders.Add(o.Clone());
            Callback("OnOrderCheck", 0, JObject.FromObject(o));
        }

        // The real SDK initialises on its own at start-up and says so with OnFinishInit: here, before the first answer.
        static void Callback(string callbackType, int code, JToken data)
        {
            if (!inited) { inited = true; Deliver("OnFinishInit", 0, "ok"); }
            Deliver(callbackType, code, data);
        }

        static void Deliver(string callbackType, int code, JToken data)
        {
            string json = new JObject { { "callbackType", callbackType }, { "code", code }, { "data", data } }.ToString(Formatting.None);
            UnityEngine.GameObject go = UnityEngine.GameObject.Find(callbackObjectName);
            if (go != null) go.SendMessage("OnSdkMsgCallback", json);
        }

        static string StableId(string salt)
        {
            byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes(salt + "|" + Environment.MachineName + "|" + Environment.UserName));
            return Convert.ToHexString(h, 0, 8).ToLowerInvariant();
        }
    }
}
