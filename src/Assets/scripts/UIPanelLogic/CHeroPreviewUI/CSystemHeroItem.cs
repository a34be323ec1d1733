/*
 * Draws one hero tile in the preview grid and handles taps on it. InitData stores the hero and its
 * state, then turns the portrait, name, stars, shard bar and glow on or off to match. A tap can be
 * a real click or a newbie-guide message naming this object. It either opens a chain of download
 * dialogs when the hero's resources are missing, or stores the hero as the selection and opens the
 * hero info panel. InitData must run first, since the tap handler reads HeroData_.
 */
using System.Collections.Generic;
using Calratec;
using UnityEngine;

public class CSystemHeroItem : MonoBehaviour
{
    public UISprite Bg;
    public UISprite Head;
    public UISprite Progress;
    public UILabel TowerName;
    public List<GameObject> StarList;
    public UIGrid StarGrid;
    public GameObject Bg_Guang;

    CTowerData HeroData_;
    /// <summary>
    /// Public so the list window can read a tile's state after InitData, for example to find a
    /// Compose tile for the guide.
    /// </summary>
    public HeroPreviewState HeroState_;
    /// <summary>
    /// 监听
    /// </summary>
    void OnEnable()
    {
        // Both events feed the same handler, which checks the object, so a guide message aimed at
        // another tile does nothing here.
        UIEventListener.Get(gameObject).onClick += OnButtonClickCallBack;
        Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
       
    }

    /// <summary>
    /// 取消
    /// </summary>
    void OnDisable()
    {
        // Removes exactly what OnEnable added, so enabling the tile again does not leave a second
        // handler attached.
        UIEventListener.Get(gameObject).onClick -= OnButtonClickCallBack;
        Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
   
    }

    /// <summary>
    /// 初始数据
    /// </summary>
    public void InitData(CTowerData data, HeroPreviewState State)
    {
        HeroData_ = data;
        HeroState_ = State;
        // Owned heroes get a full-colour portrait, name and stars; the glow is shown only for
        // Advanced.
        if (State == HeroPreviewState.Possess || State == HeroPreviewState.Advanced)//已有
        {
            Bg.spriteName = "texture_common_figure_1";
            Head.spriteName = "texture_goods_" + HeroData_.templeteID + "_0";
            Head.color = Color.white;
            Head.gameObject.SetActive(true);
            Progress.gameObject.SetActive(false);
            TowerName.gameObject.SetActive(true);

            TowerName.text = HeroData_.GetTemplete().StrName_;
            // Shows the first TowerStar stars and hides the rest; for example, TowerStar 3 with
            // five entries turns on indices 0 to 2.
            for (int i = 0; i < StarList.Count; i++)
            {
                if (i < HeroData_.TowerStar)
                    StarList[i].SetActive(true);
                else
                    StarList[i].SetActive(false);
            }
            StarGrid.gameObject.SetActive(true);
            // Re-lays out the row after the stars were toggled.
            StarGrid.Reposition();
            if (State == HeroPreviewState.Advanced)
            {
                Bg_Guang.SetActive(true);
            }
            else
            {
                Bg_Guang.SetActive(false);
            }
        }
        else if (State == HeroPreviewState.Compose || State == HeroPreviewState.Collect)//碎片满足或不满足
        {
            Bg.spriteName = "texture_common_figure_1";
            Head.spriteName = "texture_goods_" + HeroData_.templeteID + "_0";
            // A black tint marks a hero not yet owned; the bar shows shards held over shards
            // needed, so 3 of 10 gives 0.3.
            Head.color = Color.black;
            Head.gameObject.SetActive(true);
            Progress.gameObject.SetActive(true);
            Progress.fillAmount = (HeroData_.ChipNumber_ * 1.0f) / HeroData_.NeedChipNum_;
            TowerName.gameObject.SetActive(false);
            StarGrid.gameObject.SetActive(false);
            if (State == HeroPreviewState.Compose)
            {
                Bg_Guang.SetActive(true);
            }
            else
            {
                Bg_Guang.SetActive(false);
            }
        }
        else if (State == HeroPreviewState.UnKnown)//未知
        {
            Bg.spriteName = "texture_common_figure_4";
            Head.gameObject.SetActive(false);
            Progress.gameObject.SetActive(false);
            TowerName.gameObject.SetActive(false);
            StarGrid.gameObject.SetActive(false);
            Bg_Guang.SetActive(false);
        }
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    void OnButtonClickCallBack(GameObject obj)
    {
        if (obj == gameObject)
        {
            // None and UnKnown tiles have nothing to open.
            if (HeroState_ == HeroPreviewState.None || HeroState_ == HeroPreviewState.UnKnown) return;
            bool isDown = CGlobleConfig.IsDownLoadTower(HeroData_.GetTemplete().ID_, true);
            if (!isDown)
            {
                CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
            }
            else
            {
                // Only owned heroes play their select voice; the selection is stored before the
                // info panel is requested.
                if (HeroState_ == HeroPreviewState.Advanced || HeroState_ == HeroPreviewState.Possess)
                {
                    CAudioManager.Instance().PlayVioce(HeroData_.GetTemplete().SelectVoice_);
                }
                CSystemHeroPreviewDataManager.Instance().SetSelectHero(HeroData_);
                CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_HEROINFO_PANEL);
            }
        }
    }

    void OnDialogDownloadResourceHandleEvent(int index)
    {
        // Index 1 is the confirm button of the two-button dialog.
        if (index == 1) // 下载资源
        {
            // A NetWorkType of 1 goes straight to the download panel, and 0 first asks again with
            // a mobile-data warning. Any other value shows a network-required dialog whose confirm
            // leads to the same download step.
            if (CGlobleConfig.NetWorkType == 1)
            {
                CGlobleConfig.isDownloadOnePackage = true;
                CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
            }
            else if (CGlobleConfig.NetWorkType == 0)
            {
                CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？", "提示");
                dialog.delegate_ = OnChoseDownloadHandleEvent;
            }
            else
            {
                CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要连接网络才可以更新!", "提示");
                dialog.delegate_ = OnChoseDownloadHandleEvent;
            }
        }
    }

    void OnChoseDownloadHandleEvent(int index)
    {
        // Same download step as the NetWorkType 1 path.
        if (index == 1) // 下载资源
        {
            CGlobleConfig.isDownloadOnePackage = true;
            CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
        }
    }
}
