using UnityEngine;
using Calratec;

/// <summary>
/// 声音管理: 背景音乐和音效. 声音资源是音效包(Audio1 ...)里的资源, 下载后存在 CSceneResourceDataManager.
/// 这里没有声音设备: 只记下当前的背景音乐(和暂停状态)与最后放的音效, 不出声.
/// 开关由设置界面控制: IsOpenBackground_ 背景音乐, IsOpenEffect_ 音效(语音/攻击/技能/死亡也算音效).
/// </summary>
public class CAudioManager : ISingleton<CAudioManager>
{
    public bool IsOpenEffect_ = true;           //音效开关
    public bool IsOpenBackground_ = true;       //背景音乐开关

    private string BackgroundName_ = string.Empty;  //当前背景音乐
    private Object BackgroundClip_;                 //当前背景音乐资源
    private bool IsBackgroundPause_ = false;        //背景音乐暂停
    private string EffectName_ = string.Empty;      //最后放的音效

    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayAudio(string name)
    {
        PlayEffect(name);
    }

    /// <summary>
    /// 播放语音
    /// </summary>
    public void PlayVioce(string name)
    {
        PlayEffect(name);
    }

    /// <summary>
    /// 播放攻击音效
    /// </summary>
    public void PlayAttackVioce(string name)
    {
        PlayEffect(name);
    }

    /// <summary>
    /// 播放技能攻击音效
    /// </summary>
    public void PlaySkillAttackVioce(string name)
    {
        PlayEffect(name);
    }

    /// <summary>
    /// 播放死亡音效
    /// </summary>
    public void PlayDeadVioce(string name)
    {
        PlayEffect(name);
    }

    /// <summary>
    /// 换背景音乐(循环); 空名字停止背景音乐
    /// </summary>
    public void PlayBackgroundAudio(string name)
    {
        BackgroundName_ = name;
        BackgroundClip_ = string.IsNullOrEmpty(name) ? null : ISingleton<CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj(name);
        IsBackgroundPause_ = false;
    }

    /// <summary>
    /// 暂停/继续背景音乐: 每调一次切换一次
    /// </summary>
    public void SetBackgroundPause()
    {
        IsBackgroundPause_ = !IsBackgroundPause_;
    }

    /// <summary>
    /// 继续背景音乐
    /// </summary>
    public void SetBackgroundOpen()
    {
        IsBackgroundPause_ = false;
    }

    /// <summary>
    /// 背景音乐开关
    /// </summary>
    public void SetBackgroundOnOrOff(bool isOpen)
    {
        IsOpenBackground_ = isOpen;
    }

    /// <summary>
    /// 音效开关
    /// </summary>
    public void SetEffectOnOrOff(bool isOpen)
    {
        IsOpenEffect_ = isOpen;
    }

    //音效开着并且有这个声音资源才算放了
    private void PlayEffect(string name)
    {
        if (!IsOpenEffect_ || string.IsNullOrEmpty(name))
        {
            return;
        }
        if (ISingleton<CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj(name) == null)
        {
            return;
        }
        EffectName_ = name;
    }
}
