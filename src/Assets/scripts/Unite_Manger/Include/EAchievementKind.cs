/// <summary>
/// 成就类型
/// </summary>
public enum EAchievementKind
{
    /// <summary>
    /// Values run 1 to 22 with no gaps, so zero names no kind. Scene pass N is 7+N, and scene
    /// challenge N is 13+N.
    /// </summary>
    EN_CREATE_TOWER = 1,     //创建塔
    EN_UPGRADE_TOWER = 2,    //升级塔
    EN_DELETE_TOWER=3,        //销毁塔
    EN_USE_SKILL = 4,        //使用技能
    EN_KILL_ENEMY=5,         // 杀死敌人
    EN_KILL_BOSS=6,          //杀死boss
    EN_KILL_NATURE=7,          //砸矿石
    EN_GONE_SCENE1 =8,         //通过场景1
    EN_GONE_SCENE2 = 9,         //通过场景2
    EN_GONE_SCENE3 = 10,        //通过场景3
    EN_GONE_SCENE4 = 11,        //通过场景4
    EN_GONE_SCENE5 =12,         //通过场景5
    EN_GONE_SCENE6 =13,         //通过场景6
    EN_TASK_SCENE1 =14,         //场景挑战1
    EN_TASK_SCENE2 =15,         //场景挑战2
    EN_TASK_SCENE3 =16,         //场景挑战3
    EN_TASK_SCENE4 =17,         //场景挑战4
    EN_TASK_SCENE5 =18,         //场景挑战5
    EN_TASK_SCENE6 =19,         //场景挑战6
    EN_GET_SUIPIAN =20,         //获得碎片数
    EN_GET_DIAMOND=21,             //获得钻石数
    EN_GOD=22,                     //幻神塔
}
