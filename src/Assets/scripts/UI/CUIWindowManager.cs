using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;
using Object = UnityEngine.Object;

/// <summary>
/// UI窗口管理:
/// 每个窗口ID有一个界面资源包(主资源是界面预制体)和一个窗口脚本(CBaseWindow 的子类), 并属于一个场景类型(EUIWindowType).
/// 资源包按场景类型成批下载到 CSceneResourceDataManager 的界面列表里; 显示窗口时在 UIRoot 下实例化预制体并挂上窗口脚本.
/// 场景切换: DownLoadResources 打开载入界面, DownloadUIResource 下载下一个场景的界面, 下载完成后由载入界面 ShowWindow.
/// 窗口脚本按类名挂上(同 Unity4 的 AddComponent("类名")).
/// </summary>
public class CUIWindowManager : ISingleton<CUIWindowManager>
{
    /// <summary>
    /// 窗口资源: 资源包名, 窗口脚本名, 所属场景
    /// </summary>
    private class CUIWindowRes
    {
        public string BundleName_;
        public Type Script_;
        public EUIWindowType Type_;

        public CUIWindowRes(string bundleName, Type script, EUIWindowType type)
        {
            BundleName_ = bundleName;
            Script_ = script;
            Type_ = type;
        }
    }

    private const int WINDOW_DEPTH_STEP = 10;      //每个显示中的窗口占的面板深度
    private const int LOADING_DEPTH = 300;         //载入界面在所有窗口之上

    /// <summary>
    /// UIRoot: 窗口和弹窗的父节点 (CGameMain.UIRoot_)
    /// </summary>
    public Transform uiRoot_;

    /// <summary>
    /// 新手引导要指向的界面对象: 名字 -> 对象
    /// </summary>
    public Dictionary<string, GameObject> NewbieGuideObjList = new Dictionary<string, GameObject>();

    //窗口资源表
    private Dictionary<EUIWindowID, CUIWindowRes> WindowResList_ = new Dictionary<EUIWindowID, CUIWindowRes>();

    //和 EN_UI_Other 的界面一起下载的其他界面资源(弹窗)
    private List<string> OtherBundleList_ = new List<string>();

    //已创建的窗口(显示中或被隐藏)
    private Dictionary<EUIWindowID, CBaseWindow> WindowList_ = new Dictionary<EUIWindowID, CBaseWindow>();

    public CUIWindowManager()
    {
        InitWindowResList();

        uiRoot_ = GetGameMainUIRoot();

        //先下载载入界面, 之后每次切换场景都要用它
        DownloadBundle(EUIWindowType.EN_UI_Resources, WindowResList_[EUIWindowID.EN_UIWID_LOADING_PANEL].BundleName_, null);
    }

