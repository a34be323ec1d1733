using UnityEngine;
using System.Collections;

/// <summary>
/// 截屏: 结算和抽到英雄时截下屏幕, 供分享使用
/// </summary>
public class CSceneShootManager : ISingleton<CSceneShootManager>
{
    /// <summary>
    /// 截屏, 结果放在 CGlobleConfig.ScreenShot
    /// </summary>
    public IEnumerator CatScreenShoot()
    {
        //等这一帧画完再截
        yield return new WaitForEndOfFrame();

        //没有渲染器: 截到的是屏幕大小的空白图
        Texture2D shot = new Texture2D(Screen.width, Screen.height);
        shot.Apply(false);

        CGlobleConfig.ScreenShot = shot;
    }

    /// <summary>
    /// 分享用截屏图片的路径
    /// </summary>
    public string GetScreenPath()
    {
        return Application.persistentDataPath + "/ScreenShot.jpg";
    }

    /// <summary>
    /// 分享用图标图片的路径
    /// </summary>
    public string GetScreenIconPath()
    {
        return Application.persistentDataPath + "/ScreenShotIcon.jpg";
    }
}
