// Part of the game server stand-in: the message type the game sends under each id, as its send sites write them
// (CSystemLoginDataManager, CNetWorkDataManager); the ids not listed here are sent with an empty body.
using System;
using System.Collections.Generic;
using System.IO;
using pb_message;

namespace GameServer
{
    public static class Requests
    {
        public static readonly Dictionary<int, Type> Types = new Dictionary<int, Type>
        {
            { (int)ENetWorkCommand.EN_NW_LOGIN, typeof(LoginReq) },
            { (int)ENetWorkCommand.EN_NW_CHECK_USER, typeof(CheckUserReq) },
            { (int)ENetWorkCommand.EN_NW_GET_GIFTCODE, typeof(GiftCodeReq) },
            { (int)ENetWorkCommand.EN_NW_GET_TASK, typeof(GetTaskReq) },
            { (int)ENetWorkCommand.EN_NW_GAIN_TASK, typeof(GainTaskReq) },
            { (int)ENetWorkCommand.EN_NW_PLAYER_CHECK_ORDERID_INIT, typeof(MapyResultReq) },
            { (int)ENetWorkCommand.EN_NW_PLAYER_PAY_INIT, typeof(PayInitReq) },
            { (int)ENetWorkCommand.EN_NW_SHOP_BUY_FOOD, typeof(BuyFoodReq) },
            { (int)ENetWorkCommand.EN_NW_SHOP_BUY_LIMIT_ITEM, typeof(BuyTimeItemReq) },
            { (int)ENetWorkCommand.EN_NW_EMAIL_GAIN_APPEND, typeof(GainEmaiAppendReq) },
            { (int)ENetWorkCommand.EN_NW_EMAIL_GET_DETAIL_MAIL, typeof(GetEmailReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_INSTALL, typeof(RegisterReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_ACTIVATION, typeof(ActivationReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_USER_LOGIN, typeof(LoginLogReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_USER_LOGOUT, typeof(LogoutLogReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_PREPAID_LOG, typeof(PrepaidReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_USE_YUANBAO, typeof(UseYbReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_GAIN_YUANBAO, typeof(GainYbReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_GUARD, typeof(GuardReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_RESOURCE_CHANGE, typeof(ResourceChangeReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_ACHIEVEMENT, typeof(AchievementReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_DAILY_TASK_LOG, typeof(DailyTaskReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_FEED, typeof(FeedReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_ADD_POINT, typeof(PointReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_CARD, typeof(DrawCardReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_GET_MAIL, typeof(GainMailLogReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_LEVEL_UP, typeof(LevelUpReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_GET_ACHIEVEMENT_DETAIL, typeof(AchievementDetailReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_LIMIT_BUY, typeof(SnapUpReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_DIGESTION, typeof(DigestionReq) },
            { (int)ENetWorkCommand.EN_NW_LOG_EVOLUTION, typeof(EvolutionReq) },
        };

        /// <summary>body decoded as the type sent under id; null for an id sent with an empty body.</summary>
        public static object Decode(int id, byte[] body)
        {
            Type type;
            if (!Types.TryGetValue(id, out type)) return null;
            return ProtoBuf.Serializer.NonGeneric.Deserialize(type, new MemoryStream(body));
        }
    }
}
