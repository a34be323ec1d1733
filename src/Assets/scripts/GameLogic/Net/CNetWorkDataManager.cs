/*
 * Connects game data to the server over protobuf commands. The constructor registers reply
 * handlers with CNetWorkManager. Public methods build requests tagged with the player's UseID, and
 * each handler copies its reply into CGameData or a system data manager and then usually
 * broadcasts a Messenger event. Player data loads as a chain in which each reply handler issues
 * the next request: scene info, stage data, heroes, items, achievements, then tasks. At each step
 * a false return from SendObject calls the next request at once so the chain keeps going. Queued
 * game logs upload one entry at a time from the head of the read-log list, and hidden mails are
 * claimed in a request/reply loop that shares RequestEmailId.
 */
using UnityEngine;
using Calratec;
using System.Collections.Generic;
using pb_message;
using CodeStage.AntiCheat.ObscuredTypes;
using Sellelio.Unity.Net.Client;

/// <summary>
/// Handlers are registered only in this class's constructor, so the single instance should exist
/// before the first request is sent.
/// </summary>
public class CNetWorkDataManager : ISingleton<CNetWorkDataManager>
{
    /// <summary>
    /// 获取进度的类型：按章节获取 1， 按关卡获取 2
    /// </summary>
    private int TaskType;
    /// <summary>
    /// Holds the type passed to the last BuyShopFood call, because OnBuySHopFoodHandleEvent
    /// broadcasts this value instead of reading a type from the reply. A second purchase sent
    /// before the first reply arrives overwrites it.
    /// </summary>
    private int FoodType;

    public System.DateTime NowTime;
    /// <summary>
    /// Set to true at the start of every SendGameLog call; nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool IsSendLoginLog_;
    private int SavechievementReqId;
    private int ErrorCount_;
    /// <summary>
    /// Id of the mail most recently requested through GetEmailDetails or GainAppendEmail.
    /// OnGainAppendHandleEvent reads this field to know which mail was claimed, so only one mail
    /// request should be outstanding at a time.
    /// </summary>
    private long RequestEmailId;