    private void InitWindowResList()
    {
        //登录
        AddWindowRes(EUIWindowID.EN_UIWID_LOGIN_PANEL, CResourcePath.UI_LOGIN_PANEL, typeof(CSystemLoginUIManager), EUIWindowType.EN_UI_Login);
        AddWindowRes(EUIWindowID.EN_UIWID_SETTING_PANEL, CResourcePath.UI_SETTING_PANEL, typeof(CSystemSettingUIManager), EUIWindowType.EN_UI_Login);
        AddWindowRes(EUIWindowID.EN_UIWID_HELP_PANEL, CResourcePath.UI_HELP_PANEL, typeof(CSystemHelpUIManager), EUIWindowType.EN_UI_Login);
        AddWindowRes(EUIWindowID.EN_UIWID_DOWNLOAD_PANEL, CResourcePath.UI_DOWNLOAD_PANEL, typeof(CSystemDownloadPatchManager), EUIWindowType.EN_UI_Login);
        AddWindowRes(EUIWindowID.EN_UIWID_UPDATE_PANEL, CResourcePath.UI_UPDATE_PANEL, typeof(CSystemUpdateUiManager), EUIWindowType.EN_UI_Login);
        AddWindowRes(EUIWindowID.EN_UIWID_USERXIEYI_PANEL, CResourcePath.UI_USERXIEYI_PANEL, typeof(CSystemuserAgreementUIManager), EUIWindowType.EN_UI_Login);
        AddWindowRes(EUIWindowID.EN_UIWID_CUSTOM_PANEL, CResourcePath.UI_CUSTORM_PANEL, typeof(CSystemCustomUIManager), EUIWindowType.EN_UI_Login);

        //世界地图
        AddWindowRes(EUIWindowID.EN_UIWID_WORLD_PANEL, CResourcePath.UI_WORLD_PANEL, typeof(CSystemMainSceneUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_ACHIEVEMENT_PANEL, CResourcePath.UI_UI_ACHIEVEMENT_PANEL, typeof(CSystemAchievementUiManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_MAIL_PANEL, CResourcePath.UI_MAIL_PANEL, typeof(CSystemMailUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_MAIL_DETAILS_RECEVICE_PANEL, CResourcePath.UI_MAIL_DETAILS_RECEVICE_PANEL, typeof(CSystemMailDetailsUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_MAIL_DETAILS_SHOW_PANEL, CResourcePath.UI_MAIL_DETAILS_SHOW_PANEL, typeof(CSystemMailDetailsUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_HEROPREVIEW_PANEL, CResourcePath.UI_HEROPREVIEW_PANEL, typeof(CSystemHeroPreviewUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_HEROINFO_PANEL, CResourcePath.UI_HEROINFO_PANEL, typeof(CSystemHeroInfoUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_ENEMYPREVIEW_PANEL, CResourcePath.UI_ENEMYPREVIEW_PANEL, typeof(CSystemEnemyPreviewUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_DAYCHECK_PANEL, CResourcePath.UI_DAYCHECK_PANEL, typeof(CSystemDayCheckUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_DAYTASK_PANEL, CResourcePath.UI_UI_DAYTASK_PANEL, typeof(CSystemDayTaskUIManger), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_DEVELOP_PANEL, CResourcePath.UI_DEVELOP_PANEL, typeof(CSystemDevelopUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_DEVELOP_UPGRADE_PANEL, CResourcePath.UI_DEVELOP_UPGRADE_PANEL, typeof(CSystemTangSengUpgradeUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_RECHARGE_PANEL, CResourcePath.UI_RECHARGE_PANEL, typeof(CSystemRechargeUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_NOVICESREWARD_PANEL, CResourcePath.UI_NOVICESREWARD_PANEL, typeof(CSystemNovicesRewardUIManager), EUIWindowType.EN_UI_World);
        AddWindowRes(EUIWindowID.EN_UIWID_PREMIUMGIFT_PANEL, CResourcePath.UI_PREMIUMGIFT_PANEL, typeof(CPremiumGiftUIManager), EUIWindowType.EN_UI_World);

        //战场地图(选关)
        AddWindowRes(EUIWindowID.EN_UIWID_SCENE_PANEL, CResourcePath.UI_SCENE_PANEL, typeof(CSystemSceneUiManager), EUIWindowType.EN_UI_Scene);
        AddWindowRes(EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, CResourcePath.UI_SELECTTOWER_PANEL, typeof(CSystemSelectTowerUIManager), EUIWindowType.EN_UI_Scene);
        AddWindowRes(EUIWindowID.EN_UIWID_EVERYDAYREWARD_PANEL, CResourcePath.UI_EVERYDAYREWARD_PANEL, typeof(CSystemEveryDayRewardUIManager), EUIWindowType.EN_UI_Scene);

        //游戏(战斗)
        AddWindowRes(EUIWindowID.EN_UIWID_GAME_PANEL, CResourcePath.UI_GAME_PANEL, typeof(CSystemGameUIManager), EUIWindowType.EN_UI_Game);
        AddWindowRes(EUIWindowID.EN_UIWID_WINSETTLE_PANEL, CResourcePath.UI_WINSETTLE_PANEL, typeof(CSystemWinSettleUIManager), EUIWindowType.EN_UI_Game);
        AddWindowRes(EUIWindowID.EN_UIWID_FAILSETTLE_PANEL, CResourcePath.UI_FAILSETTLE_PANEL, typeof(CSystemFailSettleUIManager), EUIWindowType.EN_UI_Game);
        AddWindowRes(EUIWindowID.EN_UIWID_TASK_PANEL, CResourcePath.UI_TASK_PANEL, typeof(CSystemSceneTaskUIManager), EUIWindowType.EN_UI_Game);
        AddWindowRes(EUIWindowID.EN_UIWID_BOSSCOME_PANEL, CResourcePath.UI_BOSSCOME_PANEL, typeof(CSystemEnemyComeUIManager), EUIWindowType.EN_UI_Game);
        AddWindowRes(EUIWindowID.EN_UIWID_BATTLESETTING_PANEL, CResourcePath.UI_BATTLESETTING_PANEL, typeof(CSystemGameSettingUIManager), EUIWindowType.EN_UI_Game);
        AddWindowRes(EUIWindowID.EN_UIWID_NEWMONSTER_PANEL, CResourcePath.UI_NEW_ENMEY_PANEL, typeof(CSystemNewEnemyUIManager), EUIWindowType.EN_UI_Game);
        AddWindowRes(EUIWindowID.EN_UIWID_RECOVER_PANEL, CResourcePath.UI_RECOVER_PANEL, typeof(CSystemGetLifeUIManager), EUIWindowType.EN_UI_Game);

        //其他(各场景共用, 登录时下载, 一直保留)
        AddWindowRes(EUIWindowID.EN_UIWID_GOODS_PANEL, CResourcePath.UI_GOODS_PANEL, typeof(CSystemGoodsInfoUiManager), EUIWindowType.EN_UI_Other);
        AddWindowRes(EUIWindowID.EN_UIWID_GOODSLIST_PANEL, CResourcePath.UI_GOODSLIST_PANEL, typeof(CSystemGoodsListUiManager), EUIWindowType.EN_UI_Other);
        AddWindowRes(EUIWindowID.EN_UIWID_NEWBIEGUIDE_PANEL, CResourcePath.UI_NEWBIEGUIDE_PANEL, typeof(CSystemNewbieGuideUIManager), EUIWindowType.EN_UI_Other);
        AddWindowRes(EUIWindowID.EN_UIWID_WAITING_PANEL, CResourcePath.UI_WAITING_PANEL, typeof(CBaseWindow), EUIWindowType.EN_UI_Other);
        AddWindowRes(EUIWindowID.EN_UIWID_ORDER_PANEL, CResourcePath.UI_GAME_UI_ORDER_PANEL, typeof(CSystemOrderUIManager), EUIWindowType.EN_UI_Other);
        AddWindowRes(EUIWindowID.EN_UIWID_ENERGY_PANEL, CResourcePath.UI_GAME_UI_ENERGY_PANEL, typeof(CSystemOrderEnergyUIManager), EUIWindowType.EN_UI_Other);
        AddWindowRes(EUIWindowID.EN_UIWID_SHARE_PANEL, CResourcePath.UI_SHARE_PANEL, typeof(CSystemShareUIManager), EUIWindowType.EN_UI_Other);
        AddWindowRes(EUIWindowID.EN_UIWID_SHOP_PANEL, CResourcePath.UI_SHOP_PANEL, typeof(CSystemShopUIManager), EUIWindowType.EN_UI_Other);
        AddWindowRes(EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, CResourcePath.UI_LATERDOWNLOAD_PANEL, typeof(CSystemDownLoadResourceUIManager), EUIWindowType.EN_UI_Other);
        OtherBundleList_.Add(CResourcePath.UI_DIALOG_PANEL);

        //共通界面(最先下载)
        AddWindowRes(EUIWindowID.EN_UIWID_LOADING_PANEL, CResourcePath.UI_LOADING_PANEL, typeof(CSystemLoadingUIManager), EUIWindowType.EN_UI_Resources);
    }

    //场景里 GameMain 上 CGameMain 的 UIRoot_
    private Transform GetGameMainUIRoot()
    {
        GameObject gameMain = GameObject.Find("GameMain");
        CGameMain main = gameMain == null ? null : gameMain.GetComponent<CGameMain>();
        return main == null ? null : main.UIRoot_;
    }

    private void AddWindowRes(EUIWindowID id, string bundleName, Type script, EUIWindowType type)
    {
        WindowResList_[id] = new CUIWindowRes(bundleName, script, type);
    }

    #region 资源下载

    /// <summary>
    /// 打开载入界面, 告诉它这次要等待完成的资源个数
    /// (每个 DownloadUIResource 和每个 EN_SYSTEM_RESCOURSE_COMPLETE 算一个)
    /// </summary>
    public void DownLoadResources(int number)
    {
        string bundleName = WindowResList_[EUIWindowID.EN_UIWID_LOADING_PANEL].BundleName_;
        if (GetWindow(EUIWindowID.EN_UIWID_LOADING_PANEL) == null &&
            ISingleton<CSceneResourceDataManager>.Instance().GetUIAssetBundleObj(EUIWindowType.EN_UI_Resources, bundleName) == null)
        {
            //载入界面还没下载好: 下载完再打开
            DownloadBundle(EUIWindowType.EN_UI_Resources, bundleName, delegate()
            {
                if (ISingleton<CSceneResourceDataManager>.Instance().GetUIAssetBundleObj(EUIWindowType.EN_UI_Resources, bundleName) != null)
                {
                    DownLoadResources(number);
                }
            });
            return;
        }

        AddShowWindow(EUIWindowType.EN_UI_Resources, EUIWindowID.EN_UIWID_LOADING_PANEL, LOADING_DEPTH);
        Messenger.Broadcast(EUIEventType.EN_UI_LOADING_DOWNLOAD_RESOURCES, number);
    }

    /// <summary>
    /// 下载一个场景类型的全部界面资源(和附加窗口类型的), 完成后发 EN_UI_LOADING_RESCOURSE_COMPLETE 给载入界面
    /// </summary>
    /// <param name="type">界面类型</param>
    /// <param name="id">下载完成后显示的窗口</param>
    /// <param name="addtype">附加窗口的类型</param>
    /// <param name="addid">附加显示的窗口</param>
    /// <param name="isShowWindow">以 ShowWindow 显示(关闭当前场景的窗口)</param>
    /// <param name="isAddShowWindow">以 AddShowWindow 显示(叠加)</param>
    public void DownloadUIResource(EUIWindowType type, EUIWindowID id,
        EUIWindowType addtype = EUIWindowType.EN_UI_NULL, EUIWindowID addid = EUIWindowID.EN_UIWID_NULL,
        bool isShowWindow = true, bool isAddShowWindow = false)
    {
        SUIRescourse uiRescourse = new SUIRescourse();
        uiRescourse.type = type;
        uiRescourse.nextID = id;
        uiRescourse.addtype = addtype;
        uiRescourse.addID = addid;
        uiRescourse.isShowWindow = isShowWindow;
        uiRescourse.isAddShowWindow = isAddShowWindow;

        List<KeyValuePair<EUIWindowType, string>> bundleList = GetNotLoadedBundles(type);
        if (addtype != EUIWindowType.EN_UI_NULL && addtype != type)
        {
            bundleList.AddRange(GetNotLoadedBundles(addtype));
        }

        if (bundleList.Count == 0)
        {
            Messenger.Broadcast(EUIEventType.EN_UI_LOADING_RESCOURSE_COMPLETE, uiRescourse);
            return;
        }

        int remain = bundleList.Count;
        for (int i = 0; i < bundleList.Count; i++)
        {
            DownloadBundle(bundleList[i].Key, bundleList[i].Value, delegate()
            {
                remain--;
                if (remain == 0)
                {
                    Messenger.Broadcast(EUIEventType.EN_UI_LOADING_RESCOURSE_COMPLETE, uiRescourse);
                }
            });
        }
    }

    //这个类型还没下载的界面资源包
    private List<KeyValuePair<EUIWindowType, string>> GetNotLoadedBundles(EUIWindowType type)
    {
        List<string> names = new List<string>();
        foreach (KeyValuePair<EUIWindowID, CUIWindowRes> item in WindowResList_)
        {
            if (item.Value.Type_ == type && !names.Contains(item.Value.BundleName_))
            {
                names.Add(item.Value.BundleName_);
            }
        }
        if (type == EUIWindowType.EN_UI_Other)
        {
            names.AddRange(OtherBundleList_);
        }

        List<KeyValuePair<EUIWindowType, string>> list = new List<KeyValuePair<EUIWindowType, string>>();
        for (int i = 0; i < names.Count; i++)
        {
            if (ISingleton<CSceneResourceDataManager>.Instance().GetUIAssetBundleObj(type, names[i]) == null)
            {
                list.Add(new KeyValuePair<EUIWindowType, string>(type, names[i]));
            }
        }
        return list;
    }

    //下载一个界面资源包, 主资源(界面预制体)存到 CSceneResourceDataManager 的界面列表
    private void DownloadBundle(EUIWindowType type, string bundleName, Callback onComplete)
    {
        CDownLoadResources.Instance().AssetBundleDownload(bundleName, delegate(SAssetResult obj, EDownLoadResult result)
        {
            if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
            {
                ISingleton<CSceneResourceDataManager>.Instance().AddUIAssetBundle(type, bundleName, obj.AssetBundleObj.mainAsset);
                obj.AssetBundleObj.Unload(false);
            }
            else
            {
                Logger.e("界面资源下载失败: " + bundleName);
            }

            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    #endregion

    #region 窗口显示/关闭

    /// <summary>
    /// 显示一个场景的主窗口
    /// </summary>
    /// <param name="isCloseActive">先关闭(并释放)当前场景的窗口</param>
    public void ShowWindow(EUIWindowType type, EUIWindowID id, bool isCloseActive)
    {
        CBaseWindow window = GetWindow(id);
        if (window != null && window.gameObject.activeSelf)
        {
            //已经显示
            return;
        }

        if (isCloseActive)
        {
            CloseActiveWindow(true);
        }
        AddShowWindow(type, id, 0);
    }

    /// <summary>
    /// 在当前窗口之上显示一个窗口: 已创建的(被隐藏的)重新显示, 否则用已下载的界面预制体创建.
    /// 界面资源只由 DownloadUIResource(载入界面)按场景类型下载; 这个类型的资源不在(已随场景切换释放)就不显示:
    /// 如战斗里重玩/再来时 OnChoseSceneItem 只记下关卡, 选塔界面由载入界面在战场地图之后打开
    /// </summary>
    /// <param name="depth">在窗口层级之上再加的面板深度</param>
    public void AddShowWindow(EUIWindowType type, EUIWindowID id, int depth = 0)
    {
        CBaseWindow window = GetWindow(id);
        if (window != null)
        {
            SetWindowDepth(window, depth);
            window.gameObject.SetActive(true);
            return;
        }

        CUIWindowRes res;
        if (!WindowResList_.TryGetValue(id, out res))
        {
            Logger.e("没有这个窗口: " + id);
            return;
        }

        Object asset = ISingleton<CSceneResourceDataManager>.Instance().GetUIAssetBundleObj(type, res.BundleName_);
        if (asset == null)
        {
            Logger.i("界面资源不在, 不显示: " + id);
            return;
        }

        CreateWindow(id, res, asset, depth);
    }

    //实例化界面预制体, 挂上窗口脚本
    private void CreateWindow(EUIWindowID id, CUIWindowRes res, Object asset, int depth)
    {
        GameObject obj = Object.Instantiate(asset) as GameObject;
        if (obj == null)
        {
            Logger.e("界面资源不是预制体: " + res.BundleName_);
            return;
        }

        obj.SetActive(false);
        obj.name = res.BundleName_;
        if (uiRoot_ == null)
        {
            uiRoot_ = GetGameMainUIRoot();
        }
        obj.transform.parent = uiRoot_;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        if (obj.GetComponent<UIPanel>() == null)
        {
            obj.AddComponent<UIPanel>();
        }

        CBaseWindow window = obj.AddComponent(res.Script_) as CBaseWindow;
        window.windowID_ = id;
        WindowList_[id] = window;

        SetWindowDepth(window, depth);
        obj.SetActive(true);
    }

    //窗口面板深度: 显示中的窗口越后打开越靠上
    private void SetWindowDepth(CBaseWindow window, int depth)
    {
        int count = 0;
        foreach (KeyValuePair<EUIWindowID, CBaseWindow> item in WindowList_)
        {
            if (item.Value != null && item.Value != window && item.Value.gameObject.activeSelf)
            {
                count++;
            }
        }

        UIPanel panel = window.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.depth = (count + 1) * WINDOW_DEPTH_STEP + depth;
        }
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="isDestroy">true 销毁释放, false 只隐藏(下次显示时重用)</param>
    public void CloseWindow(EUIWindowID id, bool isDestroy = false)
    {
        CBaseWindow window = GetWindow(id);
        if (window == null)
        {
            return;
        }

        if (isDestroy)
        {
            WindowList_.Remove(id);
            Object.Destroy(window.gameObject);
        }
        else
        {
            window.gameObject.SetActive(false);
        }

        //世界地图上打开的子界面(签到, 成就, 每日任务...)关闭: 地图的按钮重新可点 (CSystemMainSceneDataManger.IsOpenChildPanel_)
        if (WindowResList_[id].Type_ == EUIWindowType.EN_UI_World)
        {
            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
        }
    }

    /// <summary>
    /// 关闭当前场景(登录/世界/战场/游戏)的窗口; 各场景共用的窗口(EN_UI_Other)和载入界面保留
    /// </summary>
    /// <param name="isDestroy">true 销毁释放</param>
    public void CloseActiveWindow(bool isDestroy)
    {
        List<EUIWindowID> list = new List<EUIWindowID>(WindowList_.Keys);
        for (int i = 0; i < list.Count; i++)
        {
            EUIWindowType type = WindowResList_[list[i]].Type_;
            if (type == EUIWindowType.EN_UI_Other || type == EUIWindowType.EN_UI_Resources)
            {
                continue;
            }
            CloseWindow(list[i], isDestroy);
        }
    }

    //已创建的窗口(被销毁的除去)
    private CBaseWindow GetWindow(EUIWindowID id)
    {
        CBaseWindow window;
        if (!WindowList_.TryGetValue(id, out window))
        {
            return null;
        }
        if (window == null)
        {
            WindowList_.Remove(id);
            return null;
        }
        return window;
    }

    #endregion

    #region 新手引导对象

    /// <summary>
    /// 记录新手引导要指向的界面对象
    /// </summary>
    public void AddGuideObj(string name, GameObject obj)
    {
        NewbieGuideObjList[name] = obj;
    }

    /// <summary>
    /// 取新手引导对象, 没有返回 null
    /// </summary>
    public GameObject GetGuideObj(string name)
    {
        GameObject obj;
        if (NewbieGuideObjList.TryGetValue(name, out obj))
        {
            return obj;
        }
        return null;
    }

    #endregion
}
