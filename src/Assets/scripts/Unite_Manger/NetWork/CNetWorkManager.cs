using System;
using System.Collections.Generic;
using System.Threading;
using Sellelio.Unity.Net.Client;

/// <summary>
/// 网络管理: 连接游戏服务器 (URL:PORT), 发送 protobuf 消息, 每帧在主线程把服务器的回复分发给注册的处理函数。
/// 帧为 [长度][命令号][protobuf], 回复由 CProtoBufferDecode 解成 ProtobufCommand (Name 为 ENetWorkCommand 的名字)。
/// 连接失败、连接断开、解码出错都当作 EN_NW_ERROR 命令 (ErrorMsg, code 为 ENetErrorCode) 分发, 由 CNetWorkErrorCallBack 等处理。
/// </summary>
public class CNetWorkManager
{
    /// <summary>
    /// 服务器回复的处理函数
    /// </summary>
    public delegate void MessageEventHandle(ProtobufCommand command);

    private static CNetWorkManager instance_;

    //服务器地址与端口
    public string URL;
    public int PORT;

    private ProtobufClient client_;

    //命令名 -> 处理函数
    private Dictionary<string, MessageEventHandle> eventTable_ = new Dictionary<string, MessageEventHandle>();

    public static CNetWorkManager GetInstance()
    {
        if (instance_ == null)
        {
            instance_ = new CNetWorkManager();
        }
        return instance_;
    }

    public CNetWorkManager()
    {
        client_ = new ProtobufClient(new CProtoBufferDecode());
    }

    /// <summary>
    /// 连接服务器。等到连上或连接失败才返回, 之后 SendObject 即可知道能否发送;
    /// 失败在下一次 DoFixUpdate 时以 EN_NW_ERROR 分发。
    /// </summary>
    public void ConnectNetWork()
    {
        Logger.i("连接服务器: " + URL + ":" + PORT);
        client_.Connect(URL, PORT);

        DateTime deadline = DateTime.Now.AddMilliseconds(client_.ConnectTimeoutMs + 1000);
        while (client_.Connecting && DateTime.Now < deadline)
        {
            Thread.Sleep(1);
        }
    }

    /// <summary>
    /// 断开连接, 丢掉还没有分发的回复 (主动断开不报错误)
    /// </summary>
    public void Disconnect()
    {
        client_.Close();
    }

    /// <summary>
    /// 是否连着服务器
    /// </summary>
    public bool IsHaveNetWork()
    {
        return client_.Connected;
    }

    /// <summary>
    /// 注册命令的处理函数 (同一个处理函数再注册不重复加: CGameMain.ConnectCheckIp 每次重试都注册一次)
    /// </summary>
    public void RegistMessageEventHandle(ENetWorkCommand command, MessageEventHandle handle)
    {
        string name = command.ToString();
        MessageEventHandle d;
        eventTable_.TryGetValue(name, out d);
        if (d != null && Array.IndexOf(d.GetInvocationList(), handle) >= 0)
        {
            return;
        }
        eventTable_[name] = (MessageEventHandle)Delegate.Combine(d, handle);
    }

    /// <summary>
    /// 移除命令的处理函数
    /// </summary>
    public void UnRegistMessageEventHandle(ENetWorkCommand command, MessageEventHandle handle)
    {
        string name = command.ToString();
        MessageEventHandle d;
        if (!eventTable_.TryGetValue(name, out d))
        {
            return;
        }
        d = (MessageEventHandle)Delegate.Remove(d, handle);
        if (d == null)
        {
            eventTable_.Remove(name);
        }
        else
        {
            eventTable_[name] = d;
        }
    }

    /// <summary>
    /// 发送消息 (msg 为 null 时消息体为空)。没有连上服务器或发送失败返回 false。
    /// 服务器按连接认玩家, playerId 不进帧。
    /// </summary>
    public bool SendObject<T>(T msg, int command, long playerId)
    {
        if (!client_.Connected)
        {
            Logger.w("没有连接服务器, 不能发送: " + (ENetWorkCommand)command + " playerId=" + playerId);
            return false;
        }

        Logger.i("发送: " + (ENetWorkCommand)command + " playerId=" + playerId);
        if (!client_.Send<T>(command, msg))
        {
            Logger.w("发送失败: " + (ENetWorkCommand)command + " " + client_.LastError);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 每帧在主线程调用: 取出收到的回复与连接事件, 分发给注册的处理函数
    /// </summary>
    public void DoFixUpdate()
    {
        ICommand[] commands = client_.Poll();
        for (int i = 0; i < commands.Length; i++)
        {
            ProtobufCommand protobufCommand = commands[i] as ProtobufCommand;
            if (protobufCommand != null)
            {
                DispatchCommand(protobufCommand);
                continue;
            }

            ConnectionEvent connectionEvent = commands[i] as ConnectionEvent;
            if (connectionEvent == null)
            {
                continue;
            }
            switch (connectionEvent.Kind)
            {
                case ConnectionEventKind.Connected:
                    Logger.i("连接服务器成功: " + connectionEvent.Message);
                    break;
                case ConnectionEventKind.ConnectFailed:
                    DispatchError(ENetErrorCode.EN_NET_ERROR_NOT_SERVER_NO_RETURN, connectionEvent.Message);
                    break;
                case ConnectionEventKind.Closed:
                    DispatchError(ENetErrorCode.EN_NET_ERROR_NOT_SERVER_CLOSED, connectionEvent.Message);
                    break;
                case ConnectionEventKind.DecodeError:
                    DispatchError(ENetErrorCode.EN_NET_ERROR_DATA_EXCEPTION, connectionEvent.Message);
                    break;
            }
        }
    }

    /// <summary>
    /// 释放: 断开连接, 清掉所有处理函数, 下次 GetInstance 重新创建
    /// </summary>
    public void DoDestory()
    {
        Disconnect();
        eventTable_.Clear();
        if (instance_ == this)
        {
            instance_ = null;
        }
    }

    //网络错误当作服务器的 EN_NW_ERROR 回复分发
    private void DispatchError(ENetErrorCode code, string message)
    {
        Logger.w("网络错误 " + code + ": " + message);
        pb_message.ErrorMsg msg = new pb_message.ErrorMsg();
        msg.code = (int)code;
        msg.msg = message;
        DispatchCommand(new ProtobufCommand(ENetWorkCommand.EN_NW_ERROR.ToString(), msg));
    }

    private void DispatchCommand(ProtobufCommand command)
    {
        MessageEventHandle d;
        if (!eventTable_.TryGetValue(command.Name, out d))
        {
            Logger.i("没有处理函数: " + command.Name);
            return;
        }

        //一个处理函数出错不影响其他的处理函数与后面的回复
        Delegate[] handles = d.GetInvocationList();
        for (int i = 0; i < handles.Length; i++)
        {
            try
            {
                ((MessageEventHandle)handles[i])(command);
            }
            catch (Exception e)
            {
                Logger.e(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }
    }
}
