/// <summary>
/// 下载资源回调类型
/// </summary>
public enum EDownLoadResult
{
    /// <summary>
    /// Zero is success. -1 for unknown errors lies outside the 0 to 5 range.
    /// </summary>
    EN_DOWNLOAD_SUCESS = 0,       //下载成功（文件已经保存到本地）
    EN_DOWNLOAD_FAILED = 1,       //下载失败
    EN_DOWNLOAD_TIMEOUT = 2,      //请求超时
    EN_DOWNLOAD_ERROR404 = 3,     //资源存在 文件丢失
    EN_DOWNLOAD_CANCELLED = 4,    //资源已下载但未更新
    EN_DOWNLOAD_NOTFOUND = 5,     //资源不存在
    EN_DOWNLOAD_UNKNOWN = -1      //未知错误
}
