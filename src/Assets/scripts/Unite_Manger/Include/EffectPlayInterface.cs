using UnityEngine;

public interface EffectPlayInterface
{
    //特效每个间隔的回调(循环播放时), 或循环结束时的回调
    void EffectPlayCompleteHandleEvent();

    //特效(Buff)结束
    void EndBuffCompleteHandleEvent();
}
