/*
 * Runs one level button on a scene-selection map. SetInfo fills in the button's digits, medal
 * stars, task badge, gift icon and island background, and stores the level index, state flags and
 * reward pair for later clicks. Clicks on the button, clicks on its gift icon, and a guide message
 * all reach OnButtonClickCallBack. That handler either passes the level index to the
 * CSystemChoseSceneDataManager singleton, opens a two-button download dialog, or grants the
 * level's gift and then saves and sends the game data. The singleton holds the chosen scene and
 * level, the scene's medal progress loaded by InitData, and the IsOpenPack_ flag that all level
 * items share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

public class CLevelItemUiManager : MonoBehaviour
{
    /// <summary>
    /// Holds one or two digit sprites under a child named "Sprite". SetInfo picks the digit sprites
    /// and turns on this object's UIGrid when there are two digits.
    /// </summary>
    public UILabel LevelNumLabel_;
    public UISprite GiftIcon_;
    /// <summary>
    /// Needs at least three entries, because ShowStar indexes 0 to 2 directly.
    /// </summary>
    public GameObject[] StarList_;
    public UISprite SceneBg_;
    /// <summary>
    /// Shown only when every entry of SetInfo's taskcomplete array is true. Its "Sprite_qiu" child
    /// animation starts after a random delay.
    /// </summary>
    public GameObject SanStarObj;
    public UISprite LevelSprite_;
    /// <summary>
    /// Set by SetInfo. Gates both level clicks and gift clicks in OnButtonClickCallBack.
    /// </summary>
    public bool isAtBattle_;
    bool IsComplete_;
    int LevelIndex_;
    /// <summary>
    /// The reward pair passed to SetInfo. The gift branch reads index 0 as an item id and index 1
    /// as a count, so the list needs at least two entries whenever the gift icon can be clicked.
    /// </summary>
    List<int> Rewards_;

    void OnEnable()
    {
        // Resets the gift icon to its sprite's native size, then scales it to 0.8. The collider is
        // enlarged separately, so the tap area does not shrink with the scale.
        GiftIcon_.MakePixelPerfect();
        GiftIcon_.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        GiftIcon_.gameObject.GetComponent<BoxCollider>().size = new Vector3(140f, 140f, 0f);
        // Three sources share one handler: the guide message, a tap on this button, and a tap on
        // the gift icon. The handler tells them apart by comparing the GameObject it receives with
        // gameObject and GiftIcon_.gameObject.
        Messenger.AddListener<GameObject>(new Callback<GameObject>(this.OnButtonClickCallBack), new Enum[]
		{
			EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK
		});
        UIEventListener.Get(gameObject).onClick += this.OnButtonClickCallBack;
        UIEventListener.Get(GiftIcon_.gameObject).onClick += this.OnButtonClickCallBack;
    }
    void OnDisable()
    {
        // Removes the same three subscriptions made in OnEnable, so a disabled item no longer
        // reacts to taps or guide messages.
        Messenger.RemoveListener<GameObject>(new Callback<GameObject>(this.OnButtonClickCallBack), new Enum[]
		{
			EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK
		});
        UIEventListener.Get(gameObject).onClick -= this.OnButtonClickCallBack;
        UIEventListener.Get(GiftIcon_.gameObject).onClick -= this.OnButtonClickCallBack;
    }
    /// <summary>
    /// Dialog callback. Only index 1 starts the download: it sets the one-package flag and queues
    /// the later-download panel. Any other answer does nothing.
    /// </summary>
    void OnChoseDownloadHandleEvent(int index)
    {
        if (index == 1)
        {
            CGlobleConfig.isDownloadOnePackage = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, 0);
        }
    }
    /// <summary>
    /// Callback of the first download dialog. For index 1, NetWorkType decides the next step: 1
    /// starts the download at once, 0 asks again through a second dialog, and any other value shows
    /// a different second dialog. Both second dialogs route their answer to
    /// OnChoseDownloadHandleEvent, so confirming either one still opens the download panel.
    /// </summary>
    void OnDialogDownloadResourceHandleEvent(int index)
    {
        if (index == 1)
        {
            if (CGlobleConfig.NetWorkType == 1)
            {
                CGlobleConfig.isDownloadOnePackage = true;
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL, 0);
            }
            else if (CGlobleConfig.NetWorkType == 0)
            {
                CSimpleDialog tempDialogBox3G = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                tempDialogBox3G.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                tempDialogBox3G.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？", "提示");
                tempDialogBox3G.delegate_ = OnChoseDownloadHandleEvent;
            }
            else
            {
                CSimpleDialog tempDialogBox3G = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                tempDialogBox3G.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                tempDialogBox3G.ShowDialog("需要连接网络才可以更新!", "提示");
                tempDialogBox3G.delegate_ = OnChoseDownloadHandleEvent;
            }
            return;
        }
    }
    void OnButtonClickCallBack(GameObject Obj)
    {
        // The click sound plays on every call, even when Obj matches neither the button nor the
        // gift icon.
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (gameObject == Obj)
        {
            // A level that is neither complete nor in battle ignores the click apart from the
            // sound.
            if (IsComplete_)
            {
                // Clearing the shared IsOpenPack_ flag here lets a later gift click on any item go
                // through again.
                ISingleton<CSystemChoseSceneDataManager>.Instance().IsOpenPack_ = false;
                // When IsDownLoadTower is false, entry is limited. With progress ID 1, level
                // indexes 0 to 9 enter and 10 or more get the download prompt. With any progress
                // ID above 1, every level gets the prompt. This relies on InitData having set
                // SceneProgress_.
                if (!CGameData.Instance().IsDownLoadTower)
                {
                    if (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID == 1 && LevelIndex_ >= 10)
                    {
                        CSimpleDialog CompleteApllicationTip = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                        CompleteApllicationTip.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        CompleteApllicationTip.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                        CompleteApllicationTip.delegate_ = OnDialogDownloadResourceHandleEvent;
                    }
                    else if (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID > 1)
                    {
                        CSimpleDialog CompleteApllicationTip = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                        CompleteApllicationTip.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        CompleteApllicationTip.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                        CompleteApllicationTip.delegate_ = OnDialogDownloadResourceHandleEvent;
                    }
                    else {
                        ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
                    }
                }
                else
                {
                    // With the tower resources downloaded, every complete level enters directly.
                    ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
                }
            }
            else if (isAtBattle_)
            {
                ISingleton<CSystemChoseSceneDataManager>.Instance().IsOpenPack_ = false;
                if (!CGameData.Instance().IsDownLoadTower)
                {
                    // Gives the same result as the complete-level branch above. For example,
                    // progress ID 1 with LevelIndex_ 9 enters the level, while LevelIndex_ 10
                    // opens the download dialog.
                    if (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID == 1)
                    {
                        if (LevelIndex_ >= 10)
                        {
                            CSimpleDialog CompleteApllicationTip = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                            CompleteApllicationTip.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                            CompleteApllicationTip.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                            CompleteApllicationTip.delegate_ = OnDialogDownloadResourceHandleEvent;
                        }
                        else
                        {
                            ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
                        }
                    }
                    else if (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID > 1)
                    {
                        CSimpleDialog CompleteApllicationTip = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                        CompleteApllicationTip.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        CompleteApllicationTip.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                        CompleteApllicationTip.delegate_ = OnDialogDownloadResourceHandleEvent;
                    }
                    else {
                        ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
                    }
                }
                else
                {
                    ISingleton<CSystemChoseSceneDataManager>.Instance().OnChoseSceneItem(LevelIndex_);
                }
            }
        }
        else if (Obj == GiftIcon_.gameObject)
        {
            // A gift grant already in progress, on any level item, blocks further gift clicks
            // until a level click clears the flag.
            if (ISingleton<CSystemChoseSceneDataManager>.Instance().IsOpenPack_)
            {
                return;
            }
            // Only an item in battle grants its gift. Otherwise the tap only plays the sound.
            if (isAtBattle_)
            {
                // The flag is set before the download check. On the return below it stays true, so
                // later gift clicks are ignored until a level click resets it.
                ISingleton<CSystemChoseSceneDataManager>.Instance().IsOpenPack_ = true;
                if (!CGameData.Instance().IsDownLoadTower)
                {
                    // Unlike the level branches, this check matches LevelIndex_ equal to exactly
                    // 10, not 10 or more.
                    if (ISingleton<CSystemChoseSceneDataManager>.Instance().SceneProgress_.ID == 1 && LevelIndex_ == 10)
                    {
                        CSimpleDialog CompleteApllicationTip = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                        CompleteApllicationTip.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        CompleteApllicationTip.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                        CompleteApllicationTip.delegate_ = OnDialogDownloadResourceHandleEvent;
                        return;
                    }
                }
                List<CGoodsData> tempList_ = new List<CGoodsData>();
                // The range test and the modulo split the first reward id. For example, 305 falls
                // within 301 to 399, and 305 % 100 = 5 is the id used to look up the tower
                // template.
                if (Rewards_[0] > 300 && Rewards_[0] < 400)
                {
                    CTowerTemplete tempTowerTemplete = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(Rewards_[0] % 100);
                    // For a tower the player lacks, the log's last argument is "5_" followed by
                    // the template's InitialStar_ (using the example id). For a tower the player
                    // already has, the log instead records a goods list whose item id is the
                    // template ID_ plus 400, with the template's GetNeedNumber_ as the count.
                    if (!CGameData.Instance().IsHaveTower(tempTowerTemplete.ID_))
                    {
                        // The second argument is SceneId_ * 20 + LevelIndex_ + 1. For example,
                        // scene 2 with level index 4 gives "45".
                        CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(9,
                            ((ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_) * 20 + LevelIndex_ + 1).ToString(),
                            "[]",
                            0,
                            0,
                            "[]",
                            (Rewards_[0] % 100).ToString() + "_" + tempTowerTemplete.InitialStar_.ToString());
                    }
                    else
                    {
                        List<CSellGoods> tempCsellgoodList_ = new List<CSellGoods>();
                        CSellGoods tempCSellGoods = new CSellGoods();
                        tempCSellGoods.item_id = tempTowerTemplete.ID_ + 400;
                        tempCSellGoods.item_num = tempTowerTemplete.GetNeedNumber_;
                        tempCsellgoodList_.Add(tempCSellGoods);
                        CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(9,
                            ((ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_) * 20 + LevelIndex_ + 1).ToString(),
                            "[]",
                            0,
                            0,
                            LitJson.JsonMapper.ToJson(tempCsellgoodList_),
                            string.Empty);
                    }

                }
                else {
                   // Any other reward is logged as a single goods entry: Rewards_[0] as the item
                   // id and Rewards_[1] as the count, serialized with LitJson.
                   List<CSellGoods> tempCsellgoodList_ = new List<CSellGoods>();
                   CSellGoods tempCSellGoods = new CSellGoods();
                   tempCSellGoods.item_id = Rewards_[0];
                   tempCSellGoods.item_num = Rewards_[1];
                   tempCsellgoodList_.Add(tempCSellGoods);
                   CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(9,
                       ((ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_) * 20 + LevelIndex_ + 1).ToString(),
                       "[]",
                       0,
                       0,
                       LitJson.JsonMapper.ToJson(tempCsellgoodList_),
                       string.Empty);
                }
                // The goods entry always uses the raw reward pair, even for tower ids, whichever
                // log branch ran above.
                tempList_.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(Rewards_[0], Rewards_[1]));
                // The value returned here picks the panel shown below: true opens the single-goods
                // panel and false opens the goods-list panel. The result of the GetGoodsList call
                // that follows is not used.
                bool isSet = ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(tempList_);
                ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
                // Marks this scene and level's reward as taken. The log, player data and crystal
                // data are then written out, and the game log is sent.
                CGameData.Instance().GetSceneProgress().SetRewards(ISingleton<CSystemChoseSceneDataManager>.Instance().SceneId_, LevelIndex_);
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();

                // The icon is hidden right away. SetInfo also keeps it hidden on later refreshes
                // if it is then told the reward was taken (isreward).
                GiftIcon_.gameObject.SetActive(false);

                if (isSet)
                {
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 0);
                }
                else
                {
                    ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
                }
                // Player data is written a second time, after the panel is queued, along with the
                // scene progress that SetRewards changed.
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                ISingleton<CGameDataConfig>.Instance().WriteSceneProgressData(CGameData.Instance().GetSceneProgress());
            }
        }
    }
    /// <summary>
    /// 设置界面的信息
    /// </summary>
    /// <param name="complete">过关</param>
    /// <param name="type">场景类型</param>
    /// <param name="sceneid">场景</param>
    /// <param name="levelid">关口</param>
    public void SetInfo(bool complete, bool isreward, ESceneType type, int roadcount, int sceneid, int levelid, bool isatbattle, bool[] taskcomplete, EMedalType marktype, List<int> rewards)
    {
        // Everything stored here is read later by OnButtonClickCallBack. Nothing is copied, so the
        // caller's rewards list is shared.
        Rewards_ = rewards;
        LevelIndex_ = levelid;
        isAtBattle_ = isatbattle;
        IsComplete_ = complete;
        // The displayed number is levelid + 1. For example, levelid 11 shows 12. The existing
        // "Sprite" is cloned as "Sprite2", and the two get digits 12 / 10 = 1 and 12 % 10 = 2. The
        // UIGrid is then enabled so the two digits are laid out side by side.
        if (levelid + 1 > 9)
        {
            GameObject tempSprite = LevelNumLabel_.transform.FindChild("Sprite").gameObject;
            GameObject tempSprite2 = Instantiate(tempSprite) as GameObject;
            tempSprite2.name = "Sprite2";
            tempSprite2.transform.parent = tempSprite.transform.parent;
            tempSprite2.transform.localScale = Vector3.one;
            tempSprite2.transform.localPosition = tempSprite.transform.localPosition;
            
            tempSprite.GetComponent<UISprite>().spriteName = ((levelid + 1) / 10).ToString();
            tempSprite2.GetComponent<UISprite>().spriteName = ((levelid + 1) % 10).ToString();
            LevelNumLabel_.GetComponent<UIGrid>().enabled = true;
            // Digits are black for a level that is neither complete nor in battle, and white
            // otherwise.
            if (!IsComplete_ && !isAtBattle_)
            {
                tempSprite.GetComponent<UISprite>().color = Color.black;
                tempSprite2.GetComponent<UISprite>().color = Color.black;
            }
            else
            {
                tempSprite.GetComponent<UISprite>().color = Color.white;
                tempSprite2.GetComponent<UISprite>().color = Color.white;
            }
        }
        else
        {
            LevelNumLabel_.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = (levelid + 1).ToString();

            if (!IsComplete_ && !isAtBattle_)
            {
                LevelNumLabel_.transform.FindChild("Sprite").GetComponent<UISprite>().color = Color.black;
            }
            else
            {
                LevelNumLabel_.transform.FindChild("Sprite").GetComponent<UISprite>().color = Color.white;
            }
        }

        // Starts as true, so an empty taskcomplete array also counts as all tasks complete and
        // shows the badge.
        bool complete_ = true;
        for (int i = 0; i < taskcomplete.Length; i++)
        {
            if (!taskcomplete[i])
            {
                complete_ = false;
            }
        }
        if (complete_)
        {
            SanStarObj.SetActive(true);
            // The badge animation is switched off, then turned back on by ShowPaoPao after a
            // random 0 to 2 second delay, so each item starts its animation at its own time.
            SanStarObj.transform.FindChild("Sprite_qiu").GetComponent<UISpriteAnimation>().enabled = false;
            StartCoroutine(ShowPaoPao(UnityEngine.Random.Range(0.0f, 2.0f)));
        }
        else
        {
            SanStarObj.SetActive(false);
        }
        

        // NONE shows no stars, and the mark sprite depends on isatbattle. NORMAL, SILVER and GOLD
        // show one, two and three stars, each with the Atbattle mark. Any other medal value leaves
        // the stars and the mark as they were.
        if(marktype == EMedalType.EN_MEDAL_NONE){
            ShowStar(0);
            if (isatbattle)
            {
                LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
            }
            else
            {
                LevelSprite_.spriteName = "texture_Scenelevel_Mark_Lock";
            }
            
        }else if(marktype == EMedalType.EN_MEDAL_NORMAL){
            ShowStar(1);
            if (complete_)
            {
                LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
            }
            else
            {
                LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
            }
        }else if(marktype == EMedalType.EN_MEDAL_SILVER){
            ShowStar(2);
            if (complete_)
            {
                LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
            }
            else
            {
                LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
            }
        }else if(marktype == EMedalType.EN_MEDAL_GOLD){
            ShowStar(3);
            if (complete_)
            {
                LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
            }
            else
            {
                LevelSprite_.spriteName = "texture_Scenelevel_Mark_Atbattle";
            }
        }


        // The gift icon appears only when the level is not complete, the reward has not been
        // taken, and the rewards list is non-empty. Otherwise it is hidden.
        if (!IsComplete_ && !isreward)
        {
            if (rewards.Count != 0)
            {
                GiftIcon_.gameObject.SetActive(true);
            }
            else
            {
                GiftIcon_.gameObject.SetActive(false);
            }
        }
        else
        {
            GiftIcon_.gameObject.SetActive(false);
        }
        // The maximum level id passed here is 20, so a levelid of 20 gets the boss background.
        SetSceneBg(sceneid, levelid, 20, type, roadcount);
    }

    /// <summary>
    /// Maps scene ids 1 to 6 to a sprite name part. Any other id leaves the part empty. The scene
    /// type then chooses the sprite suffix and position table. After that, levelid 0 or maxid
    /// replaces both with the home or boss version.
    /// </summary>
    void SetSceneBg(int scenid, int levelid, int maxid, ESceneType type, int roadcout)
    {
        string name = string.Empty;
        switch (scenid)
        {
            case 1:
                name = "forest";
                break;
            case 2:
                name = "wave";
                break;
            case 3:
                name = "desert";
                break;
            case 4:
                name = "lava";
                break;
            case 5:
                name = "snow";
                break;
            case 6:
                name = "cave";
                break;
        }
        switch (type)
        {
            case ESceneType.EN_SCENE_NORMAL:
                // A road count of 1 uses "_normal" and any other count uses "_normal2". Both take
                // their position from GetNormalPosition.
                if (roadcout == 1)
                {
                    SceneBg_.spriteName = "texture_island_" + name + "_normal";
                }
                else { 
                    SceneBg_.spriteName = "texture_island_" + name + "_normal2";
                }
                // MakePixelPerfect runs after each sprite change, so the widget takes the new
                // sprite's size before it is positioned.
                SceneBg_.MakePixelPerfect();
                SceneBg_.transform.localPosition = GetNormalPosition(scenid);
                break;
            case ESceneType.EN_SCENE_FORTMODE:
                SceneBg_.spriteName = "texture_island_" + name + "_lair";
                SceneBg_.MakePixelPerfect();
                SceneBg_.transform.localPosition = GetLairPosition(scenid);
                break;
            case ESceneType.EN_SCENE_LIMITTIME:
                SceneBg_.spriteName = "texture_island_" + name + "_circle";
                SceneBg_.MakePixelPerfect();
                SceneBg_.transform.localPosition = GetCirclePosition(scenid);
                break;
        }
        // This runs after the type switch, so the home or boss sprite overrides whatever that
        // switch chose, whatever the scene type.
        if (levelid == 0)
        {
            SceneBg_.spriteName = "texture_island_" + name + "_home";
            SceneBg_.MakePixelPerfect();
            SceneBg_.transform.localPosition = GetHomePosition(scenid);
        }
        else if (levelid == maxid)
        {
            SceneBg_.spriteName = "texture_island_" + name + "_boss";
            SceneBg_.MakePixelPerfect();
            SceneBg_.transform.localPosition = GetBossPosition(scenid);
        }
    }
    /// <summary>
    /// Local offset of the home island for scene ids 1 to 6. Any other id gets the same offset as
    /// scene 6.
    /// </summary>
    Vector3 GetHomePosition(int id)
    {
        switch (id)
        {
            case 1:
                return new Vector3(-49f, 53f, 0f);
            case 2:
                return new Vector3(12f, -27f, 0f);
            case 3:
                return new Vector3(40f, 88f, 0f);
            case 4:
                return new Vector3(28.0f, 30f, 0f);
            case 5:
                return new Vector3(-43.0f, 30.0f, 0f);
            case 6:
                return new Vector3(-28f, 18f, 0f);
            default:
                return new Vector3(-28f, 18f, 0f);
        }
    }
    /// <summary>
    /// Local offset of the normal island. Ids outside 1 to 6 get (0, -30, 0), the same as scenes 1
    /// and 2.
    /// </summary>
    Vector3 GetNormalPosition(int id)
    {
        switch (id)
        {
            case 1:
                return new Vector3(0f, -30f, 0f);
            case 2:
                return new Vector3(0f, -30f, 0f);
            case 3:
                return new Vector3(0f, -9.5f, 0f);
            case 4:
                return new Vector3(0f, -16f, 0f);
            case 5:
                return new Vector3(0f, -33f, 0f);
            case 6:
                return new Vector3(0f, -22f, 0f);
            default:
                return new Vector3(0f, -30f, 0f);
        }
    }
    /// <summary>
    /// Offsets per scene id for a second normal layout. Ids outside 1 to 6 get (0, -30, 0).
    /// </summary>
    Vector3 GetNormal2Position(int id)
    {
        switch (id)
        {
            case 1:
                return new Vector3(0f, -30f, 0f);
            case 2:
                return new Vector3(0f, -30f, 0f);
            case 3:
                return new Vector3(0f, -20f, 0f);
            case 4:
                return new Vector3(0f, -20f, 0f);
            case 5:
                return new Vector3(0f, -30f, 0f);
            case 6:
                return new Vector3(16f, -30f, 0f);
            default:
                return new Vector3(0f, -30f, 0f);
        }
    }
    /// <summary>
    /// Local offset of the circle island for the limited-time scene type. Ids outside 1 to 6 get
    /// (0, -30, 0).
    /// </summary>
    Vector3 GetCirclePosition(int id)
    {
        switch (id)
        {
            case 1:
                return new Vector3(0f, -30f, 0f);
            case 2:
                return new Vector3(-16f, -31f, 0f);
            case 3:
                return new Vector3(-11f, -25f, 0f);
            case 4:
                return new Vector3(28f, -14f, 0f);
            case 5:
                return new Vector3(-28f, -45f, 0f);
            case 6:
                return new Vector3(14f, -62f, 0f);
            default:
                return new Vector3(0f, -30f, 0f);
        }
    }
    /// <summary>
    /// Local offset of the lair island for the fort-mode type. Ids outside 1 to 6 get (0, -30, 0),
    /// a value none of the listed scenes use.
    /// </summary>
    Vector3 GetLairPosition(int id)
    {
        switch (id)
        {
            case 1:
                return new Vector3(0f, 0f, 0f);
            case 2:
                return new Vector3(10f, 0f, 0f);
            case 3:
                return new Vector3(10f, 18f, 0f);
            case 4:
                return new Vector3(0f, 18f, 0f);
            case 5:
                return new Vector3(-18f, 0f, 0f);
            case 6:
                return new Vector3(0f, 0f, 0f);
            default:
                return new Vector3(0f, -30f, 0f);
        }
    }
    /// <summary>
    /// Local offset of the boss island. Each scene id, and the default, returns the same vector as
    /// GetHomePosition.
    /// </summary>
    Vector3 GetBossPosition(int id)
    {
        switch (id)
        {
            case 1:
                return new Vector3(-49f, 53f, 0f);
            case 2:
                return new Vector3(12f, -27f, 0f);
            case 3:
                return new Vector3(40f, 88f, 0f);
            case 4:
                return new Vector3(28.0f, 30f, 0f);
            case 5:
                return new Vector3(-43.0f, 30.0f, 0f);
            case 6:
                return new Vector3(-28f, 18f, 0f);
            default:
                return new Vector3(-28f, 18f, 0f);
        }
    }
    /// <summary>
    /// A count of 1 lights only the first star and 2 lights only the second and third, so the
    /// middle layouts differ. Counts outside 0 to 3 change nothing.
    /// </summary>
    void ShowStar(int count)
    {
        switch (count)
        {
            case 0:
                StarList_[0].SetActive(false);
                StarList_[1].SetActive(false);
                StarList_[2].SetActive(false);
                break;
            case 1:
                StarList_[0].SetActive(true);
                StarList_[1].SetActive(false);
                StarList_[2].SetActive(false);
                break;
            case 2:
                StarList_[0].SetActive(false);
                StarList_[1].SetActive(true);
                StarList_[2].SetActive(true);
                // The shift is added to the stars' current positions. Each call with count 2 moves
                // them a further 8 units sideways and 5 units up.
                StarList_[1].transform.localPosition += new Vector3(-8f, 5f, 0f);
                StarList_[2].transform.localPosition += new Vector3(8f, 5f, 0f);
                break;
            case 3:
                StarList_[0].SetActive(true);
                StarList_[1].SetActive(true);
                StarList_[2].SetActive(true);                
                break;
        }
    }
    /// <summary>
    /// If the item's GameObject is deactivated before the delay ends, Unity stops the coroutine and
    /// the animation stays off.
    /// </summary>
    System.Collections.IEnumerator ShowPaoPao(float time)
    {
        yield return new WaitForSeconds(time);
        SanStarObj.transform.FindChild("Sprite_qiu").GetComponent<UISpriteAnimation>().enabled = true;
    }
}
///
/// 选择场景的管理类
/// 
public class CSystemChoseSceneDataManager : ISingleton<CSystemChoseSceneDataManager>, IChoseSceneItemInterface
{
    /// <summary>
    /// Defaults used until InitData or the setters run. SceneId_ and LevelId_ are also written into
    /// CGameData by their setters.
    /// </summary>
    public int MaxSceneNum_ = 3;
    public int SceneId_ = 1;
    public int LevelId_ = 0;
    /// <summary>
    /// Shared by every level item: a gift click sets it, and it blocks further gift grants until a
    /// level click clears it.
    /// </summary>
    public bool IsOpenPack_;
    /// <summary>
    /// Read by level items to decide whether a download prompt is needed. It stays null until
    /// InitData runs.
    /// </summary>
    public CSceneMedal SceneProgress_;
    /// <summary>
    /// Keys 0 to 5 each map to 20 screen positions, one per level slot. Key 0 has its own path, and
    /// keys 1 to 5 share a single path. Vector3 is built from x and y only, so z is 0.
    /// </summary>
    public Dictionary<int, List<Vector3>> SceneListPosition_;
    
    public CSystemChoseSceneDataManager()
    {
        SceneListPosition_ = new Dictionary<int, List<Vector3>>();
        for (int i = 0; i < 6; i++)
        {
            List<Vector3> list = new List<Vector3>();
            if (i == 0)
            {
                list.Add(new Vector3(285.0f, 285.0f));
                list.Add(new Vector3(500.0f, 435.0f));
                list.Add(new Vector3(650.0f, 480.0f));
                list.Add(new Vector3(790.0f, 435.0f));
                list.Add(new Vector3(910.0f, 340.0f));
                list.Add(new Vector3(1070.0f, 270.0f));
                list.Add(new Vector3(1270.0f, 270.0f));
                list.Add(new Vector3(1430.0f, 360.0f));
                list.Add(new Vector3(1600.0f, 440.0f));
                list.Add(new Vector3(1770.0f, 405.0f));
                list.Add(new Vector3(1920.0f, 335.0f));
                list.Add(new Vector3(2055.0f, 260.0f));
                list.Add(new Vector3(2230.0f, 260.0f));
                list.Add(new Vector3(2390.0f, 365.0f));
                list.Add(new Vector3(2560.0f, 460.0f));
                list.Add(new Vector3(2720.0f, 370.0f));
                list.Add(new Vector3(2900.0f, 265.0f));
                list.Add(new Vector3(3095.0f, 260.0f));
                list.Add(new Vector3(3270.0f, 300.0f));
                list.Add(new Vector3(3520.0f, 285.0f));
            }
            else
            {
                list.Add(new Vector3(285.0f, 285.0f));
                list.Add(new Vector3(520.0f, 415.0f));
                list.Add(new Vector3(675.0f, 450.0f));
                list.Add(new Vector3(845.0f, 480.0f));
                list.Add(new Vector3(1005.0f, 400.0f));
                list.Add(new Vector3(1130.0f, 310.0f));
                list.Add(new Vector3(1300.0f, 235.0f));
                list.Add(new Vector3(1480.0f, 310.0f));
                list.Add(new Vector3(1615.0f, 400.0f));
                list.Add(new Vector3(1775.0f, 480.0f));
                list.Add(new Vector3(1940.0f, 400.0f));
                list.Add(new Vector3(2075.0f, 310.0f));
                list.Add(new Vector3(2250.0f, 235.0f));
                list.Add(new Vector3(2425.0f, 310.0f));
                list.Add(new Vector3(2555.0f, 400.0f));
                list.Add(new Vector3(2715.0f, 480.0f));
                list.Add(new Vector3(2885.0f, 400.0f));
                list.Add(new Vector3(3030.0f, 310.0f));
                list.Add(new Vector3(3200.0f, 235.0f));
                list.Add(new Vector3(3470.0f, 285.0f));
            }
            SceneListPosition_.Add(i, list);
        }
    }

    //获得场景领取情况
    public void InitData()
    {
        // Loads the chosen scene id first, because the medal progress lookup that follows is keyed
        // by it. The free-lottery check's result is not used here.
        SceneId_ = CGameData.Instance().GetChoseSceneId();
        SceneProgress_ = CGameData.Instance().GetSceneProgress().GetChoseSceneMedal(SceneId_);
        CGameData.Instance().IsHaveFreeLottery();
    }

    public void SetChoseDiffScene(bool flag)
    {
        
    }
    /// <summary>
    /// Records the level both here and in CGameData before EnterGame reads LevelId_.
    /// </summary>
    public void OnChoseSceneItem(int index)
    {
        LevelId_ = index;
        CGameData.Instance().SetChoseLevelId(index);
        EnterGame();
    }

    public void SetChoseSceneId(int index)
    {
        SceneId_ = index;
        CGameData.Instance().SetChoseSceneId(index);
    }

    /// <summary>
    /// 进入游戏区,新需求到达当前场景的最大关卡的时候直接返回，不进行场景对应的调整
    /// </summary>
    public void EnterGame()
    {
        // The map is looked up with SceneId_ + 1. For example, scene 1 reads map item 2, and if
        // that map has 20 levels, ids 0 to 19 open the tower selection window while id 20 or more
        // returns without doing anything.
        if (LevelId_ >= ISingleton<CMapConfig>.Instance().GetMapByItemID(SceneId_ + 1).LevelList_.Count)
        {
            return;
        }
        else
        {
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Scene, EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, 20);
        }
    }
}
