/// <summary>
/// 关卡(场景)类型，Scene_config 表中的场景类型列
/// </summary>
public enum ESceneType
{
    EN_SCENE_NORMAL=1,      //普通模式
    EN_SCENE_LIMITTIME=2,   //限时模式
    EN_SCENE_FORTMODE=3,    //老巢模式（摧毁妖怪老巢）
}
