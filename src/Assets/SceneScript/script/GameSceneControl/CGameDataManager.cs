using UnityEngine;
using Calratec;

/// <summary>
/// 游戏中的行为统计: 战斗和奖励里发生的事记入成就、每日任务和玩家的累计数据
/// </summary>
public class CGameDataManager : ISingleton<CGameDataManager>
{
    public CGameDataManager()
    {
    }

    /// <summary>
    /// 建造了一座塔
    /// </summary>
    public void AddTowerHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_CREATE_TOWER);
    }

    /// <summary>
    /// 升级了一座塔
    /// </summary>
    public void UpgradeTowerHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_UPGRADE_TOWER);
    }

    /// <summary>
    /// 卖掉了一座塔
    /// </summary>
    public void DeleteTowerHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_DELETE_TOWER);
    }

    /// <summary>
    /// 使用了一次技能
    /// </summary>
    public void UseSkillHandleEvent()
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_USE_SKILL);
    }

    /// <summary>
    /// 砸掉了一个自然物
    /// </summary>
    public void AddNatureHandleEvent()
    {
        CGameData.Instance().AddTotalNature();
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_KILL_NATURE);
        ISingleton<CDayTaskDataManager>.Instance().AddDataforType(EDayTaskType.EN_NATURE_DESTROY);
    }

    /// <summary>
    /// 战斗中获得金币
    /// </summary>
    /// <param name="gold">金币数</param>
    public void AddBattleGoldHandleEvent(int gold)
    {
        CGameData.Instance().AddTotalBattleGold(gold);
    }

    /// <summary>
    /// 获得英雄碎片
    /// </summary>
    /// <param name="number">碎片数</param>
    public void AddTowerChipHandleEvent(int number)
    {
        ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GET_SUIPIAN, number);
    }

    /// <summary>
    /// 通关: 场景新得的星数
    /// </summary>
    /// <param name="sceneID">场景ID</param>
    /// <param name="star">新得的星数</param>
    public void AddLevelHandleEvent(int sceneID, int star)
    {
        switch (sceneID)
        {
            case 1: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE1, star); break;
            case 2: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE2, star); break;
            case 3: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE3, star); break;
            case 4: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE4, star); break;
            case 5: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE5, star); break;
            case 6: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_GONE_SCENE6, star); break;
        }
    }

    /// <summary>
    /// 完成了一个关卡的额外任务
    /// </summary>
    /// <param name="sceneID">场景ID</param>
    public void AddTaskHandleEvent(int sceneID)
    {
        switch (sceneID)
        {
            case 1: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE1); break;
            case 2: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE2); break;
            case 3: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE3); break;
            case 4: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE4); break;
            case 5: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE5); break;
            case 6: ISingleton<CAchievementDataManager>.Instance().AddDataforType(EAchievementKind.EN_TASK_SCENE6); break;
        }
    }
}
