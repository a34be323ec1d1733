/*
 * Shows the share window and passes a share request to CSdkManager.CallAndroidAPI under the name
 * WeiXinShare. Start registers click and press handlers on the three buttons. When
 * CGlobleConfig.IsShowScreenShot_ is set, Start also runs GetTexture, which shows
 * CGlobleConfig.ScreenShot and saves it as a JPG at the screenshot path. A share click sends code
 * 1 or 2 with that saved file. With screenshot mode off, it instead writes the icon texture to the
 * icon path and sends code 3 or 4. Close plays the exit tween, and OnTweenEndCallBack then closes
 * the window and sets IsShowScreenShot_ back to true.
 */
using System.Collections;
using System.Runtime.InteropServices;
using Calratec;
using UnityEngine;

public class CSystemShareUIManager : CBaseWindow
{
    public GameObject ShareHaoYouButton_;
    public GameObject SharePengYouQuan_;
    public GameObject CloseButton_;

    public UITexture ShareImg_;
    public UITexture ShareIcon_;
    public UITexture ShareErweima_;

    public UILabel ShareLabel_;

    public byte[] ImgData;

    class ShareInfo {
        public string appchannel;
        public string url;
        public string title;
    }

    [DllImport("__Internal")]
    private static extern void OnSendShare(int type, string imgurl, string url/*分享地址*/, string title);
    // Use this for initialization
    void Start()
    {
        CGlobleConfig.IsShowScreenShotInShop = false;

        UIEventListener.Get(SharePengYouQuan_).onClick += ButtonCallBack;
        UIEventListener.Get(ShareHaoYouButton_).onClick += ButtonCallBack;
        UIEventListener.Get(CloseButton_).onClick += ButtonCallBack;
        UIEventListener.Get(CloseButton_).onPress += OnButtonPress;
        AnimationStart(false);

        UIEventListener.Get(SharePengYouQuan_).onPress += OnButtonPress;
        UIEventListener.Get(ShareHaoYouButton_).onPress += OnButtonPress;
        // Outside a win scene the share caption is replaced with a different label text.
        if (!CGlobleConfig.IsWinScene_)
        {
            ShareLabel_.text = "求助";
        }
        if (CGlobleConfig.IsShowScreenShot_)
        {
            // Only in screenshot mode is the screenshot saved to disk, and that saved file is what
            // the code 1 and 2 share branches send.
            StartCoroutine(GetTexture("file://" + ISingleton<CSceneShootManager>.Instance().GetScreenPath()));
        }
    }

    IEnumerator GetTexture(string url)
    {
        ShareImg_.mainTexture = CGlobleConfig.ScreenShot;

        Texture2D img = CGlobleConfig.ScreenShot;

        // The file is written before the first yield, so it exists as soon as StartCoroutine
        // returns; the one-second wait only delays the coroutine's end.
        ImgData = img.EncodeToJPG();
        System.IO.File.WriteAllBytes(ISingleton<CSceneShootManager>.Instance().GetScreenPath(), ImgData);
        yield return new WaitForSeconds(1);
    }

    void SetTexture()
    {
        Color[] color = (ShareErweima_.mainTexture as Texture2D).GetPixels();
        (ShareImg_.mainTexture as Texture2D).SetPixels(ShareImg_.mainTexture.width - ShareIcon_.mainTexture.width, 0, ShareIcon_.mainTexture.width, ShareIcon_.mainTexture.height, color);
        (ShareImg_.mainTexture as Texture2D).Apply(false);
    }


    void OnDestroy()
    {
        // Mirrors the six subscriptions made in Start, with one removal per handler.
        UIEventListener.Get(SharePengYouQuan_).onClick -= ButtonCallBack;
        UIEventListener.Get(ShareHaoYouButton_).onClick -= ButtonCallBack;
        UIEventListener.Get(SharePengYouQuan_).onPress -= OnButtonPress;
        UIEventListener.Get(ShareHaoYouButton_).onPress -= OnButtonPress;
        UIEventListener.Get(CloseButton_).onClick -= ButtonCallBack;
        UIEventListener.Get(CloseButton_).onPress -= OnButtonPress;

    }

    public override void OnTweenEndCallBack()
    {
        ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
        // With the flag reset here, the next Start takes the screenshot branch unless the flag is
        // cleared again first.
        CGlobleConfig.IsShowScreenShot_ = true;
    }

    public void OnButtonPress(GameObject button, bool press)
    {
        CGlobleConfig.OnPressHandleEvent(button, press);
    }


    private void ButtonCallBack(GameObject button)
    {
        if (ShareHaoYouButton_ == button)
        {
            // With screenshot mode off, the icon texture is re-encoded and written to the icon
            // path on every click, so the SDK call reads a file written just before it.
            // ShareHaoYouButton_ uses code 3 here and code 1 for the screenshot.
            if (!CGlobleConfig.IsShowScreenShot_)
            {
                ImgData = (ShareIcon_.mainTexture as Texture2D).EncodeToJPG();
                System.IO.File.WriteAllBytes(ISingleton<CSceneShootManager>.Instance().GetScreenIconPath(), ImgData);
                CSdkManager.CallAndroidAPI("WeiXinShare", 3, ISingleton<CSceneShootManager>.Instance().GetScreenIconPath(), CGlobleConfig.ShareUrl, CGlobleConfig.ShareTitle);
            }
            else
            {
                CSdkManager.CallAndroidAPI("WeiXinShare", 1, ISingleton<CSceneShootManager>.Instance().GetScreenPath(), CGlobleConfig.ShareUrl, CGlobleConfig.ShareTitle);
            }
        }
        else if (SharePengYouQuan_ == button)
        {
            // Same flow as the ShareHaoYouButton_ branch, with code 4 for the icon and code 2 for
            // the screenshot.
            if (!CGlobleConfig.IsShowScreenShot_)
            {
                ImgData = (ShareIcon_.mainTexture as Texture2D).EncodeToJPG();
                System.IO.File.WriteAllBytes(ISingleton<CSceneShootManager>.Instance().GetScreenIconPath(), ImgData);
                CSdkManager.CallAndroidAPI("WeiXinShare", 4, ISingleton<CSceneShootManager>.Instance().GetScreenIconPath(), CGlobleConfig.ShareUrl, CGlobleConfig.ShareTitle);
            }
            else
            {
                CSdkManager.CallAndroidAPI("WeiXinShare", 2, ISingleton<CSceneShootManager>.Instance().GetScreenPath(), CGlobleConfig.ShareUrl, CGlobleConfig.ShareTitle);
            }
        }
        else if (CloseButton_ == button)
        {
            // The window is not closed here; closing is left to OnTweenEndCallBack.
            TweenEnd();
        }
    }
}
