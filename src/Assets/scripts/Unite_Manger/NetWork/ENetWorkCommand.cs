//网络命令号: 请求与回复同用一个号 (帧: [长度][命令号][protobuf])
//代码给出的号:   1001 1012 1024 1030 1032 (CSystemLoginDataManager / CNetWorkDataManager / CGameMain 里直接写的命令号)
//文件名给出的号: 1002 1004 1006 1014 1018 5001 (src/pb_message 下消息文件名里的号)
//其余为选定的号 (代码与文件都没有给出): 1000, 1040~1088, 5002~5004
//未用的号: 1003 (getMailAppendTakecha1003Req 与 1002 同一命令, 取回复的 1002), 1009 (GamePalyReq/GamePalyMsg, 代码里没有命令收发它)
public enum ENetWorkCommand
{
    EN_NW_ERROR = 1000,                             //服务器返回错误码 ErrorMsg                     选定

    EN_NW_LOGIN = 1001,                             //登录 LoginReq -> Player                       代码: CSystemLoginDataManager.SendLogin cmd = 1001
    EN_NW_EMAIL_GAIN_APPEND = 1002,                 //领取邮件的附件 GainEmaiAppendReq -> GainEmaiAppendMsg   文件: getMailAppendTakecha1002Resp (请求文件为 1003Req)
    EN_NW_GAIN_TASK = 1004,                         //领取任务 GainTaskReq -> GainTaskMsg             文件: getTaskReward1004Resp
    EN_NW_LOG_GET_MAIL = 1006,                      //获取邮件日志 GainMailLogReq -> LogMsg          文件: getTimeclockEmail1006Req
    EN_NW_CHECK_USER = 1012,                        //用户验证 CheckUserReq -> CheckUserMsg          代码: CSystemLoginDataManager.SendCheckLogin cmd = 1012
    EN_NW_LOG_EVOLUTION = 1014,                     //进化日志 EvolutionReq -> LogMsg                文件: evolution1014Req
    EN_NW_LOG_GAIN_YUANBAO = 1018,                  //钻石增加日志 GainYbReq -> LogMsg               文件: buyYwansLog1018Req / buyYwansLog1018Resp
    EN_NW_LOG_CHECK_LOGTIME = 1024,                 //获取服务器的日志时间 -> GetCTimeMsg            代码: CNetWorkDataManager.GetServerLogTime Command = 1024
    EN_NW_PLAYER_GET_IP = 1030,                     //获取代理地址 -> GetProxyMsg                   代码: CGameMain.ConnectCheckIp proID = 1030
    EN_NW_GET_GIFTCODE = 1032,                      //礼包码 GiftCodeReq -> GiftCodeMsg              代码: CNetWorkDataManager.GetGiftCode Command = 1032

    //帐号与登录日志                                                                                   以下均为选定
    EN_NW_REGISTER = 1040,                          //注册 -> Player
    EN_NW_LOG_INSTALL = 1041,                       //首次安装日志(注册日志) RegisterReq -> LogMsg
    EN_NW_LOG_ACTIVATION = 1042,                    //首次激活日志 ActivationReq -> LogMsg
    EN_NW_LOG_USER_LOGIN = 1043,                    //登录日志 LoginLogReq -> LogMsg
    EN_NW_LOG_USER_LOGOUT = 1044,                   //登出日志 LogoutLogReq -> LogMsg
    EN_NW_LOG_GET_VISITOR_PID = 1045,               //游客id -> GetVisitorPidMsg
    EN_NW_LOG_MAC = 1046,                           //请求外网IP地址
    EN_NW_LOG_CHEAT = 1047,                         //作弊日志 -> LogMsg

