/*
 * Shows a single mail taken from CurChoiseDetails, filling in its title, sender, description and
 * reward slots, then places the reward block under the text. The Receive button only sends a
 * collect request. The real work runs after EN_READ_MAIL_COMPLETE starts the closing tween and
 * OnTweenEndCallBack executes. For a notice, that step marks the mail as checked and closes the
 * show panel. For a welfare mail, it logs the rewards, hands them to the goods manager, saves,
 * sends the logs, removes the list row, opens a goods window and closes the receive panel.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LitJson;
using Calratec;
using UnityEngine;

public class CSystemMailDetailsUIManager : CBaseWindow
{
    public UILabel MailDetailsTitle;
    public UILabel MailDetailsFrom;
    public UILabel MailDetailsDec;

    public GameObject ReceviceButton;

    /// <summary>
    /// Reward icon slots. They are indexed in parallel with WelfareCount_ and GridList, so a mail
    /// with more rewards than slots throws in setWelFare.
    /// </summary>
    public List<UISprite> WelfareKind_;
    public List<UILabel> WelfareCount_;
    public GameObject Grid;
    private UIGrid UIGrid_;
    public GameObject ScrollPanel;
    private SpringPanel SpringPanel_;

    /// <summary>
    /// Copied from CurChoiseDetails in Start. Every handler below reads this copy.
    /// </summary>
    private CMailData Details_;
    public GameObject ItemOBj;

    public GameObject WelfarerObj;

    [DllImport("__Internal", EntryPoint = "OnSendUrl")]
    private static extern void OnSendUrl(string url);

    private List<Transform> GridList = new List<Transform>();

    private void OnEnable()
    {
        // Press and click share one name but are different overloads: press goes to the
        // (GameObject, bool) version and click to the (GameObject) version.
        UIEventListener.Get(ReceviceButton).onPress += OnCloseButtonClick;
        UIEventListener.Get(ReceviceButton).onClick += OnCloseButtonClick;
        UIEventListener.Get(ItemOBj).onClick += OnCloseButtonClick;
        // Collecting is asynchronous. The reward step waits for this event rather than the button
        // click.
        Messenger.AddListener(OnChangeEmailHandleEvent, ESystemEventType.EN_READ_MAIL_COMPLETE);
        AnimationStart(true);
    }

    private void OnDisable()
    {
        UIEventListener.Get(ReceviceButton).onPress -= OnCloseButtonClick;
        UIEventListener.Get(ReceviceButton).onClick -= OnCloseButtonClick;
        UIEventListener.Get(ItemOBj).onClick -= OnCloseButtonClick;
        Messenger.RemoveListener(OnChangeEmailHandleEvent, ESystemEventType.EN_READ_MAIL_COMPLETE);
    }

    private void OnChangeEmailHandleEvent()
    {
        // Only the closing animation is started here. The mail itself is handled in
        // OnTweenEndCallBack.
        TweenEnd();
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        // Notices have nothing to collect. Broadcasting EN_MAIL_UPDATA_ISCHECK lets the list
        // window re-sort and redraw that row as checked.
        if (Details_.Type == EMailType.EN_MAIL_NOTICE)
        {
            Details_.IsCheck = true;
            Messenger.Broadcast<CMailData>(ESystemEventType.EN_MAIL_UPDATA_ISCHECK, Details_);
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_MAIL_DETAILS_SHOW_PANEL, true);
        }
        else
        {
            //道具获取log
            CGameData.Instance().GetWriteGameLogMgr().CreateGetMailCompleteLog(Details_.ID);
            // Sums the Number of every ID-101 record. For example, 101×10 and 101×5 give 15,
            // logged once below. These records are not added to resGoodsData.
            int resYB = 0;
            List<CSellGoods> resGoodsData = new List<CSellGoods>();
            for (int i = 0; i < Details_.ReceviceWelfare.Count; i++)
            {
                if (Details_.ReceviceWelfare[i].ID == 101)
                {
                    resYB += Details_.ReceviceWelfare[i].Number;
                }
                else if (Details_.ReceviceWelfare[i].ID > 300 && Details_.ReceviceWelfare[i].ID < 400)
                {
                    // Bounds are exclusive (301–399). If the tower for template Data_ is already
                    // owned, the entry is logged as item Data_ + 400 with GetNeedNumber_ as the
                    // count; for example, Data_ 5 gives item 405. Otherwise it is logged under its
                    // own ID with InitialStar_ as the count.
                    if (CGameData.Instance().IsHaveTower(Details_.ReceviceWelfare[i].GetTemplete().Data_))
                    {
                        CSellGoods newItem = new CSellGoods();
                        newItem.item_id = Details_.ReceviceWelfare[i].GetTemplete().Data_ + 400;
                        newItem.item_num = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(Details_.ReceviceWelfare[i].GetTemplete().Data_).GetNeedNumber_;
                        resGoodsData.Add(newItem);
                    }
                    else
                    {
                        CSellGoods newItem = new CSellGoods();
                        newItem.item_id = Details_.ReceviceWelfare[i].ID;
                        newItem.item_num = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(Details_.ReceviceWelfare[i].GetTemplete().Data_).InitialStar_;
                        resGoodsData.Add(newItem);
                    }
                }
				else
				{
					// Every other ID, such as 202, is logged unchanged with its own Number.
					CSellGoods newItem = new CSellGoods();
                    newItem.item_id = Details_.ReceviceWelfare[i].ID;
                    newItem.item_num = Details_.ReceviceWelfare[i].Number;
                    resGoodsData.Add(newItem);
				}
            }
            // Receives the raw ReceviceWelfare list, not resGoodsData, which is used only for the
            // JSON log. The returned flag picks between the two goods windows below.
            bool resoultMessages = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(Details_.ReceviceWelfare);
            ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();

            //添加日志
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(8,
                Details_.ID.ToString(), "[]", 0, 0, JsonMapper.ToJson(resGoodsData), string.Empty);
            if (resYB != 0)
            {
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("Mail",
                    Details_.ID.ToString(), resYB);
            }
            //save
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            //保存游戏日志
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            // The list window destroys the row stored in OBj, so the collected mail disappears
            // from the list.
            Messenger.Broadcast<GameObject>(ESystemEventType.EN_MAIL_GRID_ITEM, Details_.OBj);
            if (resoultMessages)
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 0);
            }
            else
            {
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
            }
            ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_MAIL_DETAILS_RECEVICE_PANEL, true);
        }
    }

    private void Start()
    {
        // All slots are hidden first, and setWelFare re-enables only as many as the mail has
        // rewards.
        UIGrid_ = Grid.GetComponent<UIGrid>();
        GridList = UIGrid_.GetChildList();

        for (int i = 0; i < GridList.Count; i++)
        {
            GridList[i].gameObject.SetActive(false);
        }

        InitMailDetails();
        SpringPanel_ = ScrollPanel.GetComponent<SpringPanel>();
        // Puts the scroll panel two depth steps above this window's panel so its contents draw
        // over the window.
        ScrollPanel.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 2;
        if (SpringPanel_ == null)
            SpringPanel_ = ScrollPanel.AddComponent<SpringPanel>();
    }

    private void SetTitle(string title)
    {
        MailDetailsTitle.text = title;
    }

    private void SetFromName(string name)
    {
        MailDetailsFrom.text = name;
    }

    private void SetMailDec(string dec)
    {
        string mailDec = dec;
        Logger.i("mailDec  " + mailDec);
        // Each pair of spaces becomes a glyph wrapped in NGUI colour markup, with [-] closing the
        // tag, so the gap stays in the label text.
        mailDec = mailDec.Replace("  ", "[00000000]杨[-]");
        Logger.i("mailDec  " + mailDec);
        MailDetailsDec.text = mailDec;
    }

    private void setWelFare(List<CGoodsData> welfare)
    {
        for (int i = 0; i < welfare.Count; ++i)
        {
            // Sprite choice by ID. Above 400, the "suipian" child is shown and the sprite comes
            // from template Data_. From 301 to 400 it uses ID % 100; for example, 305 gives
            // texture_goods_5_0. At 300 and below it uses the plain ID; for example, 202 gives
            // texture_goods_202.
            if (welfare[i].ID > 400)
            {
                WelfareKind_[i].transform.parent.FindChild("suipian").gameObject.SetActive(true);
                WelfareKind_[i].spriteName = "texture_goods_" + welfare[i].GetTemplete().Data_ + "_0";
            }
            else if (welfare[i].ID > 300)
            {
                WelfareKind_[i].transform.parent.FindChild("suipian").gameObject.SetActive(false);
                WelfareKind_[i].spriteName = "texture_goods_" + (welfare[i].ID % 100) + "_0";
            }
            else
            {
                WelfareKind_[i].transform.parent.FindChild("suipian").gameObject.SetActive(false);
                WelfareKind_[i].spriteName = "texture_goods_" + welfare[i].ID;
            }
            

            // Notice counts get an "x" prefix, while welfare counts show the bare number.
            if (Details_.Type == EMailType.EN_MAIL_NOTICE)
            {
                WelfareCount_[i].text = "x" + welfare[i].Number.ToString();
            }
            else
            {
                WelfareCount_[i].text = welfare[i].Number.ToString();
            }
            GridList[i].gameObject.SetActive(true);
        }
    }
    private void InitMailDetails()
    {
        Details_ = ISingleton<CSystemMailDataManager>.Instance().CurChoiseDetails;

        if (Details_ != null)
        {
            SetTitle(Details_.Title);
            SetFromName(Details_.FromName);
            SetMailDec(Details_.Desc);
            setWelFare(Details_.ReceviceWelfare);

            UpdateUI();
        } 
    }

    private void UpdateUI()
    {
        // height1 is the description's bottom edge, its local y minus its height. For example, y =
        // 100 and height = 300 give −200, so the rewards sit at −250.
        float  height = MailDetailsDec.height;
        
        Vector3 WelfarePos = WelfarerObj.transform.localPosition;

        float height1= -height + MailDetailsDec.transform.localPosition.y;

        WelfarerObj.transform.localPosition = new Vector3(WelfarePos.x, height1 - 50, WelfarePos.z);

        // Short texts use a fixed position instead: for notices, heights up to 198 use −85; for
        // welfare mails, heights up to 110 use 15.
        if (Details_.Type == EMailType.EN_MAIL_NOTICE)
        {
            
            if (height > 198)
            {
                WelfarerObj.transform.localPosition = new Vector3(WelfarePos.x, height1 - 50, WelfarePos.z);
            }
            else
            {
                WelfarerObj.transform.localPosition = new Vector3(WelfarePos.x, -85, WelfarePos.z);
            }
           
        }
        else
        {
            if (height > 110)
            {
                WelfarerObj.transform.localPosition = new Vector3(WelfarePos.x, height1 - 50, WelfarePos.z);
            }
            else
            {
                WelfarerObj.transform.localPosition = new Vector3(WelfarePos.x, 15, WelfarePos.z);
            }
        }

        // Grows the ItemOBj collider by the text height plus 64 (notice) or 145 (welfare), so taps
        // across the text reach the URL handler. The collider grows from its current size, so this
        // runs once per Start.
        BoxCollider ItemBS =  ItemOBj.GetComponent<BoxCollider>();
        if (Details_.Type == EMailType.EN_MAIL_NOTICE)
        {
            ItemBS.size = new Vector3(ItemBS.size.x, ItemBS.size.y + height + 64, ItemBS.size.z);
        }
        else
        {
            ItemBS.size = new Vector3(ItemBS.size.x, ItemBS.size.y + height + 145, ItemBS.size.z);
        }
    }

    private void OnCloseButtonClick(GameObject obj)
    {
        if (obj == ReceviceButton)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");
            // Only the request is sent here. Rewards are credited when EN_READ_MAIL_COMPLETE
            // arrives.
            ISingleton<CNetWorkDataManager>.Instance().GainAppendEmail(Details_.ID);
        }
        else if (obj == ItemOBj)
        {
            // The mail's Url is passed to the Android call "OnGotoURL" only when it is not empty.
            if (!Details_.Url.Equals(string.Empty))
            {
                Logger.i("去打开url");
                CSdkManager.CallAndroidAPI("OnGotoURL", Details_.Url);
            }
        }
    }

    void OnCloseButtonClick(GameObject obj, bool pressed)
    {
        CGlobleConfig.OnPressHandleEvent(obj, pressed);
    }
}