    /// <summary>
    /// Every handler is bound here once. The groups are log upload replies, the player data load
    /// chain, shop, mail, achievements and goods, daily check-in, tasks, payment orders, and token
    /// and gift code replies.
    /// </summary>
    public CNetWorkDataManager()
    {
        // All twenty log commands share one handler. That handler checks only the status and drops
        // the head of the log queue, so a reply is matched to its queued entry purely by order.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_INSTALL, OnLogSendCompleteHandleEvent);            //回复 发送首次安装日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_ACTIVATION, OnLogSendCompleteHandleEvent);               //回复发送首次激活日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_USER_LOGIN, OnLogSendCompleteHandleEvent);            //回复发送登听日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_USER_LOGOUT, OnLogSendCompleteHandleEvent);            //回复发送登出日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_PREPAID_LOG, OnLogSendCompleteHandleEvent);            //回复发送预付费
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GAIN_YUANBAO, OnLogSendCompleteHandleEvent);            //返回发送钻石增加日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_USE_YUANBAO, OnLogSendCompleteHandleEvent);            //返回发送钻石减少日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GUARD, OnLogSendCompleteHandleEvent);            //返回关卡结算的日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_RESOURCE_CHANGE, OnLogSendCompleteHandleEvent);            //返兴玩家资源挥费的日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_ACHIEVEMENT, OnLogSendCompleteHandleEvent);            //返兴玩家成就信息的日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_DAILY_TASK_LOG, OnLogSendCompleteHandleEvent);            //返回每日任务的日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_FEED, OnLogSendCompleteHandleEvent);            //返回增加饥饿值
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_ADD_POINT, OnLogSendCompleteHandleEvent);            //返回加点
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_CARD, OnLogSendCompleteHandleEvent);            //返回抽卡
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GET_MAIL, OnLogSendCompleteHandleEvent);            //返回获取邮件信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_GET_ACHIEVEMENT_DETAIL, OnLogSendCompleteHandleEvent);            //返回成就详情日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_LEVEL_UP, OnLogSendCompleteHandleEvent);            //返回唐僧升级日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_LIMIT_BUY, OnLogSendCompleteHandleEvent);        //购买限时物品日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_DIGESTION, OnLogSendCompleteHandleEvent);        //消化日志
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_LOG_EVOLUTION, OnLogSendCompleteHandleEvent);        //进化日志

        // These four replies form the first half of the data load chain: scene info leads to stage
        // data, which leads to the hero list, and so on.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_RECORD, OnGetPlayerRecordHandleEvent);        //获取玩家的巅峰数据
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_SCENE_INFO, OnGetPlayerSceneInfoHandleEvent);            //获取玩家的演示数据
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_CUSTOM, OnGetPlayerCustomHandleEvent);            //获取玩家的关卡数据
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_TASK, OnGetPlayerCustomTaskHandleEvent);            //获取玩家的关卡任务数据

        // Shop replies: flash-sale listing, food purchase, and buying a limited item.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_SHOP_GET_LIMIT_ITEM, OnGetShopLimitItemsHandleEvent);            //获取限时物品信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_SHOP_BUY_FOOD, OnBuySHopFoodHandleEvent);            //购买商店食物
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_SHOP_BUY_LIMIT_ITEM, OnBuyLimitItemHandleEvent);            //购买限时物品

        // Mail replies: the list feeds MailDataList and HindMailDataList, and detail and claim
        // replies drive the hidden-mail claim loop.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_EMAIL, OnGetEmailHandleEvent);            //获取邮件列表
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_EMAIL_GAIN_APPEND, OnGainAppendHandleEvent);            //领取邮件的附件
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_EMAIL_GET_DETAIL_MAIL, OnGetDetailEmailHandleEvent);            //领取邮件的详细信息]

        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_ACHIEVEMENT, OnAchievementDataHandleEvent);            //获得玩家的成就信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_GOODS_ITEM, OnGetGoodItemsHandleEvent);            //获得玩家的物品信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_TOWERLIST, OnGetHeroListHandleEvent);            //获得玩家的英雄列表

        // Check-in replies: info, today's check-in and a make-up check-in all write into
        // CSystemDayCheckDataManager.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_CHECK_GET_INFO, OnDayCheckDataHandleEvent);            //获得每日签到的信息
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_CHECK_DO_CHECK, OnDoDayCheckHandleEvent);            //每日签到
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_CHECK_ADD_CHECK, OnAddDayCheckHandleEvent);            //补签

        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GAIN_TASK, OnGainTaskHandleEvent);            //领取任务

        // Payment replies: order creation hands results to CGameOrderManager, receipt checking may
        // retry, and the undelivered list splits orders by product type.
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_PAY_INIT, OnGetOrderIdHandleEvent);            //初始化充值数据
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_CHECK_ORDERID_INIT, OnSucceCheckOrderID);            //服务器校验订单号
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_NOT_DELIVER_ORDERID_INIT, OnGetNotDeliverOrderID);            //发送没有发货的订单号

        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_PLAYER_GET_TOKEN, OnGetPlayerKeFuTokenHandleEvent);          //获取玩家的客服秘钥
        CNetWorkManager.GetInstance().RegistMessageEventHandle(ENetWorkCommand.EN_NW_GET_GIFTCODE, OnGetGiftCodeHandleEvent);          //获取服务器返回的礼包码
    }

    /// <summary>
    /// 收到服务器发送的礼包码
    /// </summary>
    /// <param name="command"></param>
    public void OnGetGiftCodeHandleEvent(ProtobufCommand command)
    {
        // Status and items are passed to listeners as the raw strings from the reply, with no
        // parsing here.
        GiftCodeMsg msg = (GiftCodeMsg)command.Object;
        Messenger.Broadcast<string, string>(ESystemEventType.EN_GET_GIFTCODE_COMPLETE, msg.status, msg.items);
    }

    /// <summary>
    /// 获取玩家的客服秘钥
    /// </summary>
    /// <param name="command"></param>
    public void OnGetPlayerKeFuTokenHandleEvent(ProtobufCommand command)
    {
        GetTokenMsg msg = (GetTokenMsg)command.Object;
        // The result is compared as the string "0". Any other result only skips the broadcast, so
        // listeners get no event on failure.
        if (msg.result == "0")
        {
            Logger.i("获取token成功");
            Messenger.Broadcast(ESystemEventType.EN_GET_PLAYER_KEFU_TOKEN, msg.data);
        }
    }

    /// <summary>
    /// 获取一个邮件的详细信息
    /// </summary>
    /// <param name="command"></param>
    private void OnGetDetailEmailHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 获取邮件的详细信息");
        EmaiMsg msg = (EmaiMsg)command.Object;
        // The mail is rebuilt from the detail reply. The body is converted into label markup, and
        // a link is pulled out when the body holds a <U> tag.
        CMailData data = new CMailData();
        data.ID = msg.email_id;
        string des = string.Empty;
        // The content is wrapped in a color tag and its closing "[-]" before any other
        // substitution, so the link tags added below sit inside it.
        des = "[78491F]" + msg.content + "[-]";
        string url = string.Empty;
        // Splitting on the three characters '<', 'U' and '>' turns "abc<U>link</U>x" into "abc",
        // "", "", "link", "/", "", "x", so index 3 is the link text. This holds only while the
        // text before the tag contains none of those three characters.
        char[] ss = { '<', 'U', '>' };
        if (msg.content.Contains("<U>"))
        {
            url = msg.content.Split(ss)[3];
        }
        data.Url = url;
        // An '&' becomes a space and a backslash becomes a line break. The Url is read from the
        // raw content above, so these replacements do not affect it.
        des = des.Replace('&', ' ');
        des = des.Replace('\\', '\n');
        // The opening and closing <U> markers become the link color plus underline start and end
        // tags used by the label markup.
        des = des.Replace("<U>", "[0000FF][u]");
        des = des.Replace("</U>", "[/u][-]");

        data.Desc = des;
        data.Title = msg.titel;
        data.StartData = msg.create_time;
        data.ReceviceWelfare = new List<CGoodsData>();
        // A mail with an attachment becomes a welfare mail and its append string goes to
        // SetGoodsData. The force branch below then reads ReceviceWelfare, so it relies on that
        // call having filled the list.
        if (msg.is_append)
        {
            data.Type = EMailType.EN_MAIL_WELFARE;
            data.SetGoodsData(msg.append);
        }
        else
        {
            data.Type = EMailType.EN_MAIL_NOTICE;
            data.SetGoodsData(string.Empty);
        }

        // Ordinary mails go to the UI to display. Force (hidden) mails are instead credited to the
        // player right here and then claimed on the server without being shown.
        if (msg.force == false)
        {
            Messenger.Broadcast<CMailData>(ESystemEventType.EN_GET_SINGLE_MAIL_COMPLETE, data);
        }
        else
        {
            // Totals the diamonds granted by this mail so a single yuanbao gain log can be written
            // after the loop.
            ObscuredInt valueID = 0;
            List<CSellGoods> Selllist = new List<CSellGoods>();
            // Each reward is credited locally and mirrored into Selllist, which is logged as JSON
            // below. Goods whose template type matches none of the branches are neither credited
            // nor logged.
            for (int i = 0; i < data.ReceviceWelfare.Count; i++)
            {
                var g = data.ReceviceWelfare[i];
                // A goods ID of 101 is credited through AddDiamond and added to the diamond total.
                // It is not added to Selllist.
                if (g.ID == 101)
                {
                    valueID += g.Number;
                    CGameData.Instance().AddDiamond(g.Number, true);
                }
                else if (g.GetTemplete().Type_ == EGoodsType.EN_GOODS_FOOD)
                {
                    CSellGoods sell = new CSellGoods();
                    sell.item_id = g.ID;
                    sell.item_num = g.Number;
                    Selllist.Add(sell);
                    CGameData.Instance().GetCrystalData().AddGoods(g.ID, g.Number);
                }
                else if (g.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWER)
                {
                    // For a tower the player does not own yet, a negative count resets that tower.
                    // Otherwise the tower is added and the log records the template's initial star
                    // in item_num.
                    if (!CGameData.Instance().IsHaveTower(g.GetTemplete().Data_))
                    {
                        CSellGoods sell = new CSellGoods();
                        sell.item_id = g.ID;
                        if (g.Number < 0)
                        {
                            CGameData.Instance().ResetTower(g.GetTemplete().Data_);
                         
                            sell.item_num = g.Number;
                        }
                        else
                        {
                            CGameData.Instance().AddTower(g.GetTemplete().Data_);
                            // The tower template is looked up by the template's Data_ value, and
                            // its InitialStar_ is logged in place of the mail's count.
                            sell.item_num = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(g.GetTemplete().Data_).InitialStar_;
                        }
                        Selllist.Add(sell);
                    }
                    else
                    {
                        // For a tower that is already owned, a positive count is turned into chips
                        // rather than a duplicate tower.
                        CSellGoods sell1 = new CSellGoods();
                        sell1.item_id = g.ID;
                        if (g.Number < 0)
                        {
                            CGameData.Instance().ResetTower(g.GetTemplete().Data_);
                            sell1.item_num = g.Number;
                        }
                        else
                        {
                            // The logged ID is rewritten into the chip range. For example, Data_ 5
                            // is logged as item 405, and the chip count equals the template's
                            // GetNeedNumber_.
                            sell1.item_id = g.GetTemplete().Data_ + 400;
                            sell1.item_num = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(g.GetTemplete().Data_).GetNeedNumber_;
                            CGameData.Instance().AddTowerChip(g.GetTemplete().Data_, ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(g.GetTemplete().Data_).GetNeedNumber_);
                        }
                        Selllist.Add(sell1);
                    }

                }
                else if (g.GetTemplete().Type_ == EGoodsType.EN_GOODS_TOWERCHIP)
                {
                    CSellGoods sell = new CSellGoods();
                    sell.item_id = g.ID;
                    sell.item_num = g.Number;
                    Selllist.Add(sell);
                    // Using the example above, ID 405 credits chips to tower 5 (405 % 100). This
                    // matches the way OnGetGoodItemsHandleEvent decodes item type 4.
                    CGameData.Instance().AddTowerChip(g.ID % 100, g.Number);
                    ISingleton<CGameDataManager>.Instance().AddTowerChipHandleEvent(g.Number);
                    CGameData.Instance().GetWriteGameLogMgr().CreateAchievementDetailsLog(3, g.Number);
                }
            }
            // One resource-change log is written per hidden mail, tagged with the mail id and the
            // JSON of every credited item.
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog((int)ResourceLogReason.HIND_MESSAGE, msg.email_id.ToString(), "[]", 0, 0, LitJson.JsonMapper.ToJson(Selllist), string.Empty);

            // A yuanbao gain log is written only when the mail actually granted diamonds.
            if (valueID != 0)
            {
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("HindMail", msg.email_id.ToString(), (int)valueID);
            }
            // Crystal and player data are saved locally before the server claim is sent, so the
            // credit is already persisted if the claim reply never comes.
            ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            // This sets RequestEmailId. The claim reply then removes the mail and moves to the
            // next hidden one.
            GainAppendEmail(msg.email_id);
        }
    }

    /// <summary>
    /// 获得邮件的奖励
    /// </summary>
    /// <param name="command"></param>
    private void OnGainAppendHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 领取邮件的附件");
        GainEmaiAppendMsg msg = (GainEmaiAppendMsg)command.Object;
        // Only status 0 is acted on. Any other status leaves the hidden-mail list unchanged, and
        // nothing is broadcast.
        if (msg.status == 0)
        {
            // If the claimed id is still in the hidden list, this reply belongs to the hidden-mail
            // loop. Otherwise it was an ordinary mail claimed from the UI.
            if (ISingleton<CSystemMailDataManager>.Instance().HindMailIsExist(RequestEmailId))
            {
                ISingleton<CSystemMailDataManager>.Instance().RemoveHindMail(RequestEmailId);
                // A get-mail log is queued and saved for every hidden mail claimed, and it is
                // uploaded once the loop ends.
                CGameData.Instance().GetWriteGameLogMgr().CreateGetMailCompleteLog(RequestEmailId);
                CGameData.Instance().SaveWriteGameLogData();

                // The loop always takes the head of the hidden list. Because the claimed mail was
                // just removed, the head is the next unclaimed mail.
                if (ISingleton<CSystemMailDataManager>.Instance().HindMailDataList.Count != 0)
                {
                    GetEmailDetails(ISingleton<CSystemMailDataManager>.Instance().HindMailDataList[0].ID);
                }
                else
                {
                    // When no hidden mail is left, log upload starts, which includes the get-mail
                    // logs queued during the loop.
                    SendGameLog();
                }
            }
            else
            {
                Messenger.Broadcast(ESystemEventType.EN_READ_MAIL_COMPLETE);
            }
        }

    }

    /// <summary>
    /// 查询邮件列表
    /// </summary>
    /// <param name="command"></param>
    private void OnGetEmailHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 获取邮件列表");
        SimpleEmaiMsgs msg = (SimpleEmaiMsgs)command.Object;

        // Only the ordinary list is cleared. HindMailDataList is appended to here and shrinks only
        // when OnGainAppendHandleEvent removes claimed entries.
        ISingleton<CSystemMailDataManager>.Instance().MailDataList.Clear();
        for (int i = 0; i < msg.simple_email_msg_list.Count; i++)
        {
            CMailData data = new CMailData();
            data.ID = msg.simple_email_msg_list[i].id;
            data.StartData = msg.simple_email_msg_list[i].time;
            data.Title = msg.simple_email_msg_list[i].titel;
            data.FromName = msg.simple_email_msg_list[i].addresser;
            // List entries carry only header fields. The body and attachments come later from the
            // detail request.
            data.IsCheck = msg.simple_email_msg_list[i].is_read;
            // The force flag decides which list an entry joins. Hidden mails are never shown in
            // the ordinary list.
            if (!msg.simple_email_msg_list[i].force)
            {
                ISingleton<CSystemMailDataManager>.Instance().MailDataList.Add(data);
            }
            else
            {
                ISingleton<CSystemMailDataManager>.Instance().HindMailDataList.Add(data);
            }
            
        }
        Messenger.Broadcast(ESystemEventType.EN_GET_MAILS_COMPLETE);
    }

    /// <summary>
    /// 购买商店食物道具
    /// </summary>
    /// <param name="command"></param>
    private void OnBuySHopFoodHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 购买商品食物");
        BuyFoodMsg msg = (BuyFoodMsg)command.Object;
        // Each returned item is handled by ID. Item 202 is added to the crystal data's goods store
        // using the count from the reply.
        for (int i = 0; i < msg.player_items.Count; i++)
        {
            if (msg.player_items[i].item_id == 202)
            {
                CGameData.Instance().GetCrystalData().AddGoods(202, msg.player_items[i].num);
            }
            else//物品
            {
                CGoodsData goods = new CGoodsData();
                goods.ID = msg.player_items[i].item_id;
                goods.GetTemplete();
                goods.Number = msg.player_items[i].num;
            }
      
        }
        // The type stored by BuyShopFood is broadcast so listeners know which purchase path
        // finished.
        Messenger.Broadcast<int>(ESystemEventType.EN_BUY_SHOP_FOOD_ITEM_COMPLETE, FoodType);
    }

    /// <summary>
    /// 购买限购物品
    /// </summary>
    /// <param name="command"></param>
    private void OnBuyLimitItemHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 购买限购物品");
        BuyTimeItemMsg msg = (BuyTimeItemMsg)command.Object;
        // A non-zero status changes nothing and broadcasts nothing.
        if (msg.status == 0)
        {
            // The linear search stops at the first flash-sale entry whose ID matches the bought
            // item. That entry's remaining stock is set from the reply, and an unmatched ID
            // changes nothing.
            for (int i = 0; i < ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData().PropDataList.Count; i++)
            {
                if (msg.player_item_msg.item_id == ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData().PropDataList[i].ID_)
                {
                    ISingleton<CSystemShopDataManager>.Instance().GetFlashSaleData().PropDataList[i].NowNumber = msg.remain_item_num;
                    break;
                }
            }

        }
    }

    /// <summary>
    /// 获取限时物品信息
    /// </summary>
    /// <param name="command"></param>
    private void OnGetShopLimitItemsHandleEvent(ProtobufCommand command)
    {

        Logger.i(" 获得限时购买的物品");
        GetTimeItemMsg msg = (GetTimeItemMsg)command.Object;
        FlashSaleTime FSInfo = new FlashSaleTime();
        // DateTime.Parse throws a FormatException if the server sends a time string it cannot
        // parse, and then no flash-sale data is stored.
        FSInfo.StartTime = System.DateTime.Parse(msg.begin_time);
        FSInfo.EndTime = System.DateTime.Parse(msg.end_time);
        // The reply carries exactly four fixed slots. They are added in slot order, so
        // PropDataList index 0 through 3 matches item 1 through 4.
        PropData prop1 = new PropData();
        prop1.ID_ = msg.item_id_1;
        prop1.Number_ = msg.item_num_1;
        prop1.Diamond_ = msg.item_price_1;
        prop1.NowNumber = msg.remain_item_num_1;
        FSInfo.PropDataList.Add(prop1);


        PropData prop2 = new PropData();
        prop2.ID_ = msg.item_id_2;
        prop2.Number_ = msg.item_num_2;
        prop2.Diamond_ = msg.item_price_2;
        prop2.NowNumber = msg.remain_item_num_2;
        FSInfo.PropDataList.Add(prop2);

        PropData prop3 = new PropData();
        prop3.ID_ = msg.item_id_3;
        prop3.Number_ = msg.item_num_3;
        prop3.Diamond_ = msg.item_price_3;
        prop3.NowNumber = msg.remain_item_num_3;
        FSInfo.PropDataList.Add(prop3);

        PropData prop4 = new PropData();
        prop4.ID_ = msg.item_id_4;
        prop4.Number_ = msg.item_num_4;
        prop4.Diamond_ = msg.item_price_4;
        prop4.NowNumber = msg.remain_item_num_4;
        FSInfo.PropDataList.Add(prop4);

        // The flash-sale data is replaced as a whole with a fresh object, which drops any earlier
        // remaining counts.
        ISingleton<CSystemShopDataManager>.Instance().SetFlashSaleData(FSInfo);

        Messenger.Broadcast(ESystemEventType.EN_GET_SHOP_LIMIT_ITEM_COMPLETE);

    }

    /// <summary>
    /// The reply is read according to TaskType, which the last GetPlayerTaskData call stored,
    /// because one command serves three kinds of task lists.
    /// </summary>
    private void OnGetPlayerCustomTaskHandleEvent(ProtobufCommand command)
    {
        TaskMsgs msg = (TaskMsgs)command.Object;

        // Type 1 holds stage tasks. Every stage's three task slots are cleared first, and only the
        // tasks listed in the reply are then set back to true.
        if (TaskType == 1)
        {
            CPlayerSceneProgress Data = CGameData.Instance().GetSceneProgress();
            for (int i = 0; i < Data.ProgressList_.Count; i++)
            {
                List<CLevelProcess> LevelProgressDataList = Data.ProgressList_[i].progress;
                for (int j = 0; j < LevelProgressDataList.Count; j++)
                {
                    // The flat stage index is computed as chapter * 20 + level. This gives a
                    // unique index per stage only while a chapter holds at most 20 levels.
                    CGameData.Instance().GetSceneProgress().UpdateCustomInfoTaskInfo(i * 20 + j, 0, false);
                    CGameData.Instance().GetSceneProgress().UpdateCustomInfoTaskInfo(i * 20 + j, 1, false);
                    CGameData.Instance().GetSceneProgress().UpdateCustomInfoTaskInfo(i * 20 + j, 2, false);
                }
            }
            Logger.i("场景任务:  Count:" + msg.task_msgs.Count);
            for (int i = 0; i < msg.task_msgs.Count; i++)
            {
                // Only the last four digits of the task ID are used: the stage number is that
                // value divided by 10, and the slot is its last digit minus 1. For example, 10123
                // becomes 123, stage 12 and slot 2, which updates flat index 11.
                int CustomID = (msg.task_msgs[i].task_id % 10000) / 10;
                int TaskID = (msg.task_msgs[i].task_id % 10000) % 10- 1;

                CGameData.Instance().GetSceneProgress().UpdateCustomInfoTaskInfo(CustomID - 1, TaskID, true);
            }
            Messenger.Broadcast(ESystemEventType.EN_GET_SCENE_INFO_COMPLETE);
        }
        else if (TaskType == 2)
        {
            // Type 2 holds daily tasks. After a reset, each task ID in the reply has IsGetDiamond
            // set to false, and IDs missing from the day-task dictionary are skipped.
            CGameData.Instance().ResetDayTask();
            for (int i = 0; i < msg.task_msgs.Count; i++)
            {
                if (CGameData.Instance().GetDayTaskData().ContainsKey(msg.task_msgs[i].task_id))
                {
                    CGameData.Instance().GetDayTaskData()[msg.task_msgs[i].task_id].IsGetDiamond = false;
                }

            }
            Messenger.Broadcast(ESystemEventType.EM_DAYTASK_GET_LIST_COMPLETE);
        }
        else if (TaskType == 3)
        {

            Logger.i("每日场景奖励:  Count" + msg.task_msgs.Count);
            // Type 3 holds daily stage rewards. All three start as completed, and each task listed
            // in the reply is marked not completed.
            for (int i = 0; i < 3; i++)
            {
                ISingleton<CSystemEveryDayRewardDataManager>.Instance().SetIsCompleted(i, true);
            }
            for (int i = 0; i < msg.task_msgs.Count; i++)
            {
                // The last digit of the task ID picks the reward slot. For example, a task ID
                // ending in 2 clears slot 1; a last digit of 0 would give index -1.
                int value = msg.task_msgs[i].task_id % 10;
                ISingleton<CSystemEveryDayRewardDataManager>.Instance().SetIsCompleted(value - 1, false);
            }
            Messenger.Broadcast(ESystemEventType.EN_DAY_REWARD_GET_COMPLETE);
        }
    }
    /// <summary>
    /// 发送领取任务命令
    /// </summary>
    private void OnGainTaskHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 领取任务");
        // The reply content is not read. Any reply to a gain-task request broadcasts completion.
        Messenger.Broadcast(ESystemEventType.EN_DAYTASK_GET_COMPLETE);
    }

    /// <summary>
    /// 获得成就数据
    /// </summary>
    private void OnAchievementDataHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 获取玩家的成就信息");
        GetAchievementMsg msg = (GetAchievementMsg)command.Object;

        for (int i = 0; i < msg.achievement_msg_list.Count; i++)
        {
            AchievementMsg achieveMsg = msg.achievement_msg_list[i];

            // Only achievements already in the local dictionary are updated. Unknown IDs in the
            // reply are skipped, and local entries absent from the reply keep their current
            // values.
            if (CGameData.Instance().GetAchievementData().ContainsKey(achieveMsg.achievement_id))
            {
                CGameData.Instance().GetAchievementData()[achieveMsg.achievement_id].IsComplete = achieveMsg.is_complete;
                CGameData.Instance().GetAchievementData()[achieveMsg.achievement_id].IsGetDiamond = achieveMsg.is_get_reward;
                CGameData.Instance().GetAchievementData()[achieveMsg.achievement_id].Number = achieveMsg.process;
            }
        }

        // The next step in the load chain is to request stage tasks (type 1).
        GetPlayerTaskData(1);
    }

    /// <summary>
    /// 获得英雄列表
    /// </summary>
    /// <param name="command"></param>
    private void OnGetHeroListHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 获得玩家的英雄列表");
        PlayerHerosMsg msg = (PlayerHerosMsg)command.Object;

        // All tower ownership is reset first, so heroes missing from the reply end up as not
        // owned.
        CGameData.Instance().ResetTowerData();
        for (int i = 0; i < msg.playerHeros.Count; i++)
        {
            PlayerHeroMsg heroMsg = msg.playerHeros[i];
            CTowerData data = CGameData.Instance().GetTowerData(heroMsg.hero_id);
            // Hero IDs with no local tower data return null and are skipped.
            if (data != null)
            {
                data.IsHave_ = true;
                data.TowerStar =heroMsg.stat;
            }
        }
        // The owned-tower list is rebuilt from the IsHave_ flags set above, and then the chain
        // moves on to items.
        CGameData.Instance().SetHaveTowerList();
        GetGoodListData();
    }

    /// <summary>
    /// 获得物品数据
    /// </summary>
    /// <param name="command"></param>
    private void OnGetGoodItemsHandleEvent(ProtobufCommand command)
    {
        Logger.i(" 获得玩家的物品信息");
        PlayerItemList msg = (PlayerItemList)command.Object;

        // The goods list is reset before loading. Tower chips are added on top of whatever
        // CGameData already holds; they are not reset in this method.
        CGameData.Instance().GetCrystalData().ResetGoodsList();
        for (int i = 0; i < msg.player_item.Count; i++)
        {
            PlayerItemMsg itemMsg = msg.player_item[i];
            //加载碎片
            int type = itemMsg.item_id / 100;
            int id = itemMsg.item_id % 100;
            if (type == 4)
                CGameData.Instance().AddTowerChip(id, itemMsg.num);
            else if (type == 2)
                CGameData.Instance().GetCrystalData().AddGoods(itemMsg.item_id, itemMsg.num);
        }
        // The next step in the load chain is achievements.
        GetPlayerAchievementProcess();
    }

    /// <summary>
    /// 签到数据
    /// </summary>
    /// <param name="command"></param>
    private void OnDoDayCheckHandleEvent(ProtobufCommand command)
    {
        SignMsg msg = (SignMsg)command.Object;
        // Only the server's check-in time is stored. The progress counters refresh on the next
        // GetDayCheckData reply.
        ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_ = msg.s_time;
        Messenger.Broadcast(ESystemEventType.EN_DAYCHECK_DO_CHECK_COMPLETE);
    }

    /// <summary>
    /// 补签签到
    /// </summary>
    /// <param name="command"></param>
    private void OnAddDayCheckHandleEvent(ProtobufCommand command)
    {
        SignMsg msg = (SignMsg)command.Object;
        // A make-up check-in is handled the same way as a normal check-in but broadcasts its own
        // completion event.
        ISingleton<CSystemDayCheckDataManager>.Instance().CheckTime_ = msg.s_time;
        Messenger.Broadcast(ESystemEventType.EN_DAYCHEK_ADD_CHECK_COMPLETE);
    }

    /// <summary>
    /// 查当前每日签到的信息
    /// </summary>
    /// <param name="command"></param>
    private void OnDayCheckDataHandleEvent(ProtobufCommand command)
    {
        GetSignInfoMsg msg = (GetSignInfoMsg)command.Object;
        // The server reports whether signing is still possible, so today's flag is its negation.
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.IsGetToday = !msg.can_sign;
        // Normal and make-up check-ins count together. For example, 5 normal plus 2 make-up gives
        // GetCount 7.
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.GetCount = msg.sign_times + msg.suppl_sign_times;
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.CurIndex = msg.round;
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.NowIndex_ = msg.sign_total_index;
        List<CGoodsData> goodsList = new List<CGoodsData>();
        Logger.i("Msg.Count == " + msg.sign_res_msg.Count);
        // The reward list is rebuilt in reply order and replaces the previous goods through
        // SetGoodsData.
        for (int i = 0; i < msg.sign_res_msg.Count; i++)
        {
            //新建
            CGoodsData goods = new CGoodsData();
            goods.ID = msg.sign_res_msg[i].item_id;
            goods.Number = msg.sign_res_msg[i].item_num;
            goodsList.Add(goods);
        }
        ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_.SetGoodsData(goodsList);

        Messenger.Broadcast(ESystemEventType.EN_GET_DAYCHECK_INFO_COMPLETE);
    }

    /// <summary>
    /// 获得所有关卡的信息
    /// </summary>
    /// <param name="command"></param>
    private void OnGetPlayerCustomHandleEvent(ProtobufCommand command)
    {
        GetCustomsMsg msg = (GetCustomsMsg)command.Object;
        CPlayerSceneProgress Data = CGameData.Instance().GetSceneProgress();
        // Every stage's star and reward state is cleared first, so stages absent from the reply
        // read as unplayed.
        for (int i = 0; i < Data.ProgressList_.Count; i++)
        {
            List<CLevelProcess> LevelProgressDataList = Data.ProgressList_[i].progress;
            for (int j = 0; j < LevelProgressDataList.Count; j++)
            {
                CGameData.Instance().GetSceneProgress().UpdateCustomStarInfo(i * 20 + j, 0, false,false);
            }
        }
        Logger.i("已经的关卡信息有：" + msg.custom_msgs.Count);
        // Server stage IDs start at 1, so each one is shifted down by 1 to get the flat index.
        // Each listed stage is marked as reached with its stars and reward flag.
        for (int i = 0; i < msg.custom_msgs.Count; i++)
        {
            //更新关卡的信息
            CGameData.Instance().GetSceneProgress().UpdateCustomStarInfo(msg.custom_msgs[i].custom_id - 1, msg.custom_msgs[i].star, msg.custom_msgs[i].is_rewards, true);
        }
        // The next step in the load chain is the hero list.
        GetHeroListData();
    }

    /// <summary>
    /// 收到服务器返回的玩家场景信息
    /// </summary>
    /// <param name="command"></param>
    private void OnGetPlayerSceneInfoHandleEvent(ProtobufCommand command)
    {
        GetSceneMsg msg = (GetSceneMsg)command.Object;
        CPlayerSceneProgress sceneProgressData = CGameData.Instance().GetSceneProgress();
        Logger.i("场景信息个数：" + msg.sceneMsgs.Count);
        // Every scene is first zeroed by its own ID, and then the reply's medal and task counts
        // overwrite the scenes the server knows about.
        for (int i = 0; i < sceneProgressData.ProgressList_.Count; i++)
        {
            sceneProgressData.UpdateSceneInfo(sceneProgressData.ProgressList_[i].ID, 0, 0);
        }
        for (int i = 0; i < msg.sceneMsgs.Count; i++)
        {
            sceneProgressData.UpdateSceneInfo(msg.sceneMsgs[i].scene_id, msg.sceneMsgs[i].medal_amount, msg.sceneMsgs[i].task_amount);
        }
        // The next step in the load chain is stage data.
        GetPlayerCustomData();
    }

    /// <summary>
    /// 收到服务器返回的巅峰数据发送数据
    /// </summary>
    /// <param name="command"></param>
    private void OnGetPlayerRecordHandleEvent(ProtobufCommand command)
    {
        RecordMsg msg = (RecordMsg)command.Object;
        // Lifetime totals are overwritten from the server. The values are not merged with local
        // counts.
        CGameData.Instance().TotalBattleGold = msg.total_gold;
        CGameData.Instance().TotalBoss = msg.total_boss;
        CGameData.Instance().TotalDiamond = msg.total_yuanbao;
        CGameData.Instance().TotalEnemyNumber = msg.total_enemy_num;
        CGameData.Instance().TotalNatureNumber = msg.total_nature_num;

        // SaveTime runs before the broadcast, so listeners see the updated totals.
        CGameData.Instance().SaveTime();

        Messenger.Broadcast(ESystemEventType.EN_GET_RECORD_COMPLETE);
    }

    /// <summary>
    /// 服务器反馈日志上传的成功与失败
    /// </summary>
    /// <param name="command">服务器返回的参数</param>
    private void OnLogSendCompleteHandleEvent(ProtobufCommand command)
    {
        // Every log command replies with this message. Only status 0 advances the queue; any other
        // status leaves the head entry in place.
        LogMsg msg = (LogMsg)command.Object;

        //清理日志资源
        if (msg.status == 0)
        {
            ClearScenGameLog();
        }
    }

    /// <summary>
    /// 获得获取订单号的消息
    /// </summary>
    /// <param name="command">服务器发送来的command</param>
    private void OnGetOrderIdHandleEvent(ProtobufCommand command)
    {
        PayInitMsg msg = (PayInitMsg)command.Object;
        // The status, order id and message are stored on CGameOrderManager before Order() runs,
        // because Order() works from those fields.
        ISingleton<CGameOrderManager>.Instance().msg_order_status = msg.status;
        ISingleton<CGameOrderManager>.Instance().msg_order_id = msg.id;
        ISingleton<CGameOrderManager>.Instance().msg_order_msg = msg.msg;
        ISingleton<CGameOrderManager>.instance.Order();
    }

    /// <summary>
    /// 获得服务器返回的数据
    /// </summary>
    /// <param name="command"></param>
    private void OnSucceCheckOrderID(ProtobufCommand command)
    {
        MapyResultMsg msg = (MapyResultMsg)command.Object;
        // Status 1 means verified, 2 means already verified, and any negative value triggers a
        // retry.
        int linkValue = msg.status;
        Logger.i("msg. pay_method== " + msg.pay_method + "\n msg.msg === " + msg.msg + " \n msg.status ===" + msg.status);
        //成功
        NtUniSdk.Unity3d.NtOrderInfo data = ISingleton<CGameOrderManager>.instance.CheckProduct;
        if (linkValue == 1)
        {
            if (data != null)
            {
                Messenger.Broadcast<NtUniSdk.Unity3d.NtOrderInfo>(ESystemEventType.EN_ORDER_SUCCE, data);
            }
        }
        else if (linkValue == 2)//重复校验
        {
            // For an already-verified order, the waiting panel closes, the order is removed from
            // the SDK's checked list and marked complete in the Ios order record, and that record
            // is saved before the shop resends its order message.
            Logger.i("重复校验");
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_WAITING_PANEL, true);
            NtUniSdk.Unity3d.SdkU3d.removeCheckedOrders(data.orderId);
            CGameData.Instance().GetIosOrderMessage().SetComplete(data.orderId);
            ISingleton<CGameDataConfig>.Instance().WriteLastIosOrderIds(CGameData.Instance().GetIosOrderMessage());
            ISingleton<CSystemShopDataManager>.Instance().SendIosOrderMessage(false);
        }
        else if (linkValue == -3 || linkValue < 0)
        {
            // The retry count rises on each failure. Starting from 0, failures 1 to 4 resend the
            // check, and the fifth resets the count to 0 and closes the waiting panel without
            // resending.
            ISingleton<CGameOrderManager>.instance.ReqCheckCount++;
            if (ISingleton<CGameOrderManager>.instance.ReqCheckCount < 5)
            {
                if (data != null)
                {
                    CheckOrderId(data);
                }
            }
            else
            {
                ISingleton<CGameOrderManager>.instance.ReqCheckCount = 0;
                ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_WAITING_PANEL, true);
            }
        }
    }

    /// <summary>
    /// 收到服务器发送没有成功的订单号
    /// </summary>
    /// <param name="command"></param>
    private void OnGetNotDeliverOrderID(ProtobufCommand command)
    {
        Logger.i("从服务器获取没有发货的订单列表");
        // Both lists are cleared first, so the result reflects only this reply.
        ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Clear();
        ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderPackInfos.Clear();
        GetNoGetPayMsg msg = (GetNoGetPayMsg)command.Object;
        var list = msg.noget_pay_list;
        for (int i = 0; i < list.Count; i++)
        {
            NtUniSdk.Unity3d.NtOrderInfo data = new NtUniSdk.Unity3d.NtOrderInfo();
            data.orderId = list[i].sn;
            data.orderChannel = list[i].pay_channel;
            data.productId = list[i].goodsid;
            data.productCount = list[i].goodscount;
            data.productCurrentPrice = list[i].ordermoney;
            // int.Parse requires productId to be numeric and throws otherwise. Orders whose
            // product type is neither Diamond nor PrepaidPack go into neither list.
            COrderData product = ISingleton<COrderConfig>.Instance().GetOrderByItemID(int.Parse(data.productId));
            if (product.PType == ProductType.Diamond)
                ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderInfos.Add(data);
            else if(product.PType == ProductType.PrepaidPack)
                ISingleton<CGameOrderManager>.Instance().NotDeliverNtOrderPackInfos.Add(data);
        }
        Messenger.Broadcast(ESystemEventType.EN_ORDER_GET_LIST);
    }
    /// <summary>
    /// 清理日志
    /// </summary>
    public void ClearScenGameLog()
    {
        if (CGameData.Instance().GetReadGameLogMgr().LogList.Count > 0)
        {
            CGameData.Instance().GetReadGameLogMgr().LogList.RemoveAt(0);
            if (CGameData.Instance().SaveReadGameLogData())
            {
                return;
            }
        }
        else
        {
            // With an empty list the save still runs, and the return value decides between
            // stopping and calling SendGameLog, exactly as above.
            if (CGameData.Instance().SaveReadGameLogData())
            {
                return;
            }
        }

        //出错处理-----
        //发送下个日志         
        SendGameLog();
    }
    /// <summary>
    /// 发送日志
    /// </summary>
    public void SendGameLog()
    {
        //发送当前日志
        IsSendLoginLog_ = true;
        // Without a network connection the upload is reported as complete and the queue is left as
        // it is, to be sent on a later call.
        if (!CNetWorkManager.GetInstance().IsHaveNetWork())
        {
            Messenger.Broadcast(ESystemEventType.EN_UPLOAD_LOG_INFO_COMPLETE);
            return;
        }
        Logger.i("日志上传中........");

        if (CGameData.Instance().GetReadGameLogMgr().LogList.Count > 0)
        {
            // Each call sends only the head entry. Removing it after a success reply is left to
            // OnLogSendCompleteHandleEvent through ClearScenGameLog.
            CLogItem gameLogItem = CGameData.Instance().GetReadGameLogMgr().LogList[0];
            object dataGameLogItem = gameLogItem.GetLogData();

            // The entry's payload type picks the sender. A payload type that matches no branch
            // sends nothing, so no reply comes back and the entry stays at the head.
            if (dataGameLogItem is CActivationLog)
            {
                // While CGlobleConfig.IsPoJieThisApp_ is set, this type is not sent, no reply
                // arrives, and the head entry is not removed.
                if(!CGlobleConfig.IsPoJieThisApp_)
                SendActivationLog(dataGameLogItem as CActivationLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CCreateAccountLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendCreateAccountLog(dataGameLogItem as CCreateAccountLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CLoginRoleLog)
            {
                // The login log is the only type sent whatever IsPoJieThisApp_ is;
                // SendLoginRoleLog blanks its fields itself when the flag is set.
                SendLoginRoleLog(dataGameLogItem as CLoginRoleLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CLogoutRoleLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendLogoutRoleLog(dataGameLogItem as CLogoutRoleLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CPrepaidLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendPrepaidLog(dataGameLogItem as CPrepaidLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CYuanbaoUseLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendUseYuanBaoLog(dataGameLogItem as CYuanbaoUseLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CYuanBaoGainLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendGainYuanBaoLog(dataGameLogItem as CYuanBaoGainLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CSceneGuardLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendGuardLog(dataGameLogItem as CSceneGuardLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CResourceChangeLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendResourceChangeLog(dataGameLogItem as CResourceChangeLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CAchievementLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendAchievementCompleteLog(dataGameLogItem as CAchievementLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CDailyTaskLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendDailyTaskCompletLog(dataGameLogItem as CDailyTaskLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CFeedLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendAddFeedHungryCompleteLog(dataGameLogItem as CFeedLog,
                    gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CAddPointLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendAddCrystalPointLog(dataGameLogItem as CAddPointLog, gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CDrawCardLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendDrawCardLog(dataGameLogItem as CDrawCardLog, gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CMailDataLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendGetMailLog(dataGameLogItem as CMailDataLog, gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CAchievementDetailLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendAchievementDetialLog(dataGameLogItem as CAchievementDetailLog, gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CLevelUpLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendLevelUpLog(dataGameLogItem as CLevelUpLog, gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CLimitBuyLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendLimitBuyLog(dataGameLogItem as CLimitBuyLog, gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CDigestionLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                SendDigestionLog(dataGameLogItem as CDigestionLog, gameLogItem.CreateTime);
            }
            else if (dataGameLogItem is CEvolutionLog)
            {
                if (!CGlobleConfig.IsPoJieThisApp_)
                    SendEvenlotionLog(dataGameLogItem as CEvolutionLog, gameLogItem.CreateTime);
            }
        }
        else
        {//无日志可以发送
            Logger.i("日志上传完成了！");
            // With nothing left to upload, the empty list is still saved.
            CGameData.Instance().SaveReadGameLogData();
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //统一的获取玩家的数据
    //////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// 发送礼包码获取奖励
    /// </summary>
    /// <param name="code">礼包码</param>
    public void GetGiftCode(string code)
    {
        Logger.i("获取礼包码奖励:   " + code);
        // The code is sent as given, with no trimming or validation, and the reply is handled by
        // OnGetGiftCodeHandleEvent.
        GiftCodeReq req = new GiftCodeReq();
        req.code = code;
        // A literal command number is used here in place of an ENetWorkCommand member.
        int Command = 1032;
        CNetWorkManager.GetInstance().SendObject<pb_message.GiftCodeReq>(req, Command, CGameData.Instance().GetPlayerDeviceData().UseID);
    }

    /// <summary>
    /// 获取服务器的日志时间
    /// </summary>
    public void GetServerLogTime()
    {
        // The player id is read from the saved device data in CGameDataConfig instead of the
        // in-memory CGameData.
        long playerID = ISingleton<CGameDataConfig>.Instance().ReadPlayerDeviceData().UseID;
        int Command = 1024;
        // The request has no body; only the command and the player id are sent.
        CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
    }

    /// <summary>
    /// 获得玩家的物品数据
    /// </summary>
    public void GetGoodListData()
    {
        Logger.i("获取玩家物品数据");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GET_GOODS_ITEM;
        // When SendObject returns false, the chain skips the item step and goes straight to
        // achievements, so the remaining loads still run.
        bool TempValue = CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
        if (TempValue == false)
        {
            GetPlayerAchievementProcess();
        }
    }

    /// <summary>
    /// 获得玩家的英雄数据
    /// </summary>
    public void GetHeroListData()
    {
        Logger.i("获取玩家英雄数据");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GET_TOWERLIST;
        // When SendObject returns false, the hero step is skipped and the item request is made at
        // once.
        bool TempValue = CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
        if (TempValue == false)
        {
            GetGoodListData();
        }
    }

    /// <summary>
    /// 获得玩家的巅峰数据
    /// </summary>
    public void GetMaxGameData()
    {
        Logger.i("获取玩家巅峰数据");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GET_RECORD;
        // When SendObject returns false, completion is broadcast anyway, so UI waiting on the
        // record event is not left waiting.
        bool TempValue = CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
        if (TempValue == false)
        {
            Messenger.Broadcast(ESystemEventType.EN_GET_RECORD_COMPLETE);
        }
    }

    /// <summary>
    /// 获得玩家的场景数据
    /// </summary>
    public void GetPlayerSceneProcess()
    {
        Logger.i("获得玩家的场景数据");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GET_SCENE_INFO;
        bool TempValue = CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
        if (TempValue == false)
        {
            GetPlayerCustomData();
        }
    }

    /// <summary>
    /// 获得玩家的成就数据
    /// </summary>
    public void GetPlayerAchievementProcess()
    {
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GET_ACHIEVEMENT;
        // When SendObject returns false, the chain goes on to stage tasks (type 1) without
        // achievement data.
        bool TempValue = CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
        if (TempValue == false)
        {
            GetPlayerTaskData(1);
        }
    }

    /// <summary>
    /// 获得玩家所有关卡
    /// </summary>
    public void GetPlayerCustomData()
    {
        Logger.i("获取所有关卡的信息");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GET_CUSTOM;
        // When SendObject returns false, the chain goes on to the hero list.
        bool TempValue = CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
        if (TempValue == false)
        {
            GetHeroListData();
        }
    }
    /// <summary>
    /// 获得所有任务的进度
    /// </summary>
    /// <param name="type">1章节任务，2关卡产任务</param>
    /// <param name="sceneid">章节id</param>
    public void GetPlayerTaskData(int type = 1, int sceneid = 0)
    {
        Logger.i("获取所有关卡任务的信息");
        Logger.i("领取任务");
        GetTaskReq req = new GetTaskReq();
        // The type is stored before sending because OnGetPlayerCustomTaskHandleEvent reads this
        // field to decode the reply. A later call made before the reply arrives changes how that
        // reply is read.
        TaskType = type;
        req.type = TaskType;
        req.scene_id = sceneid;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GET_TASK;
        bool TempValue = CNetWorkManager.GetInstance().SendObject<pb_message.GetTaskReq>(req, Command, playerID);
        // When SendObject returns false, the request goes to the flash-sale listing. A successful
        // send does not lead there from this method or from its reply handler.
        if (TempValue == false)
        {
            GetShopLimitData();
        }
    }

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 发送订单验证
    /// </summary>
    /// <param name="info">苹果平台发送来的消息</param>
    public void CheckOrderId(NtUniSdk.Unity3d.NtOrderInfo info)
    {
        // The order is stored first so that OnSucceCheckOrderID can broadcast it or resend it when
        // the reply arrives.
        ISingleton<CGameOrderManager>.instance.CheckProduct = info;
        MapyResultReq req = new MapyResultReq();
        // The result type is -1 when CGlobleConfig.IsLoginZenvaLor is false and 0 when it is true.
        if (!CGlobleConfig.IsLoginZenvaLor)
        {
            req.result_type = -1;
        }
        else
        {
            req.result_type = 0;
        }
        req.goods_info = "zuanshi";
        req.user_ip = "192.168.4.209";
        req.login_channel = NtUniSdk.Unity3d.SdkU3d.getChannel();
        // The pay channel is copied into app_channel, so the two fields always match in this
        // request.
        req.pay_channel = ISingleton<CGameOrderManager>.Instance().order_channel_id;
        req.app_channel = req.pay_channel;
        req.platform = NtUniSdk.Unity3d.SdkU3d.getPlatform();
        req.sdk_version = NtUniSdk.Unity3d.SdkU3d.getSDKVersion(req.pay_channel);
        req.sessionid = CGlobleConfig.strSessionid;
        req.udid = NtUniSdk.Unity3d.SdkU3d.getUdid();
        req.username = CGameData.Instance().GetPlayerDeviceData().Account_id;

        req.deviceid = NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID");
        req.goodsid = info.productId;
        req.goodscount = info.productCount;
        // Both ordermoney and originalmoney take the current price from the SDK order, and amount
        // is fixed at 1.
        req.ordermoney = info.productCurrentPrice;
        req.originalmoney = info.productCurrentPrice;
        req.currency = "CNY";
        req.amount = 1;
        req.devname = CGlobleConfig.strDeviceModel;
        req.channel_gameid = NtUniSdk.Unity3d.SdkU3d.getAppChannel();
        // The order id and transaction receipt from the SDK are what the server verifies.
        req.sn = info.orderId;
        req.receipt_data = info.transactionReceipt;
        Logger.i("服务器校验：" +
            "  req.login_channel:   " + req.login_channel +
             "\nreq.pay_channel:   " + req.pay_channel +
            "\nreq.app_channel:      " + req.app_channel +
               "\nreq.platform:   " + req.platform +
               "\nreq.sdk_version:   " + req.sdk_version +
               "\nreq.udid:   " + req.udid +
                "\nreq.GoodsId :   " + req.goodsid +
                "\nreq.username:  " + req.username +
                "\nreq.deviceid:  " + req.deviceid +
               "\nreq.channel_gameid:" + req.channel_gameid);
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_PLAYER_CHECK_ORDERID_INIT;
        CNetWorkManager.GetInstance().SendObject<MapyResultReq>(req, Command, playerID);
    }

    /// <summary>
    /// 获得订单号
    /// </summary>
    /// <param name="pid">商品Id</param>
    public void GetPayOrderId(string pid)
    {
        // The product id must parse as an int, and a config entry must exist for it, because its
        // PPrice is read below.
        COrderData data = ISingleton<COrderConfig>.Instance().GetOrderByItemID(int.Parse(pid));

        Logger.i("获取订单号");
        PayInitReq req = new PayInitReq();
        req.cpid = null;
        req.goods_name = "zuanshi";
        req.ip = CGlobleConfig.strIP;
        req.login_channel = NtUniSdk.Unity3d.SdkU3d.getChannel();
        // The channel comes from CGameOrderManager.order_channel_id and, as in CheckOrderId, is
        // also used as app_channel.
        req.pay_channel = ISingleton<CGameOrderManager>.Instance().order_channel_id;
        req.app_channel = req.pay_channel;
        req.platform = NtUniSdk.Unity3d.SdkU3d.getPlatform();
        req.price = data.PPrice;
        req.sdk_version = NtUniSdk.Unity3d.SdkU3d.getSDKVersion(req.pay_channel);
        req.sessionid = CGlobleConfig.strSessionid;
        req.udid = NtUniSdk.Unity3d.SdkU3d.getUdid();
        req.unum = CGameData.Instance().GetPlayerDeviceData().UseID.ToString();
        req.username = CGlobleConfig.strAccoundid;

        req.deviceid = NtUniSdk.Unity3d.SdkU3d.getPropStr("DEVICE_ID");
        req.goodsid = pid;
        // The order is always for one unit at the configured price.
        req.goodscount = 1;
        req.ordermoney = data.PPrice;
        req.originalmoney = data.PPrice;
        req.currency = "CNY";
        req.amount = 1;
        req.devname = CGlobleConfig.strDeviceModel;
        req.channel_gameid = NtUniSdk.Unity3d.SdkU3d.getAppChannel();
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_PLAYER_PAY_INIT;
        // The reply sets the order fields on CGameOrderManager and calls Order() in
        // OnGetOrderIdHandleEvent.
        CNetWorkManager.GetInstance().SendObject<pb_message.PayInitReq>(req, Command, playerID);
    }

    /// <summary>
    /// 查看服务器没有成功发货的订单号
    /// </summary>
    public void SendGetNotDeliverOrderID()
    {
        // The reply replaces both undelivered-order lists and broadcasts EN_ORDER_GET_LIST.
        Logger.i("请求获取没有发货的订单");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_PLAYER_NOT_DELIVER_ORDERID_INIT;
        CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
    }

    /// <summary>
    /// 发送获取token请求
    /// </summary>
    public void SendGetKeFuTokenReq()
    {
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_PLAYER_GET_TOKEN;
        // On a "0" result the reply broadcasts the token data; otherwise nothing happens.
        CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
    }

    /// <summary>
    /// 发送现在请求外网IP地址
    /// </summary>
    public void SendGetRequestIP()
    {
        // The request is sent under the EN_NW_LOG_MAC command with no body.
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_MAC;
        CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
    }

    /// <summary>
    /// 发送每日任务
    /// </summary>
    /// <param name="id">任务id</param>
    public void SendGetDayTaskData(int id)
    {
        Logger.i("发送每日任务:" + id);
        GainTaskReq req = new pb_message.GainTaskReq();
        req.task_id = id;
        // Both the current and the old account id go with the task id. The reply broadcasts
        // EN_DAYTASK_GET_COMPLETE without reading its content.
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
        //发送请求
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GAIN_TASK;
        CNetWorkManager.GetInstance().SendObject<pb_message.GainTaskReq>(req, Command, playerID);
    }


    #region  商店
    //////////////////////////////////////////////////////////////////////////

    //抢购令牌
    /// <summary>
    /// 得到商店抢购的物品
    /// </summary>
    public void GetShopLimitData()
    {
        Logger.i("获得限时售卖的物品信息");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_SHOP_GET_LIMIT_ITEM;
        // When SendObject returns false, the chain goes on to the mail list.
        bool TempValue = CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
        if (TempValue == false)
        {
            GetMailData();
        }
    }

    /// <summary>
    /// 购买食物等物品
    /// </summary>
    /// <param name="type"></param>
    public void BuyShopFood(int type)
    {
        //1为钻石购买 2为 金币购买
        Logger.i("购买商店的食物");
        BuyFoodReq req = new BuyFoodReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        // cost_yuanbao is always sent as "0", and the type field picks the payment path.
        req.cost_yuanbao = "0";
        req.type = type;
        // The type is stored so the reply handler can broadcast it back.
        FoodType = type;
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.mac_addr = CGlobleConfig.strMACddr;
        // The current crystal level is sent as the role level.
        req.role_level = CGameData.Instance().GetCrystalData().Level;
        //发送
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_SHOP_BUY_FOOD;
        CNetWorkManager.GetInstance().SendObject<BuyFoodReq>(req, Command, playerID);
    }

    /// <summary>
    /// 限时购买物品
    /// </summary>
    /// <param name="itemid">物品ID</param>
    public void buyShopLimitGoods(int itemid)
    {
        Logger.i("购买商店的限时物品");
        BuyTimeItemReq req = new BuyTimeItemReq();
        req.item_id = itemid;
        //发送
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_SHOP_BUY_LIMIT_ITEM;
        // The reply updates the remaining stock of the matching flash-sale entry when its status
        // is 0.
        CNetWorkManager.GetInstance().SendObject<BuyTimeItemReq>(req, Command, playerID);
    }

    //////////////////////////////////////////////////////////////////////////
    #endregion

    #region 每日签到
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 获得每日签到的数据
    /// </summary>
    public void GetDayCheckData()
    {
        Logger.i("获取每日签到的信息");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_CHECK_GET_INFO;
        // This is the last step reachable by send failures in the load chain. Its reply refreshes
        // all check-in progress fields.
        CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
    }
    /// <summary>
    /// 每日签到
    /// </summary>
    public void SendDoDayCheck()
    {
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_CHECK_DO_CHECK;
        // The reply stores the server check-in time in CSystemDayCheckDataManager.
        CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
    }

    /// <summary>
    /// 补签签到
    /// </summary>
    public void SendAddDayCheck()
    {
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_CHECK_ADD_CHECK;
        // The reply stores the new check-in time and broadcasts the make-up completion event.
        CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
    }
    //////////////////////////////////////////////////////////////////////////
    #endregion

    #region 邮件系统
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 获取查询邮件信息
    /// </summary>
    public void GetMailData()
    {
        Logger.i("获取邮件的数据");
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_GET_EMAIL;
        // When SendObject returns false, the chain goes on to check-in data.
        bool TempValue = CNetWorkManager.GetInstance().SendObject<object>(null, Command, playerID);
        if (TempValue == false)
        {
            GetDayCheckData();
        }
    }

    /// <summary>
    /// 领取邮件附件
    /// </summary>
    /// <param name="emailid">邮件id</param>
    public void GainAppendEmail(long emailid)
    {
        Logger.i("领取邮件");
        GainEmaiAppendReq req = new GainEmaiAppendReq();
        req.email_id = emailid;
        // RequestEmailId is set here so the claim reply can tell a hidden mail from an ordinary
        // one.
        RequestEmailId = emailid;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_EMAIL_GAIN_APPEND;
        CNetWorkManager.GetInstance().SendObject<GainEmaiAppendReq>(req, Command, playerID);
    }
    /// <summary>
    /// 获得一封邮件的详细信息
    /// </summary>
    /// <param name="emailid">邮件</param>
    public void GetEmailDetails(long emailid)
    {
        Logger.i("获取邮件的详细信息ID:" + emailid);
        GetEmailReq req = new GetEmailReq();
        req.email_id = emailid;
        // RequestEmailId is set here as well, so during the hidden-mail loop it always holds the
        // mail being worked on.
        RequestEmailId = emailid;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_EMAIL_GET_DETAIL_MAIL;
        CNetWorkManager.GetInstance().SendObject<GetEmailReq>(req, Command, playerID);
    }
    //////////////////////////////////////////////////////////////////////////
    #endregion

    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 发送首次激活日志
    /// </summary>
    /// <param name="obj">CActivationLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendActivationLog(CActivationLog obj, string CreateTime)
    {
        Logger.i("发送首次激活日志");
        ActivationReq req = new ActivationReq();
        // Account ids come from the current device data, while the device fields come from the
        // queued log entry.
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
        req.app_channel = CGlobleConfig.App_channel;
        req.app_ver = obj.app_ver;
        req.device_model = obj.device_model;
        req.ip = obj.ip;
        req.ipv6 = obj.ipv6;
        req.mac_addr = obj.mac_addr;
        req.nation = obj.nation.ToString();
        req.os_name = obj.os_name;
        req.os_ver = obj.os_ver;
        req.udid = obj.udid;
        req.c_time = CreateTime;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_ACTIVATION;

        CNetWorkManager.GetInstance().SendObject<ActivationReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送注册日志
    /// </summary>
    /// <param name="obj">CCreateAccountLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendCreateAccountLog(CCreateAccountLog obj, string CreateTime)
    {
        Logger.i("发送注册日志");
        RegisterReq req = new RegisterReq();
        // Visitor and channel registrations fill largely the same fields. The visitor branch takes
        // app_channel from the log and sets no times, while the channel branch uses the configured
        // App_channel and sets both c_time and create_time.
        if (!CGlobleConfig.IsLoginZenvaLor)
        {
            Logger.i("游客日志");
            req.account_id = obj.account_id;
            req.app_ver = obj.app_ver;
            req.app_channel = obj.app_channel;
            req.device_model = obj.device_model;
            req.ip = obj.ip;
            req.ipv6 = obj.ipv6;
            req.mac_addr = obj.mac_addr;
            req.nation = obj.nation.ToString();
            // In both branches old_account_id is set to the log's own account id, not to
            // Old_Account_id from the device data.
            req.old_account_id = obj.account_id;
            req.os_name = obj.os_name;
            req.os_ver = obj.os_ver;
            req.is_visitor = true;
            req.channel = NtUniSdk.Unity3d.SdkU3d.getChannel();
            req.udid = CGlobleConfig.strUdid;
        }
        else
        {
        
            req.account_id = obj.account_id;

            req.old_account_id = obj.account_id;
            req.app_channel = CGlobleConfig.App_channel;
            req.channel = NtUniSdk.Unity3d.SdkU3d.getChannel();
            req.app_ver = obj.app_ver;
            req.is_visitor = false;
            req.device_model = obj.device_model;
            req.ip = obj.ip;
            req.ipv6 = obj.ipv6;
            req.mac_addr = obj.mac_addr;
            req.nation = obj.nation.ToString();
            req.c_time = CreateTime;
            req.create_time = CreateTime;
            req.os_name = obj.os_name;
            req.os_ver = obj.os_ver;
            req.udid = CGlobleConfig.strUdid;
            Logger.i("渠道日志");
        }
        int Command = (int)ENetWorkCommand.EN_NW_LOG_INSTALL;
        // Unlike the other senders, this request goes out with -1 as the player id instead of
        // UseID.
        CNetWorkManager.GetInstance().SendObject<pb_message.RegisterReq>(req, Command, -1);
    }

    /// <summary>
    /// 发送登录日志
    /// </summary>
    /// <param name="log">CLoginRoleLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendLoginRoleLog(CLoginRoleLog log, string CreateTime)
    {
        Logger.i("发送登录日志");
        pb_message.LoginLogReq req = new pb_message.LoginLogReq();

        // While IsPoJieThisApp_ is set, every field is blank except app_ver, which is "0.0.0".
        // This keeps the log queue moving, because SendGameLog sends this type whatever the flag
        // is.
        if (CGlobleConfig.IsPoJieThisApp_ == true)
        {
            req.app_ver = string.Empty;
            req.account_id = string.Empty;

            req.old_accountid = string.Empty;
            req.app_channel = string.Empty;
            req.app_ver = "0.0.0";
            req.device_model = string.Empty;
            req.device_width = string.Empty;
            req.device_height = string.Empty;
            req.ip = string.Empty;
            req.ipv6 = string.Empty;
            req.isp = string.Empty;
            req.mac_addr = string.Empty;
            req.nation = string.Empty;
            req.network = string.Empty;
            req.old_accountid = string.Empty;
            req.os_name = string.Empty;
            req.os_ver = string.Empty;
            req.udid = string.Empty;
            req.c_time = string.Empty;
            Debug.Log("req.appver === " + req.app_ver);
        }
        else
        {
            req.app_ver = log.app_ver;
            // Account ids come from the current device data, while the device and network fields
            // come from the queued log.
            req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;

            req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
            req.app_channel = log.app_channel;
            req.app_ver = log.app_ver;
            req.device_model = log.device_model;
            req.device_width = log.device_width.ToString();
            req.device_height = log.device_height.ToString();
            req.ip = log.ip;
            req.ipv6 = log.ipv6;
            req.isp = log.isp;
            req.mac_addr = log.mac_addr;
            req.nation = log.nation.ToString();
            req.network = log.network;
            req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
            req.os_name = log.os_name;
            req.os_ver = log.os_ver;
            req.udid = log.udid;
            req.c_time = CreateTime;
        }
        int Command = (int)ENetWorkCommand.EN_NW_LOG_USER_LOGIN;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.LoginLogReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送登出日志
    /// </summary>
    /// <param name="log">CLogoutRoleLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendLogoutRoleLog(CLogoutRoleLog log, string CreateTime)
    {
        Logger.i("发送登出日志");
        pb_message.LogoutLogReq req = new pb_message.LogoutLogReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id;
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id;
        req.app_ver = log.app_ver;
        req.app_channel = log.app_channel;
        // Width, height, nation and role level are sent as strings, converted here with ToString.
        req.device_height = log.device_height.ToString();
        req.device_model = log.device_model;
        req.device_width = log.device_width.ToString();
        req.ip = log.ip;
        req.ipv6 = log.ipv6;
        req.isp = log.isp;
        req.mac_addr = log.mac_addr;
        req.nation = log.nation.ToString();
        req.network = log.network;
        req.os_name = log.os_name;
        req.os_ver = log.os_ver;
        req.role_level = log.role_level.ToString();
        req.udid = log.udid;
        req.c_time = CreateTime;
        // The logout time and hero list are copied from the log as they are.
        req.logout_time = log.logout_time;
        req.hero_list = log.hero_list;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_USER_LOGOUT;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.LogoutLogReq>(req, Command, playerID);
    }

    /// <summary>
    /// 预付费日志
    /// </summary>
    /// <param name="log">CPrepaidLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendPrepaidLog(CPrepaidLog log, string CreateTime)
    {
        Logger.i("发送现金购买日志");
        PrepaidReq req = new PrepaidReq();
        // Account ids are converted with ToString, as in the other log senders below.
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.app_channel = log.app_channel;
        req.c_time = CreateTime;
        // The log's cash value is truncated to an int by this cast.
        req.cash = (int)log.cash;
        req.yuanbao = log.yuanbao;
        req.left_free_yuanbao = log.left_free_yuanbao;
        req.left_yuanbao = log.left_yuanbao;
        req.mac_addr = log.mac_addr;
        req.sn = log.sn;
        req.pay_channel = log.pay_channel;
        Logger.i("req.app_channel == " + req.app_channel + "   req.pay_channel== " + req.pay_channel);
        // pay_method is always 1 here.
        req.pay_method = 1;
        req.pay_state = log.pay_state;
        req.pay_time = log.pay_time.ToString();
        req.prepaid_detail = log.prepaid_detail;
        // role_level comes from the current crystal level at send time, not from the queued log.
        req.role_level = CGameData.Instance().GetCrystalData().Level;
        req.win_level = log.winlevel;
        req.prepaid_type = log.prepaidtype;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_PREPAID_LOG;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.PrepaidReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送消费钻石日志
    /// </summary>
    /// <param name="log">CYuanbaoUseLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendUseYuanBaoLog(CYuanbaoUseLog log, string CreateTime)
    {
        Logger.i("发送使用钻石日志");
        pb_message.UseYbReq req = new UseYbReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // Free and paid yuanbao amounts and the balances left over are copied from the log. The
        // role level is sent as a string.
        req.free_yuanbao = log.free_yuanbao;
        req.left_free_yuanbao = log.left_free_yuanbao;
        req.left_yuanbao = log.left_yuanbao;

        req.role_level = log.role_level.ToString();
        req.reason = log.reason;
        req.yuanbao = log.yuanbao;
        req.c_time = CreateTime;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_USE_YUANBAO;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.UseYbReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送获得钻石日志
    /// </summary>
    /// <param name="log">CYuanBaoGainLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendGainYuanBaoLog(CYuanBaoGainLog log, string CreateTime)
    {
        Logger.i("发送增加钻石日志");
        GainYbReq req = new GainYbReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // The details, reason and balances come from the queued log entry.
        req.details = log.details;
        req.role_level = log.role_level.ToString();
        req.free_yuanbao = log.free_yuanbao;
        req.left_free_yuanbao = log.left_free_yuanbao;
        req.left_yuanbao = log.left_yuanbao;
        req.reason = log.reason;
        req.c_time = CreateTime;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_GAIN_YUANBAO;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.GainYbReq>(req, Command, playerID);
    }
    /// <summary>
    /// 发送关卡结算日志
    /// </summary>
    /// <param name="log">CSceneGuardLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendGuardLog(CSceneGuardLog log, string CreateTime)
    {
        Logger.i("发送关卡数据的日志");
        GuardReq req = new GuardReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.customs_id = log.customs_id;
        req.customs_star = log.customs_star;
        req.end_state = log.end_state;
        // The extra tasks are copied one by one into the request's list.
        for (int i = 0; i < log.extra_task.Count; i++)
        {
            req.extra_task.Add(log.extra_task[i]);
        }
        // all_skill_account takes the log's hero_skill_account value.
        req.all_skill_account = log.hero_skill_account;
        req.buy_pantao = log.buy_pantao;
        req.duration = log.duration;
        req.heromessage = log.heromessage;
        req.max_harm = log.max_harm;
        req.c_time = CreateTime;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_GUARD;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.GuardReq>(req, Command, playerID);
    }
    /// <summary>
    /// 发送玩家资源挥费日志
    /// </summary>
    /// <param name="log">CResourceChangeLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendResourceChangeLog(CResourceChangeLog log, string CreateTime)
    {
        Logger.i("发送玩家资源改变的日志");
        ResourceChangeReq req = new ResourceChangeReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();

        // The cost and gain fields are copied from the log. For hidden mails, get_item holds the
        // Selllist JSON built in OnGetDetailEmailHandleEvent.
        req.reason = log.reason;
        req.details = log.details;
        req.cost_item = log.cost_item;
        req.cost_stamina = log.cost_stamina;
        req.stamina = log.stamina;
        req.get_item = log.get_item;
        req.get_hero = log.get_hero;
        req.c_time = CreateTime;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_RESOURCE_CHANGE;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.ResourceChangeReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送/成就信息完成
    /// </summary>
    /// <param name="log">CAchievementLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendAchievementCompleteLog(CAchievementLog log, string CreateTime)
    {
        Logger.i("发送成就完成日志");
        pb_message.AchievementReq req = new pb_message.AchievementReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // The achievement id and whether its reward was taken come from the log.
        req.Achievement_id = log.Achievement_id;
        req.c_time = CreateTime;
        req.is_get = log.is_get;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_ACHIEVEMENT;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.AchievementReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送每日任务完成日志
    /// </summary>
    /// <param name="log">CDailyTaskLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendDailyTaskCompletLog(CDailyTaskLog log, string CreateTime)
    {
        Logger.i("发送每日任务完成日志");
        pb_message.DailyTaskReq req = new pb_message.DailyTaskReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.c_time = CreateTime;
        // The daily task id and its reward-taken flag come from the log.
        req.daily_task_id = log.DailyTask_id;
        req.is_get = log.is_get;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_DAILY_TASK_LOG;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.DailyTaskReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送增加喂食完成日志
    /// </summary>
    /// <param name="log">CFeedLog对象</param>
    /// <param name="CreateTime">创建的时间</param>
    public void SendAddFeedHungryCompleteLog(CFeedLog log, string CreateTime)
    {
        Logger.i("发送喂食完成日志");
        pb_message.FeedReq req = new pb_message.FeedReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // Only the added amount is sent with the common account fields and the time.
        req.add_baoshi = log.add_baoshi;
        req.c_time = CreateTime;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_FEED;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.FeedReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送增加晶石点数的日志
    /// </summary>
    /// <param name="log"></param>
    /// <param name="CreateTime"></param>
    public void SendAddCrystalPointLog(CAddPointLog log, string CreateTime)
    {
        Logger.i("发送 加点 日志");
        pb_message.PointReq req = new pb_message.PointReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // The point cost, the point allocation and the reset value are copied from the log.
        req.point_cost = log.Point_cost;
        req.point_dict = log.Point_dict;
        req.re_point = log.RePoint;
        req.c_time = CreateTime;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_ADD_POINT;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.PointReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送抽卡的日志
    /// </summary>
    /// <param name="log"></param>
    /// <param name="CreateTime"></param>
    public void SendDrawCardLog(CDrawCardLog log, string CreateTime)
    {
        Logger.i("发送抽卡的日志");
        pb_message.DrawCardReq req = new pb_message.DrawCardReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();

        req.c_time = CreateTime;
        // Only the draw type is sent with the common account fields and the time.
        req.type = log.type;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_CARD;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.DrawCardReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送获取邮件的日志
    /// </summary>
    /// <param name="log"></param>
    /// <param name="CreateTime"></param>
    public void SendGetMailLog(CMailDataLog log, string CreateTime)
    {
        Logger.i("发送获取邮件日志");
        pb_message.GainMailLogReq req = new pb_message.GainMailLogReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // The mail id comes from the log that OnGainAppendHandleEvent created for each claimed
        // hidden mail.
        req.email_id = log.Mail_id;
        req.c_time = CreateTime;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_GET_MAIL;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.GainMailLogReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送唐僧升级的日志
    /// </summary>
    /// <param name="log"></param>
    /// <param name="CreateTime"></param>
    public void SendLevelUpLog(CLevelUpLog log, string CreateTime)
    {
        Logger.i("发送唐僧等级升级的日志");
        pb_message.LevelUpReq req = new pb_message.LevelUpReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.c_time = CreateTime;
        // The level, exp, points and baoshi values come from the log.
        req.baoshi = log.baoshi;
        req.exp = log.exp;
        req.level_num = log.Level_num;
        req.point_num = log.Point_num;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_LEVEL_UP;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.LevelUpReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送成就详情日志
    /// </summary>
    /// <param name="log">CAchievementDetailLog对象</param>
    /// <param name="CreateTime">创建时间</param>
    public void SendAchievementDetialLog(CAchievementDetailLog log, string CreateTime)
    {
        Logger.i("发送成就详情日志");
        pb_message.AchievementDetailReq req = new pb_message.AchievementDetailReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        // Scene id maps to group_id. All the per-scene counters are copied from the log one field
        // each.
        req.build_num = log.build_num;
        req.c_time = CreateTime;
        req.customs_star = log.customs_star;
        Debug.Log("req.customs_star ====" + req.customs_star);
        req.destory_num = log.destory_num;
        req.detail_style = log.Detail_style;
        req.extra_task = log.extra_task;
        req.free_yuanbao = log.free_yuanbao;
        req.group_id = log.SceneId;
        req.item_num = log.item_num;
        req.killboss_num = log.killboss_num;
        req.killmon_num = log.killmon_num;

        req.levelup_num = log.levelup_num;

        req.sell_num = log.sell_num;
        req.skill_num = log.skill_num;
        req.yuanbao = log.yuanbao;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_GET_ACHIEVEMENT_DETAIL;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.AchievementDetailReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送玩家作弊的日志
    /// </summary>
    public void SendCheatDataLog()
    {
    }

    /// <summary>
    /// 发送 限时购买日志
    /// </summary>
    /// <param name="log"></param>
    /// <param name="CreateTime"></param>
    public void SendLimitBuyLog(CLimitBuyLog log, string CreateTime)
    {
        Logger.i("发送限时购买日志");
        // Only the bought item id is sent with the common account fields and the time.
        pb_message.SnapUpReq req = new pb_message.SnapUpReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();

        req.c_time = CreateTime;
        req.item_id = log.item_id;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_LIMIT_BUY;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.SnapUpReq>(req, Command, playerID);
    }

    /// <summary>
    /// 发送消化日志的 
    /// </summary>
    /// <param name="log"></param>
    /// <param name="CreateTime"></param>
    public void SendDigestionLog(CDigestionLog log, string CreateTime)
    {
        Logger.i("上传消化日志");
        pb_message.DigestionReq req = new pb_message.DigestionReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.baoshi = log.baoshi;
        req.c_time = CreateTime;
        req.exp = log.exp;
        // The entry's creation time fills both c_time and log_time.
        req.log_time = CreateTime;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_DIGESTION;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.DigestionReq>(req, Command, playerID);
    }
    /// <summary>
    /// 发送进化日志的 
    /// </summary>
    /// <param name="log"></param>
    /// <param name="CreateTime"></param>
    public void SendEvenlotionLog(CEvolutionLog log,string CreateTime)
    {
        // The hero id, item id and star are copied from the log, and the reply goes through the
        // shared log handler like every other log type.
        pb_message.EvolutionReq req = new EvolutionReq();
        req.account_id = CGameData.Instance().GetPlayerDeviceData().Account_id.ToString();
        req.old_accountid = CGameData.Instance().GetPlayerDeviceData().Old_Account_id.ToString();
        req.hero_id = log.heroid;
        req.item_id = log.itemid;
        req.star = log.star;
        int Command = (int)ENetWorkCommand.EN_NW_LOG_EVOLUTION;
        long playerID = CGameData.Instance().GetPlayerDeviceData().UseID;
        CNetWorkManager.GetInstance().SendObject<pb_message.EvolutionReq>(req, Command, playerID);
    }
}
