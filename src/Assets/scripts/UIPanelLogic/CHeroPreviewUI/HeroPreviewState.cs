/// <summary>
/// 英雄图鉴中英雄的状态，按数值从小到大排在列表前面
/// </summary>
public enum HeroPreviewState
{
    None=0,         //无
    Compose=1,      //碎片满足，可合成
    Advanced=2,     //已有，可升星
    Possess=3,      //已有
    Collect=4,      //收集碎片中
    UnKnown=5,      //未知（没有碎片）
}
