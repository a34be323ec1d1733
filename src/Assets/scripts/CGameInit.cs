/*
 * Loads every configuration table one after another and then brings up the core managers.
 * InitAllConfigs loads only the first table. Each table reports completion through the
 * EN_CONFIG_COMPLETE event, and OnConfigComplete matches the finished table's type and starts
 * loading the next one in a fixed chain. Finishing the last table, COrderIosConfig, leads to
 * InitAllCoreManagers, which broadcasts that all configuration is ready and fetches the UI window
 * manager. The listener is registered in the constructor, so an instance must exist before Init is
 * called, and RemoveListener should detach it when done.
 */
using UnityEngine;
using System;

public class CGameInit
{
    #region 构造函数

    /// <summary>
    /// Subscribing here, before Init starts any load, puts the handler in place before the first
    /// completion event can be broadcast.
    /// </summary>
    public CGameInit()
    {
        //监听
        Messenger.AddListener<System.Object>(OnConfigComplete, ESystemEventType.EN_CONFIG_COMPLETE);
    }

    /// <summary>
    /// Pairs with the constructor's subscription; CGameMain calls it from OnDestroy.
    /// </summary>
    public void RemoveListener()
    {
        //移除监听
        Messenger.RemoveListener<System.Object>(OnConfigComplete, ESystemEventType.EN_CONFIG_COMPLETE);
    }
    #endregion


    /// <summary>
    /// 初始化所有配置等等
    /// </summary>
    public bool Init()
    {       
        // Only starts the chain. Init returns true whatever happens to the later loads, and the
        // end of loading is announced by the broadcast in InitAllCoreManagers.
        InitAllConfigs();
        CNetWorkManager netWorkManager = CNetWorkManager.GetInstance();
		return true;
    }

    /// <summary>
    /// Dispatches on the runtime type of the finished table, and each branch loads its successor:
    /// for example, CBuffExistConfig finishing starts CAttributeValueConfig, which in turn starts
    /// CGoodsTempleteConfig. Because `is` also matches derived types, the first matching branch
    /// wins. A type with no branch ends the chain silently, and a table that never reports
    /// completion stalls every table after it. To add a table, insert a branch for it and point its
    /// predecessor's branch at it.
    /// </summary>
    private void OnConfigComplete(System.Object config)
    {
        if (config is CBuffExistConfig)
        {
           ISingleton<CAttributeValueConfig>.Instance().LoadResource();
        }
        else if(config is CAttributeValueConfig)
        {
            ISingleton<CGoodsTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CGoodsTempleteConfig)
        {
            ISingleton<CFoodsConfig>.Instance().LoadResource();
        }
        else if (config is CFoodsConfig)
        {
            ISingleton<CTangSengTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CTangSengTempleteConfig)
        {
            ISingleton<CTangSengSkillConfig>.Instance().LoadResource();
        }
        else if (config is CTangSengSkillConfig)
        {
            ISingleton<CAchievementConfig>.Instance().LoadResource();
        }
        else if (config is CAchievementConfig)
        {
            ISingleton<CDropOutConfig>.Instance().LoadResource();
        }
        else if (config is CDropOutConfig)
        {
            ISingleton<CTaskConfig>.Instance().LoadResource();
        }
        else if (config is CTaskConfig)
        {
            ISingleton<CTowerAttackConfig>.Instance().LoadResource();
        }
        else if (config is CTowerAttackConfig)
        {
            ISingleton<CSkillTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CSkillTempleteConfig)
        {
            ISingleton<CTowerTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CTowerTempleteConfig)
        {
            ISingleton<CEnemyTempleteConfig>.Instance().LoadResource();
        }
        else if (config is CEnemyTempleteConfig)
        {
            ISingleton<CLevelEnemyConfig>.Instance().LoadResource();
        }
        else if (config is CLevelEnemyConfig)
        {
            ISingleton<CEnemySkillConfig>.Instance().LoadResource();
        }
        else if (config is CEnemySkillConfig)
        {
            ISingleton<CNatureDataConfig>.Instance().LoadResource();
        }
        else if (config is CNatureDataConfig)
        {
            ISingleton<CSceneDataConfig>.Instance().LoadResource();
        }
        else if (config is CSceneDataConfig)
        {
            ISingleton<CTipsConfig>.Instance().LoadResource();
        }
        else if(config is CTipsConfig)
        {
            ISingleton<CMapConfig>.Instance().LoadResource();
        }
        else if(config is CMapConfig)
        {
            ISingleton<CDayTaskConfig>.Instance().LoadResource();
        }
        else if (config is CDayTaskConfig)
        {
            ISingleton<CLotteryConfig>.Instance().LoadResource();
        }
        else if (config is CLotteryConfig)
        {
            ISingleton<CFlashSaleConfig>.Instance().LoadResource();
        }
        else if (config is CFlashSaleConfig)
        {
            ISingleton<CRechargeConfig>.Instance().LoadResource();
        }
        else if (config is CRechargeConfig)
        {
            ISingleton<CDayCheckConfig>.Instance().LoadResource();
        }
        else if (config is CDayCheckConfig)
        {
            ISingleton<CGuideModelConfig>.Instance().LoadResource();
        }
        else if (config is CGuideModelConfig)
        {
            ISingleton<CGuideNodeConfig>.Instance().LoadResource();
        }
        else if( config is CGuideNodeConfig)
        {
            ISingleton<CNovicesRewardConfig>.Instance().LoadResource();
        }
        else if (config is CNovicesRewardConfig)
        {
            ISingleton<CPremiumGiftConfig>.Instance().LoadResource();
        }
        else if (config is CPremiumGiftConfig)
        {
            ISingleton<COrderMMConfig>.Instance().LoadResource();
        }
        else if (config is COrderMMConfig)
        {
            ISingleton<COrderWoConfig>.Instance().LoadResource();
        }
        else if(config is COrderWoConfig)
        {
            ISingleton<COrderZenvalorConfig>.Instance().LoadResource();
        }
        else if (config is COrderZenvalorConfig)
        {
            ISingleton<COrderEgameConfig>.Instance().LoadResource();
        }
        else if( config is COrderEgameConfig)
        {
            ISingleton<COrderG10086Config>.Instance().LoadResource();
        }
        else if (config is COrderG10086Config)
        {
            ISingleton<COrderIosConfig>.Instance().LoadResource();
        }
        else if (config is COrderIosConfig)
        {
            // The order tables form the tail of the chain; finishing COrderIosConfig is the only
            // path in this handler to the core managers.
            InitAllCoreManagers();          
        }
    }
    
    //所有的配置
    public void InitAllConfigs()
    {
        //读第一个配置   
        ISingleton<CBuffExistConfig>.Instance().LoadResource();      
    }

    /// <summary>
    /// The all-config broadcast goes out before the UI window manager singleton is fetched. The
    /// true result is discarded when this is called from OnConfigComplete.
    /// </summary>
    public bool InitAllCoreManagers()
    {
        //资源加载完毕
        Messenger.Broadcast(ESystemEventType.EN_SYSTEM_ALLCONFIG_RESCOURSE_EN_SYSTEM_RESCOURSE_COMPLETE);

        // 先做需要渲染2D界面的初始化
        ISingleton<CUIWindowManager>.Instance();

        return true;
    }
}
