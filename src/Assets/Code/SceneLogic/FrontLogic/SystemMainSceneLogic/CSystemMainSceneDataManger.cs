/*
 * Singleton cache of main-screen values. InitData copies the map list, scene progress, diamonds
 * and life state from the map config and CGameData. GetDiamond and GetLife later refresh just
 * those fields from the same source.
 */
using System.Collections.Generic;
using Calratec;

//主界面数据管理类
public class CSystemMainSceneDataManger : ISingleton<CSystemMainSceneDataManger>
{
    //地图列表
    public List<CMapData> MapList_;
    public List<CSceneMedal> processlist_;

    //准备下一个显示界面
    public string ReadyToPanel_ = string.Empty;

    //玩家钻石数量
    public int Diamond_;

    public bool IsOpenChildPanel_ = false;

    //玩家的生命值
    public int LifeNum_;

    public float LifeRecoverTime_;

    public bool IsShowRecharge = false;

    //初始化界面数据
    public void InitData()
    {
        
        MapList_ = ISingleton<CMapConfig>.Instance().GetMapList();
        // Holds the same list object as the game data, so progress changes made there appear here
        // without another InitData.
        processlist_ = Calratec.CGameData.Instance().GetSceneProgress().ProgressList_;

        Diamond_ = Calratec.CGameData.Instance().GetAllDiamond();

        Calratec.CGameData.Instance().IsHaveFreeLottery();
        LifeNum_ = Calratec.CGameData.Instance().LifeNum;
        // Life values are snapshots; call GetLife to pick up later changes.
        LifeRecoverTime_ = Calratec.CGameData.Instance().LifeRecoverTime;
    }

    /// <summary>
    /// 更新免费抽卡倒计时
    /// </summary>
    public void UpdateTime()
    {
        CGameData.Instance().UpdateTime();
    }

    //获取钻石
    public void GetDiamond()
    {
        Diamond_ = Calratec.CGameData.Instance().GetAllDiamond();
    }

    public void GetLife()
    {
        LifeNum_ = Calratec.CGameData.Instance().LifeNum;
        LifeRecoverTime_ = Calratec.CGameData.Instance().LifeRecoverTime;
    }

    public void SaveFile()
    {
        
    }
}
