/*
 * Turns each reply from the server into a command object. The caller passes a numeric command code
 * and a stream holding the message body. Transform maps the code onto ENetWorkCommand, picks the
 * protobuf message type that belongs to that command, and deserializes the stream with
 * protobuf-net. It wraps the result in a ProtobufCommand named after the enum member. The class
 * keeps no fields, so each result depends only on the two arguments. A code with no matching
 * branch falls through to a last case that reads nothing from the stream and returns -1 in place
 * of a message.
 */
using ProtoBuf;
using System.IO;
using Sellelio.Unity.Net.Client;
using CMD = pb_message;

//解码 接收服务器数据

public class CProtoBufferDecode:ProtobufTransform
{
    /// <summary>
    /// The constructor is empty and the class has no fields, so one instance can serve any number
    /// of Transform calls.
    /// </summary>
    public CProtoBufferDecode()
    {

    }



    /// <summary>
    /// hashcodeCommand chooses the message layout, and stream must be positioned at the start of
    /// that message's body. Serializer.Deserialize reads from there to the end of the stream, so
    /// the stream should hold exactly one message. The returned ProtobufCommand pairs the command
    /// name, such as "EN_NW_LOGIN", with the decoded object.
    /// </summary>
    public ICommand Transform(int hashcodeCommand, Stream stream)
    {

        // Casting an int to an enum never throws. A code with no named member keeps its number,
        // and ToString() then gives the digits. For example, 9999 becomes "9999", which is the
        // command name the final else branch returns.
        ENetWorkCommand _Command=(ENetWorkCommand)hashcodeCommand;
        // This line is logged before any branch runs, so even an unknown code leaves a trace.
        Logger.i("Command=="+_Command);

        // Each branch tests one command and returns at once, so a call deserializes at most one
        // message. A new command needs its own branch in this chain; without one, it reaches the
        // final else and gets no decoded payload.
        if (_Command == ENetWorkCommand.EN_NW_ERROR)
        {

            // Error replies arrive as ErrorMsg. The log prints its msg and code fields, and the
            // caller receives the whole object under the name EN_NW_ERROR.
            CMD.ErrorMsg msg = ProtoBuf.Serializer.Deserialize<CMD.ErrorMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "   " + msg.msg + "   " + msg.code);
            return new ProtobufCommand(_Command.ToString(), msg);
        }
        else if (_Command == ENetWorkCommand.EN_NW_LOGIN)
        {

             // Login and registration both reply with a Player message, so these two branches
             // differ only in the command name they return.
             CMD.Player msg = ProtoBuf.Serializer.Deserialize<CMD.Player>(stream);
            Logger.i("接受SysResVO:" + msg);


            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_INSTALL)
        {

            // LogMsg is the reply type for 21 of the log commands in this chain. Those branches
            // decode the same type and differ only in the command name attached to the result.
            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            // Appending the command name tells the many LogMsg replies apart in the log, since the
            // message itself is the same type for all of them.
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);
        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_ACTIVATION)
        {
            // The type and handling here match the install log branch above; only the command name
            // differs.
            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);
        }
        else if (_Command == ENetWorkCommand.EN_NW_REGISTER)
        {

            // Registration decodes the same Player layout as login, and the object is passed on
            // unchanged.
            CMD.Player msg = ProtoBuf.Serializer.Deserialize<CMD.Player>(stream);
            Logger.i("接受SysResVO:" + msg);


            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_USER_LOGIN)
        {

            // The user login log is a LogMsg, which is separate from the Player reply decoded for
            // EN_NW_LOGIN.
            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_USER_LOGOUT)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);


        }     
        else if  (_Command == ENetWorkCommand.EN_NW_LOG_PREPAID_LOG)
        {

            // The prepaid, yuanbao spend and yuanbao gain logs also come back as LogMsg. No fields
            // are read here; the object is passed on whole.
            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_USE_YUANBAO)
        {
            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_GAIN_YUANBAO)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_GUARD)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_RESOURCE_CHANGE)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_ACHIEVEMENT)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_DAILY_TASK_LOG)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_FEED)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_ADD_POINT)
        {


            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_CARD)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_GET_MAIL)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_LEVEL_UP)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_GET_ACHIEVEMENT_DETAIL)
        {


            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_LIMIT_BUY)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_DIGESTION)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_CHEAT)
        {

            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg + "Command =  " + _Command);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_CHECK_USER)
        {

            // From here on, most commands have their own reply type. Their log lines print only
            // the message, without the command name.
            CMD.CheckUserMsg msg = ProtoBuf.Serializer.Deserialize<CMD.CheckUserMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_GET_RECORD)
        {

            // Fetching and saving a record use different types, RecordMsg and SaveRecordMsg, so
            // the two branches cannot share one decode.
            CMD.RecordMsg msg = ProtoBuf.Serializer.Deserialize<CMD.RecordMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_SAVE_RECORD)
        {

            CMD.SaveRecordMsg msg = ProtoBuf.Serializer.Deserialize<CMD.SaveRecordMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_GET_SCENE_INFO)
        {

            // The scene info and custom lookups decode GetSceneMsg and GetCustomsMsg respectively.
            CMD.GetSceneMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetSceneMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_GET_CUSTOM)
        {

            CMD.GetCustomsMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetCustomsMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_GET_TASK)
        {

            // TaskMsgs holds the task list, while the gain-task reply below uses GainTaskMsg.
            CMD.TaskMsgs msg = ProtoBuf.Serializer.Deserialize<CMD.TaskMsgs>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_GAIN_TASK)
        {

            CMD.GainTaskMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GainTaskMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_GET_ACHIEVEMENT)
        {


            CMD.GetAchievementMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetAchievementMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_GET_GOODS_ITEM)
        {


            // EN_NW_GET_GOODS_ITEM decodes a PlayerItemList.
            CMD.PlayerItemList msg = ProtoBuf.Serializer.Deserialize<CMD.PlayerItemList>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_GET_TOWERLIST)
        {

            // EN_NW_GET_TOWERLIST is decoded as PlayerHerosMsg. This pairing of code and type
            // decides what object the caller receives, so the type must match what the server
            // writes for this code.
            CMD.PlayerHerosMsg msg = ProtoBuf.Serializer.Deserialize<CMD.PlayerHerosMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_SHOP_BUY_FOOD)
        {

            // Shop replies use three different types: BuyFoodMsg for food, BuyTimeItemMsg for
            // buying a limited item, and GetTimeItemMsg for fetching limited items.
            CMD.BuyFoodMsg msg = ProtoBuf.Serializer.Deserialize<CMD.BuyFoodMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_SHOP_BUY_LIMIT_ITEM)
        {

            CMD.BuyTimeItemMsg msg = ProtoBuf.Serializer.Deserialize<CMD.BuyTimeItemMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_SHOP_GET_LIMIT_ITEM)
        {

            CMD.GetTimeItemMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetTimeItemMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_CHECK_GET_INFO)
        {


            // EN_NW_CHECK_GET_INFO reads GetSignInfoMsg, while the do-check and add-check replies
            // below both read SignMsg.
            CMD.GetSignInfoMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetSignInfoMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_CHECK_DO_CHECK)
        {

            CMD.SignMsg msg = ProtoBuf.Serializer.Deserialize<CMD.SignMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_CHECK_ADD_CHECK)
        {

            // Add-check shares SignMsg with do-check, so only the returned command name separates
            // the two results.
            CMD.SignMsg msg = ProtoBuf.Serializer.Deserialize<CMD.SignMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_GET_EMAIL)
        {

            // The mail list, attachment claim and single mail detail each have their own type:
            // SimpleEmaiMsgs, GainEmaiAppendMsg and EmaiMsg.
            CMD.SimpleEmaiMsgs msg = ProtoBuf.Serializer.Deserialize<CMD.SimpleEmaiMsgs>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_EMAIL_GAIN_APPEND)
        {

            CMD.GainEmaiAppendMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GainEmaiAppendMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_EMAIL_GET_DETAIL_MAIL)
        {

            CMD.EmaiMsg msg = ProtoBuf.Serializer.Deserialize<CMD.EmaiMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_CHECK_LOGTIME)
        {

            // These two log commands do not use LogMsg. The logtime check decodes GetCTimeMsg, and
            // the visitor pid request decodes GetVisitorPidMsg.
            CMD.GetCTimeMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetCTimeMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_GET_VISITOR_PID)
        {

            CMD.GetVisitorPidMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetVisitorPidMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);


        }
        else if (_Command == ENetWorkCommand.EN_NW_PLAYER_PAY_INIT)
        {

            // The three payment commands decode PayInitMsg, MapyResultMsg and GetNoGetPayMsg in
            // the order they appear in this chain.
            CMD.PayInitMsg msg = ProtoBuf.Serializer.Deserialize<CMD.PayInitMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_PLAYER_CHECK_ORDERID_INIT)
        {

            CMD.MapyResultMsg msg = ProtoBuf.Serializer.Deserialize<CMD.MapyResultMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
        else if (_Command == ENetWorkCommand.EN_NW_PLAYER_NOT_DELIVER_ORDERID_INIT)
        {

            CMD.GetNoGetPayMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetNoGetPayMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);



        }
        else if (_Command == ENetWorkCommand.EN_NW_LOG_EVOLUTION)
        {


            // Evolution logs use LogMsg like the other log branches, but the log line here omits
            // the command name.
            CMD.LogMsg msg = ProtoBuf.Serializer.Deserialize<CMD.LogMsg>(stream);
            Logger.i("接受SysResVO:" + msg);

            return new ProtobufCommand(_Command.ToString(), msg);

        }
		else if (_Command == ENetWorkCommand.EN_NW_PLAYER_GET_TOKEN)
		{

			// The token, IP and gift code replies decode GetTokenMsg, GetProxyMsg and GiftCodeMsg
			// respectively.
			CMD.GetTokenMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetTokenMsg>(stream);
			Logger.i("接受SysResVO:" + msg);
			
			return new ProtobufCommand(_Command.ToString(), msg);
		}
		else if (_Command == ENetWorkCommand.EN_NW_PLAYER_GET_IP)
		{
			CMD.GetProxyMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GetProxyMsg>(stream);
			Logger.i("接受SysResVO:" + msg);
			
			return new ProtobufCommand(_Command.ToString(), msg);

		}
		else if (_Command == ENetWorkCommand.EN_NW_GET_GIFTCODE)
	    {
		    CMD.GiftCodeMsg msg = ProtoBuf.Serializer.Deserialize<CMD.GiftCodeMsg>(stream);
		    Logger.i("接受SysResVO:" + msg);

		    return new ProtobufCommand(_Command.ToString(), msg);
	    }
        else
        {


            // This branch runs for any code not matched above, including values outside the enum.
            // Both the raw number and the enum form are logged; for an undefined value, they print
            // the same digits.
            Logger.i("接受错误码:" + hashcodeCommand + " , " + _Command);

            // Nothing is deserialized here, so the stream is left unread. The payload is the boxed
            // integer -1 rather than a message object, so a consumer that casts the payload to a
            // message type gets an int instead.
            return new ProtobufCommand(_Command.ToString(), -1);

        }

    }
    
}