    //玩家数据
    EN_NW_GET_RECORD = 1050,                        //玩家的巅峰数据 -> RecordMsg
    EN_NW_SAVE_RECORD = 1051,                       //保存巅峰数据 -> SaveRecordMsg
    EN_NW_GET_SCENE_INFO = 1052,                    //玩家的场景数据 -> GetSceneMsg
    EN_NW_GET_CUSTOM = 1053,                        //玩家的关卡数据 -> GetCustomsMsg
    EN_NW_GET_TASK = 1054,                          //关卡任务数据 GetTaskReq -> TaskMsgs
    EN_NW_GET_ACHIEVEMENT = 1055,                   //成就信息 -> GetAchievementMsg
    EN_NW_GET_GOODS_ITEM = 1056,                    //物品信息 -> PlayerItemList
    EN_NW_GET_TOWERLIST = 1057,                     //英雄列表 -> PlayerHerosMsg

    //邮件
    EN_NW_GET_EMAIL = 1060,                         //邮件列表 -> SimpleEmaiMsgs
    EN_NW_EMAIL_GET_DETAIL_MAIL = 1061,             //邮件的详细信息 GetEmailReq -> EmaiMsg (文件 readEmail1001Req 的 1001 已是登录)

    //商店
    EN_NW_SHOP_GET_LIMIT_ITEM = 1065,               //限时物品信息 -> GetTimeItemMsg
    EN_NW_SHOP_BUY_FOOD = 1066,                     //购买商店食物 BuyFoodReq -> BuyFoodMsg
    EN_NW_SHOP_BUY_LIMIT_ITEM = 1067,               //购买限时物品 BuyTimeItemReq -> BuyTimeItemMsg

    //每日签到
    EN_NW_CHECK_GET_INFO = 1070,                    //每日签到的信息 -> GetSignInfoMsg
    EN_NW_CHECK_DO_CHECK = 1071,                    //每日签到 -> SignMsg
    EN_NW_CHECK_ADD_CHECK = 1072,                   //补签 -> SignMsg

    //充值
    EN_NW_PLAYER_PAY_INIT = 1075,                   //初始化充值数据 PayInitReq -> PayInitMsg
    EN_NW_PLAYER_CHECK_ORDERID_INIT = 1076,         //服务器校验订单号 MapyResultReq -> MapyResultMsg
    EN_NW_PLAYER_NOT_DELIVER_ORDERID_INIT = 1077,   //没有发货的订单号 -> GetNoGetPayMsg
    EN_NW_PLAYER_GET_TOKEN = 1078,                  //客服秘钥 -> GetTokenMsg

    //日志
    EN_NW_LOG_PREPAID_LOG = 1080,                   //预付费日志 PrepaidReq -> LogMsg
    EN_NW_LOG_USE_YUANBAO = 1081,                   //钻石减少日志 UseYbReq -> LogMsg
    EN_NW_LOG_GUARD = 1082,                         //关卡结算日志 GuardReq -> LogMsg
    EN_NW_LOG_RESOURCE_CHANGE = 1083,               //资源挥费日志 ResourceChangeReq -> LogMsg
    EN_NW_LOG_ACHIEVEMENT = 1084,                   //成就日志 AchievementReq -> LogMsg
    EN_NW_LOG_DAILY_TASK_LOG = 1085,                //每日任务日志 DailyTaskReq -> LogMsg
    EN_NW_LOG_CARD = 1086,                          //抽卡日志 DrawCardReq -> LogMsg
    EN_NW_LOG_GET_ACHIEVEMENT_DETAIL = 1087,        //成就详情日志 AchievementDetailReq -> LogMsg
    EN_NW_LOG_LIMIT_BUY = 1088,                     //限时购买日志 SnapUpReq -> LogMsg

    //唐僧 (与喂食 5001 同一段)
    EN_NW_LOG_FEED = 5001,                          //喂食日志 FeedReq -> LogMsg                     文件: feed5001Req / getNoPayFeed5001Resp
    EN_NW_LOG_DIGESTION = 5002,                     //消化日志 DigestionReq -> LogMsg                选定
    EN_NW_LOG_LEVEL_UP = 5003,                      //唐僧升级日志 LevelUpReq -> LogMsg              选定
    EN_NW_LOG_ADD_POINT = 5004,                     //加点日志 PointReq -> LogMsg                    选定
};
