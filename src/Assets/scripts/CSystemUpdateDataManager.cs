/*
 * Tracks which update packages the client still needs by comparing the local version with the
 * server's ordered version list. DownloadNewVesionData turns that comparison into VesionCount, the
 * index of the next package, or -1 when nothing is needed. StartDownLoad copies that index into
 * the current download index. StartInstall records each installed package and advances VesionCount
 * until IsInstallComplete sees the last index.
 */
using System;

public class CSystemUpdateDataManager : ISingleton<CSystemUpdateDataManager>
{
    //本机数据
    public Calratec.CVesionInfo VesionData;  //PlayerPrefs

    //资源服务器数据
    public Calratec.CGameVesionData Data;  //WebData

    //本机数据所在版本
    public int VesionCount = 0;
    /// <summary>
    /// Set when the matched entry is flagged IsAllDownload; nothing here clears it.
    /// </summary>
    public bool IsAllDownLoad = false;


    //当前下载的包号
    private int AtDownloadVesionIndex = -1;

    /// <summary>
    /// Resets to "no update pending" with an empty server list.
    /// </summary>
    public void InitData()
    {
        VesionCount = -1;
        Data = new Calratec.CGameVesionData();
    }

    /// <summary>
    /// Valid only after StartDownLoad has set a non-negative index.
    /// </summary>
    public Calratec.CVesionInfo GetCurDownload()
    {
        return Data.VesionInfoList[AtDownloadVesionIndex];
    }

    /// <summary>
    /// Example with server list [a, b, c]: local c matches the last entry, giving -1; local b
    /// matches index 1, so VesionCount is 2 and c is next; an unknown local version gives 0, so
    /// updating starts from the first package. If a version repeats, the last match wins.
    /// </summary>
    public void DownloadNewVesionData()        //最后一个号：服务器 >  客户端
    {

        if (Data.VesionInfoList.Count > 0)
        {
            //如果相同则不需要补丁
            if (VesionData.vesion.Equals(Data.VesionInfoList[Data.VesionInfoList.Count - 1].vesion))
            {
                VesionCount = -1;
            }
            else
            {
                Boolean isOk = false;
                for (int i = 0; i < Data.VesionInfoList.Count; i++)
                {
                    if (VesionData.vesion.Equals(Data.VesionInfoList[i].vesion))
                    {
                        VesionCount = i + 1;
                        isOk = true;
                        if (Data.VesionInfoList[i].IsAllDownload)
                        {
                            IsAllDownLoad = true;
                        }
                    }
                }

                if (!isOk)
                {
                    VesionCount = 0;
                    if (Data.VesionInfoList[0].IsAllDownload)
                    {
                        IsAllDownLoad = true;
                    }
                }

            }
        }
        else
        {
            VesionCount = -1;
        }
    }

    public void StartInstall()
    {
        // The installed package becomes the local version and is persisted before moving on.
        VesionData = Data.VesionInfoList[AtDownloadVesionIndex];
        ISingleton<Calratec.CGameDataConfig>.Instance().WriteGameVesionData(VesionData);
        VesionCount = AtDownloadVesionIndex + 1;
    }

    public bool IsInstallComplete()
    {
        if (AtDownloadVesionIndex == Data.VesionInfoList.Count - 1)
        {
            return true;
        }

        return false;
    }

    public void StartDownLoad()
    {
        AtDownloadVesionIndex = VesionCount;
    }

}
