/*
 * Starts in-app purchases and hands them to the payment SDK. The constructor picks an order
 * channel, and RegisterProductbyChannel registers every configured product under that channel.
 * SendOrderReq finds the registered product, stores it in orderProduct_ and routes by the
 * product's pay channel. For the four carrier channels, a builder makes an order locally with a
 * generated id of fixed length and submits it through ntCheckOrder. Any other channel asks the
 * server for an order id instead, and Order() then submits using msg_order_status and
 * msg_order_id. Order() therefore depends on a prior SendOrderReq having set orderProduct_.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NtUniSdk.Unity3d;
using System;
using Calratec;

public class CGameOrderManager : ISingleton<CGameOrderManager>
{

	public string zenvalor_order_channel="zenvalor";
    private string mm_channel_id = "mm_10086";
    private string wo_channel_id = "wo_app";
    private string egame_channel_id = "play_telecom";
    private string g10086_channel_id="g_10086";
	private string ios_channel_id="app_store";
    public string order_channel_id = string.Empty;

   
    private NtProduct orderProduct_;
    /// <summary>
    /// Product id chosen by the purchase UI; the energy window sets 6, 7 or 8 before opening the
    /// order panel.
    /// </summary>
    public int OrderPID=1;
	/// <summary>
	/// 订单确认返回
	/// </summary>
	public string msg_order_id = string.Empty;
	/// <summary>
	/// Order() submits only when this is 0; nothing in this class sets it, so it keeps its initial
	/// -2 until set from outside.
	/// </summary>
	public int msg_order_status = -2;
	public string msg_order_msg = string.Empty;
    //网易check
	public NtOrderInfo CheckProduct;
	/// <summary>
	/// Reset to 0 by every SendOrderReq.
	/// </summary>
	public int ReqCheckCount;

    //需要发货的订单
	public List<NtOrderInfo> NotDeliverNtOrderInfos = new List<NtOrderInfo>();
    public List<NtOrderInfo> NotDeliverNtOrderPackInfos = new List<NtOrderInfo>();

    public Queue<string> QueueInfos = new Queue<string>();

    /// <summary>
    /// Generated ids are cut or padded to this length for the MM and G10086 builders.
    /// </summary>
    private int mmorderIDLength = 16; //mm订单号长度
    /// <summary>
    /// Generated ids are cut or padded to this length for the Wo and EGame builders.
    /// </summary>
    private int woorderIDLength = 24; //wo订单号长度
    public CGameOrderManager()
    {
        // Clears the flag so that the first request for an unregistered product triggers
        // registration.
        CGlobleConfig.IsRegisterProduct = false;
        InitOrderChannelID();
    }

    public void InitOrderChannelID()
    {
        Debug.Log("SdkU3d.getAppChannel()  " + SdkU3d.getAppChannel());
        // An app channel that is one of the four carrier channels is used as is; any other app
        // channel falls back to getChannelByImsiEx.
        if (SdkU3d.getAppChannel() == g10086_channel_id
            || SdkU3d.getAppChannel() == mm_channel_id 
            || SdkU3d.getAppChannel() == wo_channel_id
            || SdkU3d.getAppChannel() == egame_channel_id)
        {
            order_channel_id = SdkU3d.getAppChannel();
        }
        else
        {
            order_channel_id = SdkU3d.getChannelByImsiEx();
        }
		Logger.i("order_channel_id   "+ order_channel_id);
    }

	/// <summary>
	/// 只有新号码才注册一下product
	/// </summary>
	public void RegisterProductbyChannel()
	{
		Logger.i("开始注册商品");
		Dictionary<int,Calratec.COrderData> orderDataList=ISingleton<COrderConfig>.instance.GetOrderTable();
		// A null table leaves IsRegisterProduct false and only shows a tip dialog, so a later
		// request will try registration again.
		if(orderDataList==null)
		{
			Logger.i("没有找到sim卡对应的渠道注册商品");
			ShowDialog("请插入sim卡");
			return;
		}

        List<Calratec.COrderData> odlist = new List<Calratec.COrderData>();
        foreach (Calratec.COrderData od in orderDataList.Values)
        {
            odlist.Add(od);
        }
        Logger.i("Count === " + odlist.Count);
        for (int i = 0; i < odlist.Count;i++ )
        {
            Logger.i("ID  === " + odlist[i].PID + "   " + odlist[i].OrderName);
            Dictionary<string, string> extPayInfo = new Dictionary<string, string>();
            // Each product's OrderName is keyed by the channel chosen at construction, so
            // registration reflects that single channel.
            extPayInfo.Add(order_channel_id, odlist[i].OrderName);
            // The PID is converted to a string, and that string is the pid that getProduct and
            // getPayChannelByPid look up later. Count is fixed at 1.
            SdkU3d.regProduct(odlist[i].PID + "", odlist[i].PName, odlist[i].PPrice, 1, extPayInfo);
        }
        CGlobleConfig.IsRegisterProduct = true;
        Logger.i("商品注册完成");
	}

    private void ShowDialog(string tips)
    {
        CSimpleDialog dialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
        dialog.ShowDialog(tips, "提示");
        dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_NO_BUTTON);
        dialog.DestoryOnClick(true);
    }


    /// <summary>
    /// 商品订单
    /// </summary>
	public void SendOrderReq(string pid)
    {

		ReqCheckCount = 0;
		NtProduct product = NtOrderInfo.getProduct(pid);
		if (product == null) {
			Logger.i(pid + "此商品没有注册支付");
            // When products have not been registered yet, registers them and calls itself again
            // with the same pid.
            if (!CGlobleConfig.IsRegisterProduct)
           {
               ISingleton<CGameOrderManager>.Instance().RegisterProductbyChannel();
               SendOrderReq(pid);
           }			
			return;
		}
        // Stored for the order builders and for Order(), which read it after this method returns.
        orderProduct_ = product;
		string paychannel=SdkU3d.getPayChannelByPid(pid);
        if (paychannel == mm_channel_id)
        {
            MMOrder();
        }
        else if (paychannel == wo_channel_id)
        {
            WoAppOrder();
        }
        else if (paychannel == egame_channel_id)
        {
            EGameOrder();
        }
        else if (paychannel == g10086_channel_id)
        {
            G10086Order();
        }
        else
        {
			// Non-carrier channels need a logged-in SDK session and a network before the server is
			// asked for an order id; otherwise only a log line is written.
			if (SdkU3d.hasLogin()) {

				if (CNetWorkManager.GetInstance().IsHaveNetWork()) {
					ISingleton<CNetWorkDataManager>.Instance().GetPayOrderId (pid);
					}else{
						Logger.e("网络错误");
					}
				}else {
					Logger.i("You hasn't login");
				}
		}
       
    }
    //网易支付订单
    public void Order()
    {
        if (msg_order_status == 0)
        {
            Logger.i("获取订单号成功");
            NtOrderInfo info = new NtOrderInfo();
            info.productId = orderProduct_.id;
            // Uses the construction-time order_channel_id, while the carrier builders use the
            // product's pay channel.
            info.orderChannel = order_channel_id;
			info.orderId = this.msg_order_id;
			info.orderDesc = orderProduct_.name;
			info.productCurrentPrice = orderProduct_.price;
			info.productCount = 1;
            Logger.i("网易支付");
            Logger.i("getPayChannelByPid " + SdkU3d.getPayChannelByPid(info.productId));
            SdkU3d.ntCheckOrder(info);
        }
        else
        {
            Logger.i("获取订单号失败");
        }
		Logger.i("msg_order_status  "+msg_order_status+"\nmsg_order_id  "+msg_order_id+"\nmsg_order_msg  "+msg_order_msg);
		
    }

    //IOS支付订单
	private void IOSOrder()
	{
		Logger.i("IOS支付");
		NtOrderInfo info = new NtOrderInfo();
		info.productId = orderProduct_.id;
		info.orderChannel = order_channel_id;
		// The 18-character generated id is used without trimming or padding.
		msg_order_id = RamdomMsgOrderID();
		info.orderId = msg_order_id;
		info.orderStatus = OrderStatus.OS_PREPARING;
		info.orderDesc = orderProduct_.name;
		info.productCurrentPrice = orderProduct_.price;
		info.productCount = 1;
		SdkU3d.ntCheckOrder(info);

		//进行IOS的订单的本地存储，以备以后进行发货处理
		Calratec.CIosOrder iosOrder = new Calratec.CIosOrder();
		iosOrder.OrderId = msg_order_id;
		iosOrder.IsGetGold = false;
		CGameData.Instance().GetIosOrderMessage().AddInfo(iosOrder);
		ISingleton<CGameDataConfig>.Instance().WriteLastIosOrderIds(CGameData.Instance().GetIosOrderMessage());
	}

    //移动MM支付订单
    private void MMOrder()
    {
        Logger.i("移动MM支付");
        NtOrderInfo info = new NtOrderInfo();
        info.productId = orderProduct_.id;
        info.orderChannel = SdkU3d.getPayChannelByPid(info.productId);
        // When the SIM's channel differs from the one chosen at construction, only a dialog is
        // shown and no order is sent.
        if (SdkU3d.getChannelByImsi() != order_channel_id)
        {
            ShowDialog("请更换sim卡");
            return;
        }
        //order_id的长度为16位，根据CP自己的算法随机生产 
        msg_order_id = RamdomMsgOrderID();
        // A generated id always has 18 characters, so here the truncate branch runs: 14 timestamp
        // digits plus the first two random digits give 16.
        if (msg_order_id.Length > mmorderIDLength)
        {
            msg_order_id = msg_order_id.Substring(0, mmorderIDLength);
        }
        else
        {
            for (int i = msg_order_id.Length; i < mmorderIDLength; i++)
            {
                msg_order_id += UnityEngine.Random.Range(0, 10);
            }
        }
        Logger.i("msg_order_id   " + msg_order_id);
        info.orderId = msg_order_id;
        info.orderStatus = OrderStatus.OS_PREPARING;
        info.orderDesc = orderProduct_.name;
        info.productCurrentPrice = orderProduct_.price;
        info.productCount = 1;
        SdkU3d.ntCheckOrder(info);
    }
    //沃支付订单
    private void WoAppOrder()
    {
        Logger.i("沃商店支付");
        NtOrderInfo info = new NtOrderInfo();
        info.productId = orderProduct_.id;
        info.orderChannel = SdkU3d.getPayChannelByPid(info.productId);
        Logger.i("getPayChannel()   " + SdkU3d.getPayChannel() + "getPayChannelByPid  " + SdkU3d.getPayChannelByPid(info.productId) + "getChannel  " + SdkU3d.getChannel());
        //order_id的长度为24位，根据CP自己的算法随机生产 
        msg_order_id = RamdomMsgOrderID();
        // With 18 < 24, the padding branch runs and appends six random digits, one per loop step.
        if (msg_order_id.Length > woorderIDLength)
        {
            msg_order_id = msg_order_id.Substring(0, woorderIDLength);
        }
        else
        {
            for (int i = msg_order_id.Length; i < woorderIDLength; i++)
            {
                msg_order_id += UnityEngine.Random.Range(0, 10);
            }
        }
        Logger.i("msg_order_id   " + msg_order_id);
        info.orderId = msg_order_id;
        info.orderStatus = OrderStatus.OS_PREPARING;
        info.orderDesc = orderProduct_.name;
        info.productCurrentPrice = orderProduct_.price;
        info.productCount = 1;
        //确认发送订单 
        SdkU3d.ntCheckOrder(info);
    }

    private void EGameOrder()
    {
        Logger.i("爱游戏支付");
        NtOrderInfo info = new NtOrderInfo();
        info.productId = orderProduct_.id;
        info.orderChannel = SdkU3d.getPayChannelByPid(info.productId);
        //order_id的长度为24位，根据CP自己的算法随机生产 
        msg_order_id = RamdomMsgOrderID();
        // Uses the 24-character length, the same as the Wo builder.
        if (msg_order_id.Length > woorderIDLength)
        {
            msg_order_id = msg_order_id.Substring(0, woorderIDLength);
        }
        else
        {
            for (int i = msg_order_id.Length; i < woorderIDLength; i++)
            {
                msg_order_id += UnityEngine.Random.Range(0, 10);
            }
        }
        Logger.i("msg_order_id   " + msg_order_id);
        info.orderId = msg_order_id;
        info.orderStatus = OrderStatus.OS_PREPARING;
        info.orderDesc = orderProduct_.name;
        info.productCurrentPrice = orderProduct_.price;
        info.productCount = 1;
        //确认发送订单 
        SdkU3d.ntCheckOrder(info);
    }


    //移动基地支付
    private void G10086Order()
    {
        Logger.i("移动基地支付");
        NtOrderInfo info = new NtOrderInfo();
        info.productId = orderProduct_.id;
        info.orderChannel = SdkU3d.getPayChannelByPid(info.productId);
        //order_id的长度为16位，根据CP自己的算法随机生产 
        msg_order_id = RamdomMsgOrderID();
        // Uses the 16-character length, the same as the MM builder; only this builder also sets
        // orderEtc.
        if (msg_order_id.Length > mmorderIDLength)
        {
            msg_order_id = msg_order_id.Substring(0, mmorderIDLength);
        }
        else
        {
            for (int i = msg_order_id.Length; i < mmorderIDLength; i++)
            {
                msg_order_id += UnityEngine.Random.Range(0, 10);
            }
        }
        Logger.i("msg_order_id   " + msg_order_id);
        info.orderId = msg_order_id;
        info.orderStatus = OrderStatus.OS_PREPARING;
        info.orderDesc = orderProduct_.name;
        info.productCurrentPrice = orderProduct_.price;
        info.productCount = 1;
        info.orderEtc = "2";

        //确认发送订单 
        SdkU3d.ntCheckOrder(info);
    }

    /// <summary>
    /// 为订单生成随机订单号
    /// </summary>
    private string RamdomMsgOrderID()
    {
        // Gives yyyyMMddHHmmss followed by four random digits from 0000 to 9999 (Range's upper
        // bound is exclusive). For example, 2:05:09 PM on 3 Jan 2024 with random 42 gives
        // "202401031405090042".
        string id = System.DateTime.Now.Year.ToString("D4") + System.DateTime.Now.Month.ToString("D2")
        + System.DateTime.Now.Day.ToString("D2") + System.DateTime.Now.Hour.ToString("D2")
        + System.DateTime.Now.Minute.ToString("D2") + System.DateTime.Now.Second.ToString("D2")
        + UnityEngine.Random.Range(0, 10000).ToString("D4");
        Logger.i("order_id   " + id);

        return id;
    }
}
