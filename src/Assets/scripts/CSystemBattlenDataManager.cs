using UnityEngine;
using System.Collections.Generic;
using Calratec;

/// <summary>
/// 战斗界面数据: 金币、波数、游戏速度与暂停, 敌人来袭方向的箭头
/// </summary>
public class CSystemBattlenDataManager : ISingleton<CSystemBattlenDataManager>
{
    //当前金币
    public int Gold_;
    //当前波数
    public int iWaveNum;
    //总波数
    public int iMaxWaveNum;

    //箭头显示时间
    private const float ARROW_TIME = 3f;

    /// <summary>
    /// 游戏速度: 0 暂停, 1 正常, 2 加速
    /// </summary>
    public int Speed_
    {
        get { return ISingleton<CGameSceneControl>.Instance().iGameSpeed; }
    }

    /// <summary>
    /// 战斗界面打开时取关卡数据
    /// </summary>
    public void InitData()
    {
        GetSceneCoin();
        GetSceneWave();
    }

    public int GetSceneCoin()
    {
        Gold_ = ISingleton<CGameSceneControl>.Instance().iGold;
        return Gold_;
    }

    public int GetSceneWave()
    {
        iWaveNum = ISingleton<CGameSceneControl>.Instance().iWave;
        iMaxWaveNum = ISingleton<CGameSceneControl>.Instance().SceneData_.MaxWave;
        return iWaveNum;
    }

    /// <summary>
    /// 本关上阵的英雄
    /// </summary>
    public List<int> GetSceneHero()
    {
        if (ISingleton<CGameSceneControl>.Instance().SceneData_.isRandomTower)
        {
            return ISingleton<CGameSceneControl>.Instance().RandomTowerList_;
        }
        return ISingleton<CGameSceneControl>.Instance().SelectTowerList_;
    }

    #region 游戏速度

    public void SetGameSpeedNormal()
    {
        ISingleton<CGameSceneControl>.Instance().SetGameSpeed(1);
    }

    public void SetGameSpeedAdd()
    {
        ISingleton<CGameSceneControl>.Instance().SetGameSpeed(2);
    }

    /// <summary>
    /// 暂停, 记住暂停前的速度
    /// </summary>
    public void SetGameSpeedStop()
    {
        ISingleton<CGameSceneControl>.Instance().SetGameSpeed(0);
    }

    /// <summary>
    /// 取消暂停, 回到暂停前的速度
    /// </summary>
    public void ResumeSpeed()
    {
        ISingleton<CGameSceneControl>.Instance().ResumsGameSpeed();
    }

    /// <summary>
    /// 对话框、面板关闭后(它们把时间停了)按当前速度恢复时间
    /// </summary>
    public void ResumeGame()
    {
        switch (Speed_)
        {
            case 2:
                Time.timeScale = 1.6f;
                break;
            case 1:
                Time.timeScale = 1f;
                break;
            default:
                Time.timeScale = 0f;
                break;
        }
    }

    #endregion

    /// <summary>
    /// 在本波(开战前为第一波)敌人要走的路口放箭头, 提示敌人来袭的方向
    /// </summary>
    public void CreatArrowAction(bool is_first = false)
    {
        CGameSceneControl control = ISingleton<CGameSceneControl>.Instance();
        if (!is_first && !CGlobleConfig.isStartGame_)
        {
            return;
        }

        int wave = is_first ? 0 : control.iWave - 1;
        if (wave < 0 || wave >= control.SceneData_.EnemyList_.Count)
        {
            return;
        }

        Object prefab = ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj("prefab_Effect_Arrow");
        GameObject root = GameObject.Find("RoadRoot");
        if (prefab == null || root == null)
        {
            return;
        }

        List<int> roadList = new List<int>();
        List<CEnemyData> enemyList = control.SceneData_.EnemyList_[wave].EnemyList;
        for (int i = 0; i < enemyList.Count; i++)
        {
            int road = enemyList[i].EnemyRoadId_ - 1;
            if (roadList.Contains(road) || !control.AllPathDic.ContainsKey(road))
            {
                continue;
            }
            roadList.Add(road);

            List<CScenePath> path = control.AllPathDic[road];
            if (path.Count < 2)
            {
                continue;
            }

            GameObject arrow = Object.Instantiate(prefab) as GameObject;
            arrow.transform.parent = root.transform;
            arrow.transform.position = path[0].pos;
            arrow.transform.LookAt(path[1].pos);
            Object.Destroy(arrow, ARROW_TIME);
        }
    }
}
