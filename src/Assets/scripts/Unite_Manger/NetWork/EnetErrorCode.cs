//网络返回错误码
public enum ENetErrorCode
{
    
    /// <summary>
    /// Zero is the success value; every other member here marks a failure.
    /// </summary>
    EN_NET_ERROR_SUCCESS = 0,                     //返回成功
    /// <summary>
    /// The small negative codes run from -1 to -15 with gaps, for example no -6 or -7.
    /// </summary>
    EN_NET_ERROR_SYSTEM  =-1  ,  //系统错误
    EN_NET_ERROR_TIMEOUT =-2  ,  //超时
    EN_NET_ERROR_REFUSE_REQUEST=-3  ,  //拒绝响应
    EN_NET_ERROR_NO_INTERFACE=-4  ,   //无接口
    EN_NET_ERROR_ARGS=-5  ,           //参数错误
    EN_NET_ERROR_DATA_EXCEPTION=-8  , //数据异常
    EN_NET_ERROR_CLIENT_NOT_CHECK=-9, //客户端没有加密  
    EN_NET_ERROR_NOT_LOGIN=-10 ,      //用户没有登录 
    EN_NET_ERROR_NOT_SAME_SERVER = -13,  //非同类服务器返回
    EN_NET_ERROR_NOT_UNABLE_RESOLVE = -15, //无法解析域名

    EN_NET_ERROR_NOT_SERVER_CLOSED = -100, // 有可能服务器关闭
    EN_NET_ERROR_NOT_SERVER_NO_RETURN = -1000, // 服务器没有返回相关的错误一般是服务器没启动或者网络超时

    EN_NET_ERROR_CANNOT_GET_PLATFORM = 121018,         // 不支持的机型，替代为CGlobleConfig中相关的枚举值

    /// <summary>
    /// The codes from 121018 upward are positive, so testing only for code &lt; 0 misses these
    /// failures.
    /// </summary>
    EN_NET_ERROR_NOT_ENOUGH_MONENY = 121031,         // 钻石数量不足或者查询余额不足
    EN_NET_EROOR_ACCOUNT_FROZEN = 121032,            // 账户冻结无法消费
    EN_NET_ERROR_TRANSACTION_EXCEPTION = 121033,            
};
