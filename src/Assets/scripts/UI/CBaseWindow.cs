using UnityEngine;

/// <summary>
/// 窗口基类: CUIWindowManager 按窗口ID实例化界面预制体后挂上的窗口脚本都继承它.
/// 打开时 AnimationStart 播放打开缓动, 结束回调 OnAnimationStartCallBack;
/// 关闭时 TweenEnd 隐藏背影并播放关闭缓动, 结束回调 OnTweenEndCallBack (由窗口自己决定 CloseWindow).
/// </summary>
public class CBaseWindow : MonoBehaviour
{
    /// <summary>
    /// 窗口ID, 由 CUIWindowManager 创建窗口时设置
    /// </summary>
    public EUIWindowID windowID_ = EUIWindowID.EN_UIWID_NULL;

    /// <summary>
    /// 背影: 窗口后面的半透明遮罩
    /// </summary>
    public GameObject BeiYing_;

    private const float TWEEN_TIME = 0.3f;          //缓动时间
    private const float TWEEN_SCALE = 0.5f;         //弹出/收起时的最小缩放

    private bool IsScale_ = false;                  //true: 缩放弹出  false: 淡入淡出

    /// <summary>
    /// 打开窗口的缓动
    /// </summary>
    /// <param name="isScale">true 由小放大弹出, false 淡入</param>
    public void AnimationStart(bool isScale = false)
    {
        IsScale_ = isScale;

        UITweener tween = null;
        if (IsScale_)
        {
            TweenScale scale = TweenScale.Begin(gameObject, TWEEN_TIME, Vector3.one);
            scale.from = Vector3.one * TWEEN_SCALE;
            scale.method = UITweener.Method.EaseOut;
            tween = scale;
        }
        else
        {
            TweenAlpha alpha = TweenAlpha.Begin(gameObject, TWEEN_TIME, 1f);
            alpha.from = 0f;
            tween = alpha;
        }
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "OnAnimationStartFinished";
    }

    /// <summary>
    /// 关闭窗口的缓动: 先隐藏背影, 缓动结束调用 OnTweenEndCallBack
    /// </summary>
    public void TweenEnd()
    {
        if (BeiYing_ != null)
        {
            BeiYing_.SetActive(false);
        }

        UITweener tween = null;
        if (IsScale_)
        {
            TweenScale scale = TweenScale.Begin(gameObject, TWEEN_TIME, Vector3.one * TWEEN_SCALE);
            scale.from = Vector3.one;
            scale.method = UITweener.Method.EaseOut;
            tween = scale;
        }
        else
        {
            TweenAlpha alpha = TweenAlpha.Begin(gameObject, TWEEN_TIME, 0f);
            alpha.from = 1f;
            tween = alpha;
        }
        tween.eventReceiver = gameObject;
        tween.callWhenFinished = "OnTweenEndFinished";
    }

    /// <summary>
    /// 打开缓动结束
    /// </summary>
    public virtual void OnAnimationStartCallBack()
    {
    }

    /// <summary>
    /// 打开缓动结束(旧的回调名)
    /// </summary>
    public virtual void OnTweenStartCallBack()
    {
    }

    /// <summary>
    /// 关闭缓动结束: 窗口在这里关闭自己
    /// </summary>
    public virtual void OnTweenEndCallBack()
    {
    }

    private void OnAnimationStartFinished()
    {
        OnAnimationStartCallBack();
    }

    private void OnTweenEndFinished()
    {
        OnTweenEndCallBack();
    }
}
