/// <summary>
/// UI窗口类型(所属场景)
/// </summary>
public enum EUIWindowType
{
    EN_UI_NULL = 0,
    EN_UI_Game = 1,
    EN_UI_Login = 2,
    EN_UI_Other = 3,
    EN_UI_Resources = 4,
    EN_UI_Scene = 5,
    EN_UI_World = 6,
}
