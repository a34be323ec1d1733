/*
 * Plain data holders for LitJson: a list wrapper of version entries, a version record, and the
 * last-login record whose two fields are read back by position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calratec {
public class CGameVesionData
{
    public List<CVesionInfo> VesionInfoList;

    public CGameVesionData()
    {
        VesionInfoList = new List<CVesionInfo>();
    }

}

public class CVesionInfo
{
    public string vesion = string.Empty;
    public int datacount = 0;
    public bool IsAllDownload = false;
}

public class CLastLoginData
{
    public bool IsLoginZenvaLor = false;
    public long UserID = 0;

    public CLastLoginData()
    {
        IsLoginZenvaLor = false;
        UserID = 0;
    }
}
}
