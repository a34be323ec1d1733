namespace Calratec
{
    /// <summary>
    /// 对象资源载入完成的回调接口
    /// </summary>
    public interface ResourceDownLoadInterface
    {
        //模型已实例化(Obj 可用)
        void DownloadCompleteHandleEvent();
    }
}
