namespace Calratec
{
    /// <summary>
    /// 塔自身的效果: 持续时间和数值
    /// </summary>
    public struct STowerSelfEffect
    {
        public float delayTime;     //持续(延迟)时间
        public float effectValue;   //数值: 特效下标或缩放增量
    }
}
