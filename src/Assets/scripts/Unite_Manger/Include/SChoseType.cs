using UnityEngine;

/// <summary>
/// 点击瓦片之后的选择信息（EN_CHOSE_THING_EVENT_UI 消息参数）
/// </summary>
public struct SChoseType
{
    public EGameChoseType type;     //选择类型
    public int index;               //瓦片索引
    public Vector3 pos;             //点击位置（不可点击时提示用）
    public GameObject obj;          //点击到的物件
}
