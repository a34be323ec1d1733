// Stand-in for the NetEase UniSDK's order/product/account types in NtUniSdk.Unity3d (NtOrderInfo, NtProduct, OrderStatus, AccountInfo), written from the game's callers.
using System.Collections.Generic;
using LitJson;
using Newtonsoft.Json;

namespace NtUniSdk.Unity3d
{
    public enum OrderStatus { OS_PREPARING = 0, OS_SDK_CHECKING = 1, OS_SDK_CHECK_OK = 2, OS_SDK_CHECK_ERR = 3 }

    public class NtProduct
    {
        public string id;
        public string name;
        public float price;
    }

    public class NtOrderInfo
    {
        public string orderId;
        public string productId;
        public int productCount;
        public float productCurrentPrice;
        public string orderDesc;
        public string orderChannel;
        public string orderEtc;
        public string transactionReceipt;
        public OrderStatus orderStatus;

        /// <summary>The product registered with SdkU3d.regProduct, or null.</summary>
        public static NtProduct getProduct(string pid) { return SdkU3d.FindProduct(pid); }

        public static NtOrderInfo FromJsonData(JsonData data)
        {
            return data == null ? null : JsonConvert.DeserializeObject<NtOrderInfo>(data.ToJson());
        }

        internal NtOrderInfo Clone() { return (NtOrderInfo)MemberwiseClone(); }
    }

    public class AccountInfo
    {
        public string accountId;
        public string nickname;

        public static AccountInfo fromJsonData(JsonData data)
        {
            return data == null ? new AccountInfo() : JsonConvert.DeserializeObject<AccountInfo>(data.ToJson());
        }

        public static List<AccountInfo> ListFromJsonData(JsonData data)
        {
            return data == null ? new List<AccountInfo>() : JsonConvert.DeserializeObject<List<AccountInfo>>(data.ToJson());
        }

        public JsonData toJsonData() { return JsonMapper.ToObject(JsonConvert.SerializeObject(this)); }
    }
}
