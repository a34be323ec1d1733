/*
 * Shows a detail window for the hero chosen in CSystemHeroPreviewDataManager: its name, element,
 * stars, attack and skill text, chip progress and a rotatable 3D model. On enable it reads the
 * hero, fills the labels through InitData, subscribes to messages and button events, and may start
 * an asset bundle download whose callback builds the model and unlocks input. Button clicks lead
 * either straight to compounding, advancing or selling chips, or first to a confirmation dialog;
 * the dialog handlers charge diamonds, add chips and then reach the same SetCompound or
 * SetAdvanced steps. Each of those steps changes the hero data, writes logs, saves the player,
 * sends the logs and re-runs InitData. On disable, every subscription is removed and the model and
 * its prefab are destroyed.
 */
using LitJson;
using Calratec;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CSystemHeroInfoUIManager : CBaseWindow
{
    public UIPanel AdvancedPanel;
    public GameObject ModelShow;
    public GameObject CloseButton;
    public GameObject AdvancedButton;
    public GameObject CompoundButton;
    public UILabel HeroName;
    public UISprite HeroFE;
    public UIGrid HeroStarGrid;
    /// <summary>
    /// Star icons in display order; InitData turns on the first TowerStar entries and hides the
    /// rest.
    /// </summary>
    public List<GameObject> HeroStarList;
    public UISprite HeroModel;
    public UILabel AttackDesc;
    public UILabel SkillName;
    public UILabel SkillDesc;
    public UILabel StarAttackDesc1;
    public UILabel StarAttackDesc2;
    public UILabel StarAttackValue;
    public UILabel StarSkillDesc1;
    public UILabel StarSkillDesc2;
    public UILabel StarSkillValue;
    public GameObject UnDebrisInfo;
    public GameObject DebrisInfo;
    public UISprite DebrisAmount;
    public UILabel DebrisValue;
    public GameObject EffectGuang;
    public UISprite DebrisSell;
    public UISprite DebrisSellLabel;
    public UISprite DebrisSellFlag;
    private CTowerData HeroData_;
    private HeroPreviewState HeroState_;
    /// <summary>
    /// Prefab loaded from the downloaded bundle; kept so ReleaseAssets can destroy it along with
    /// the instance.
    /// </summary>
    private UnityEngine.Object ModelPrefab;
    private GameObject ModelObj;
    private Animation Animation_;
    /// <summary>
    /// Blocks all button handling until the model download callback has run, or until OnEnable
    /// finds there is no model to download.
    /// </summary>
    private bool IsComplete;
    private bool IsHeroPreview = true;
    /// <summary>
    /// Chip shortfall worked out in the click handler and read again later by the dialog handlers,
    /// so both must see the same value.
    /// </summary>
    private int NeedDebrisNumber_;
    /// <summary>
    /// Diamond amount offered for selling all chips; set on click and then read by the sell dialog
    /// handler.
    /// </summary>
    private int DebrisToDiamond;
    /// <summary>
    /// The three Is*Show flags record whether the compound, advance and sell buttons are enabled
    /// (white); the OnSet*Button methods set them from the current hero data.
    /// </summary>
    private bool IsCompoundShow;
    private bool IsAdvancedShow;
    private bool IsDebrisSellShow;

    private void OnEnable()
    {
        // Input stays locked until the model callback (or the no-download branch below) sets this
        // back to true.
        this.IsComplete = false;
        Messenger.AddListener(new Callback(this.OnUpdateHeroInfo), new Enum[]
        {
            EUIEventType.EN_UI_GOODSINFO_OVER
        });
        // Newbie guide callbacks arrive with the tapped object and take the same path as real
        // clicks, so guided taps go through the same checks.
        Messenger.AddListener<GameObject>(new Callback<GameObject>(this.OnButtonClickCallBack), new Enum[]
        {
            EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK
        });
        // Handlers are added here and removed in OnDisable; removing with a new delegate instance
        // works because delegates compare by target and method.
        UIEventListener.Get(this.CloseButton).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.AdvancedButton).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.CompoundButton).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.DebrisSell.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.ModelShow).onClick += new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.ModelShow).onDrag += new UIEventListener.VectorDelegate(this.OnButtonDragCallBack);
        // InitData must run before the download starts, because OnModelInit reads HeroState_ and
        // IsHeroPreview to decide whether to show the model.
        this.InitData();
        this.AnimationStart(false);
        // A true result for this hero's template ID means a model is fetched; the second call only
        // chooses the last argument passed to AssetBundleDownload.
        if (CGlobleConfig.IsDownLoadTower(this.HeroData_.GetTemplete().ID_, true))
        {
            if (CGlobleConfig.IsDownLoadTower(this.HeroData_.GetTemplete().ID_, false))
            {
                CDownLoadResources.Instance().AssetBundleDownload(this.HeroData_.GetTemplete().PrefabName_, new Action<SAssetResult, EDownLoadResult>(this.OnModelInit), false);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(this.HeroData_.GetTemplete().PrefabName_, new Action<SAssetResult, EDownLoadResult>(this.OnModelInit), true);
            }
        }
        else
        {
            // No model is fetched, so input is unlocked at once.
            this.IsComplete = true;
        }
        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            // Registers the compound button under a guide key so the newbie guide can point at it.
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("heropreview_Compound", this.CompoundButton);
        }
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(new Callback(this.OnUpdateHeroInfo), new Enum[]
        {
            EUIEventType.EN_UI_GOODSINFO_OVER
        });
        Messenger.RemoveListener<GameObject>(new Callback<GameObject>(this.OnButtonClickCallBack), new Enum[]
        {
            EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK
        });
        UIEventListener.Get(this.CloseButton).onClick -= new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.AdvancedButton).onClick -= new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.CompoundButton).onClick -= new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.DebrisSell.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.ModelShow).onClick -= new UIEventListener.VoidDelegate(this.OnButtonClickCallBack);
        UIEventListener.Get(this.ModelShow).onDrag -= new UIEventListener.VectorDelegate(this.OnButtonDragCallBack);
        // Destroys the model so the next OnEnable builds a fresh one for whichever hero is then
        // selected.
        this.ReleaseAssets();
    }

    private void Start()
    {
        // Places the advance panel one depth above this window's own panel so it draws on top.
        this.AdvancedPanel.depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
    }

    private void Update()
    {
        // Once skill1 has stopped, or was never played, this asks for idle every frame; OnPlay
        // cross-fades to the idle clip, which loops.
        if (this.Animation_ != null)
        {
            if (!this.Animation_.IsPlaying("skill1"))
            {
                this.OnPlay("idle");
            }
        }
    }

    /// <summary>
    /// Takes both UI clicks and newbie guide callbacks and branches on which object was hit; every
    /// branch returns, so at most one action runs per call.
    /// </summary>
    private void OnButtonClickCallBack(GameObject obj)
    {
        if (!this.IsComplete)
        {
            return;
        }
        if (obj == this.CloseButton)
        {
            this.TweenEnd();
            return;
        }
        if (obj == this.ModelShow)
        {
            // Tapping the model plays the skill voice and skill1 only when the skill is not
            // already playing, so repeated taps do not restart it.
            if (this.ModelObj != null)
            {
                if (this.Animation_ != null)
                {
                    if (!this.Animation_.IsPlaying("skill1"))
                    {
                        ISingleton<CAudioManager>.Instance().PlayAudio(this.HeroData_.GetTemplete().SkillVoice_);
                        this.OnPlay("skill1");
                    }
                }
            }
            return;
        }
        if (obj == this.CompoundButton)
        {
            // The action buttons only do something in preview mode; when they are not in that
            // mode, clicks are ignored even if the buttons are visible.
            if (!this.IsHeroPreview)
            {
                return;
            }
            // With enough chips the hero is compounded at once; otherwise a dialog offers to buy
            // the shortfall at 100 diamonds per chip.
            if (this.IsCompoundShow)
            {
                this.SetCompound();
                return;
            }
            // For example, NeedChipNum_ 30 and ChipNumber_ 12 give a shortfall of 18, and the
            // dialog asks for 1800 diamonds.
            this.NeedDebrisNumber_ = this.HeroData_.NeedChipNum_ - this.HeroData_.ChipNumber_;
            CSimpleDialog cSimpleDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
            cSimpleDialog.ShowDialog(string.Concat(new object[]
            {
                "是否花费",
                this.NeedDebrisNumber_ * 100,
                "钻石立即补充",
                this.NeedDebrisNumber_,
                "个碎片?"
            }), "提示");
            cSimpleDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
            cSimpleDialog.DestoryOnClick(true);
            cSimpleDialog.delegate_ = new CSimpleDialog.OnClickDialogDelegate(this.OnCompoundDialogClickHandleEvent);
            return;
        }
        if (obj == this.AdvancedButton)
        {
            if (!this.IsHeroPreview)
            {
                return;
            }
            if (this.IsAdvancedShow)
            {
                this.SetAdvanced();
                return;
            }
            // Advancing needs GetHeroDebrisMax for the current star, not NeedChipNum_; with a max
            // of 50 and 20 chips owned, 30 chips are offered for 3000 diamonds.
            this.NeedDebrisNumber_ = CGlobleConfig.GetHeroDebrisMax(this.HeroData_.TowerStar) - this.HeroData_.ChipNumber_;
            CSimpleDialog cSimpleDialog2 = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
            cSimpleDialog2.ShowDialog(string.Concat(new object[]
            {
                "是否花费",
                this.NeedDebrisNumber_ * 100,
                "钻石立即补充",
                this.NeedDebrisNumber_,
                "个碎片?"
            }), "提示");
            cSimpleDialog2.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
            cSimpleDialog2.DestoryOnClick(true);
            cSimpleDialog2.delegate_ = new CSimpleDialog.OnClickDialogDelegate(this.OnAdvancedDialogClickHandleEvent);
            return;
        }
        else if (obj == this.DebrisSell.gameObject)
        {
            if (!this.IsHeroPreview)
            {
                return;
            }
            // A disabled sell button is visible but does nothing.
            if (this.IsDebrisSellShow)
            {
                // Templates below 23 pay 20 diamonds per chip and the others pay 30, so 15 chips
                // give 300 for template 10 and 450 for template 25.
                this.DebrisToDiamond = ((this.HeroData_.templeteID < 23U) ? (this.HeroData_.ChipNumber_ * 20) : (this.HeroData_.ChipNumber_ * 30));
                CSimpleDialog cSimpleDialog3 = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                cSimpleDialog3.ShowDialog(string.Concat(new object[]
                {
                    "要出售所有",
                    this.HeroData_.ChipNumber_,
                    "个",
                    this.HeroData_.GetTemplete().StrName_,
                    "碎片吗？可获得",
                    this.DebrisToDiamond,
                    "个钻石。"
                }), "提示");
                cSimpleDialog3.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                cSimpleDialog3.DestoryOnClick(true);
                cSimpleDialog3.delegate_ = new CSimpleDialog.OnClickDialogDelegate(this.OnDebrisSellDialogClickHandleEvent);
            }
            return;
        }
    }

    /// <summary>
    /// Runs after the closing tween started by TweenEnd, and then asks the window manager to close
    /// this window.
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_HEROINFO_PANEL, true);
    }

    private void OnButtonDragCallBack(GameObject obj, Vector2 delta)
    {
        if (obj == this.ModelShow)
        {
            if (this.ModelObj != null)
            {
                // The drag turns the model about the Y axis by -0.5 degrees per unit of horizontal
                // drag, so a delta.x of 20 turns it by -10 degrees; multiplying on the left
                // applies the turn in the parent's space.
                this.ModelObj.transform.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * 1f, 0f) * this.ModelObj.transform.localRotation;
            }
        }
    }

    /// <summary>
    /// The dialog passes a button index, and only 1 goes ahead; any other value closes the dialog
    /// without effect.
    /// </summary>
    private void OnCompoundDialogClickHandleEvent(int number)
    {
        if (number == 1)
        {
            if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(this.NeedDebrisNumber_ * 100))
            {
                // The return value of CoustDiamond is logged next to the remainder of the total
                // cost; the chips are added to the hero's template before the purchase log is
                // built.
                int num = CGameData.Instance().CoustDiamond(this.NeedDebrisNumber_ * 100);
                CGameData.Instance().AddTowerChip(this.HeroData_.templeteID, this.NeedDebrisNumber_);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyChip", this.NeedDebrisNumber_ * 100 - num, num);
                List<CSellGoods> list = new List<CSellGoods>();
                CSellGoods cSellGoods = new CSellGoods();
                // Chip items are identified by template ID plus 400, so template 7 logs item 407.
                cSellGoods.item_id = this.HeroData_.templeteID + 400;
                cSellGoods.item_num = this.NeedDebrisNumber_;
                list.Add(cSellGoods);
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(23, string.Empty, "[]", 0, 0, LitJson.JsonMapper.ToJson(list), string.Empty);
                // Saves the player data and the log data, then sends the logs, before compounding,
                // so the purchase is stored even if later steps change the data again.
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                // The bought chips cover the shortfall exactly, so SetCompound now finds
                // ChipNumber_ at least NeedChipNum_.
                this.SetCompound();
                return;
            }
            else
            {
                // When diamonds are short, the purchase is dropped and the player is offered the
                // shop instead.
                CSimpleDialog cSimpleDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                cSimpleDialog.ShowDialog("钻石不足，是否充值", "提示");
                cSimpleDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                cSimpleDialog.DestoryOnClick(true);
                cSimpleDialog.delegate_ = new CSimpleDialog.OnClickDialogDelegate(this.OnShopDialogClickHandleEvent);
            }
        }
    }

    /// <summary>
    /// Mirrors the compound handler, but the chips bought are those worked out against
    /// GetHeroDebrisMax and the flow ends in SetAdvanced.
    /// </summary>
    private void OnAdvancedDialogClickHandleEvent(int number)
    {
        if (number == 1)
        {
            if (ISingleton<CSystemShopDataManager>.Instance().CheckDiamond(this.NeedDebrisNumber_ * 100))
            {
                int num = CGameData.Instance().CoustDiamond(this.NeedDebrisNumber_ * 100);
                CGameData.Instance().AddTowerChip(this.HeroData_.templeteID, this.NeedDebrisNumber_);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyChip", this.NeedDebrisNumber_ * 100 - num, num);
                List<CSellGoods> list = new List<CSellGoods>();
                CSellGoods cSellGoods = new CSellGoods();
                cSellGoods.item_id = this.HeroData_.templeteID + 400;
                cSellGoods.item_num = this.NeedDebrisNumber_;
                list.Add(cSellGoods);
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(23, string.Empty, "[]", 0, 0, LitJson.JsonMapper.ToJson(list), string.Empty);
                ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
                CGameData.Instance().SaveWriteGameLogData();
                ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
                this.SetAdvanced();
                return;
            }
            else
            {
                CSimpleDialog cSimpleDialog = ISingleton<CDialogManager>.Instance().CreateNormalDialog(ISingleton<CUIWindowManager>.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                cSimpleDialog.ShowDialog("钻石不足，是否充值", "提示");
                cSimpleDialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                cSimpleDialog.DestoryOnClick(true);
                cSimpleDialog.delegate_ = new CSimpleDialog.OnClickDialogDelegate(this.OnShopDialogClickHandleEvent);
            }
        }
    }

    /// <summary>
    /// Only index 1 with a positive amount sells; a zero amount leaves the chips alone.
    /// </summary>
    private void OnDebrisSellDialogClickHandleEvent(int number)
    {
        if (number == 1)
        {
            if (this.DebrisToDiamond > 0)
            {
                // All chips are cleared at once, and the payout is then shown as goods entry 101
                // in the amount DebrisToDiamond through the goods list window.
                this.HeroData_.ChipNumber_ = 0;
                List<CGoodsData> list = new List<CGoodsData>();
                list.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(101, this.DebrisToDiamond));
                ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(list);
                ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
                ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODSLIST_PANEL, 0);
                // Only the sell button is greyed out here; the chip labels keep their old values
                // until InitData runs again.
                this.OnSetDebrisSellButton(false);
            }
        }
    }

    private void OnShopDialogClickHandleEvent(int number)
    {
        if (number == 1)
        {
            // Opens the shop at tab 2 and lowers the look camera's depth to 0.
            ISingleton<CSystemShopDataManager>.Instance().EnterShop(2);
            CGlobleConfig.LookCamera.depth = 0f;
        }
    }

    /// <summary>
    /// Rebuilds every label, icon and button state from the selected hero; it runs on enable and
    /// again after each compound or advance, so it must be safe to call more than once.
    /// </summary>
    private void InitData()
    {
        this.HeroData_ = ISingleton<CSystemHeroPreviewDataManager>.Instance().GetSelectHero();
        this.HeroState_ = ISingleton<CSystemHeroPreviewDataManager>.Instance().GetHeroState(this.HeroData_);
        this.IsHeroPreview = ISingleton<CSystemHeroPreviewDataManager>.Instance().IsHeroPreview;
        this.HeroName.text = this.HeroData_.GetTemplete().StrName_;
        this.HeroFE.spriteName = "texture_common_FE_" + (int)this.HeroData_.GetTemplete().Attribute_;
        // Advanced and Possess show the star row; the other states show a flat sprite in place of
        // stars, depending on mode or download status.
        if (this.HeroState_ == HeroPreviewState.Advanced || this.HeroState_ == HeroPreviewState.Possess)
        {
            this.HeroStarGrid.gameObject.SetActive(true);
            this.HeroModel.gameObject.SetActive(false);
            for (int i = 0; i < this.HeroStarList.Count; i++)
            {
                if (i < this.HeroData_.TowerStar)
                {
                    this.HeroStarList[i].SetActive(true);
                }
                else
                {
                    this.HeroStarList[i].SetActive(false);
                }
            }
            this.HeroStarGrid.Reposition();
        }
        else
        {
            if (this.HeroState_ == HeroPreviewState.Compose || this.HeroState_ == HeroPreviewState.Collect)
            {
                this.HeroStarGrid.gameObject.SetActive(false);
                if (this.IsHeroPreview)
                {
                    this.HeroModel.gameObject.SetActive(true);
                    this.HeroModel.spriteName = "texture_illustrated_tower_" + this.HeroData_.GetTemplete().ID_;
                }
                else
                {
                    this.HeroModel.gameObject.SetActive(false);
                }
            }
            else
            {
                this.HeroStarGrid.gameObject.SetActive(false);
                // When no model will be downloaded, the flat illustration sprite is shown in its
                // place.
                if (CGlobleConfig.IsDownLoadTower(this.HeroData_.GetTemplete().ID_, true))
                {
                    this.HeroModel.gameObject.SetActive(false);
                }
                else
                {
                    this.HeroModel.gameObject.SetActive(true);
                    this.HeroModel.spriteName = "texture_illustrated_tower_" + this.HeroData_.GetTemplete().ID_;
                }
            }
        }
        // Reads only the first skill in SkillList_, so that list needs at least one entry.
        this.AttackDesc.text = "[FF000000]隐藏的文字[-]" + this.HeroData_.GetTemplete().TowerAttackData_.DetailDesc_;
        this.SkillName.text = this.HeroData_.GetTemplete().SkillList_[0].strName_ + "：";
        this.SkillDesc.text = "[FF000000]隐藏的文字[-]" + this.HeroData_.GetTemplete().SkillList_[0].strDesc_;
        this.StarAttackDesc1.text = "攻击" + this.HeroData_.GetTemplete().AttackDesc_1_;
        if (this.HeroData_.IsHave_)
        {
            // Owned heroes show the star bonus as the per-star value times stars above one, so
            // AttackNumber_ 5 at 3 stars shows "+ 10"; heroes not owned show "+ 0".
            this.StarAttackValue.text = "+ " + this.HeroData_.GetTemplete().AttackNumber_ * (this.HeroData_.TowerStar - 1);
        }
        else
        {
            this.StarAttackValue.text = "+ " + 0;
        }
        this.StarAttackDesc2.text = this.HeroData_.GetTemplete().AttackDesc_2_;
        // Template 25 gets the attack prefix on its skill-star line, and all other templates get
        // the skill prefix.
        if ((ulong)this.HeroData_.templeteID == 25uL)
        {
            this.StarSkillDesc1.text = "攻击" + this.HeroData_.GetTemplete().SkillDesc_1_;
        }
        else
        {
            this.StarSkillDesc1.text = "技能" + this.HeroData_.GetTemplete().SkillDesc_1_;
        }
        if (this.HeroData_.IsHave_)
        {
            this.StarSkillValue.text = "+ " + this.HeroData_.GetTemplete().SkillNumber_ * (this.HeroData_.TowerStar - 1);
        }
        else
        {
            this.StarSkillValue.text = "+ " + 0;
        }
        this.StarSkillDesc2.text = this.HeroData_.GetTemplete().SkillDesc_2_;
        // Below 5 stars the chip progress bar is shown; at 5 or more, the bar is replaced by the
        // sell-chips area.
        if (this.HeroData_.TowerStar < 5)
        {
            this.UnDebrisInfo.SetActive(false);
            this.DebrisInfo.SetActive(true);
            if (this.HeroState_ == HeroPreviewState.Advanced || this.HeroState_ == HeroPreviewState.Possess)
            {
                this.AdvancedButton.SetActive(true);
                this.CompoundButton.SetActive(false);
                // The bar fills toward the chip max for the current star, so 12 chips against a
                // max of 30 gives 0.4 and shows "12/30".
                this.DebrisAmount.fillAmount = (float)this.HeroData_.ChipNumber_ * 1f / (float)CGlobleConfig.GetHeroDebrisMax(this.HeroData_.TowerStar);
                this.DebrisValue.text = string.Concat(new object[]
                {
                    this.HeroData_.ChipNumber_,
                    "/",
                    CGlobleConfig.GetHeroDebrisMax(this.HeroData_.TowerStar)
                });
                this.OnSetAdvancedButton(this.IsHeroPreview);
            }
            else
            {
                if (this.HeroState_ == HeroPreviewState.Compose || this.HeroState_ == HeroPreviewState.Collect)
                {
                    this.AdvancedButton.SetActive(false);
                    this.CompoundButton.SetActive(true);
                    this.DebrisAmount.fillAmount = (float)this.HeroData_.ChipNumber_ * 1f / (float)this.HeroData_.NeedChipNum_;
                    this.DebrisValue.text = this.HeroData_.ChipNumber_ + "/" + this.HeroData_.NeedChipNum_;
                    // OnSetCompoundButton tests fillAmount, so fillAmount must be set before it is
                    // called.
                    this.OnSetCompoundButton(this.IsHeroPreview);
                }
                else
                {
                    this.AdvancedButton.SetActive(false);
                    this.CompoundButton.SetActive(false);
                    this.DebrisAmount.fillAmount = (float)this.HeroData_.ChipNumber_ * 1f / (float)this.HeroData_.NeedChipNum_;
                    this.DebrisValue.text = this.HeroData_.ChipNumber_ + "/" + this.HeroData_.NeedChipNum_;
                }
            }
        }
        else
        {
            this.UnDebrisInfo.SetActive(true);
            this.DebrisInfo.SetActive(false);
            this.OnSetDebrisSellButton(this.IsHeroPreview);
        }
        if (this.IsHeroPreview)
        {
            // The glow effect is shown only in preview mode, and only for heroes that can be
            // advanced or compounded.
            if (this.HeroState_ == HeroPreviewState.Advanced || this.HeroState_ == HeroPreviewState.Compose)
            {
                this.EffectGuang.SetActive(true);
                return;
            }
        }
        this.EffectGuang.SetActive(false);
    }

    /// <summary>
    /// Runs when the bundle download finishes; on failure or a null bundle, no model is built but
    /// input is still unlocked at the end.
    /// </summary>
    private void OnModelInit(SAssetResult obj, EDownLoadResult result)
    {
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            // The prefab is loaded by SkinName_3_, and the bundle is then unloaded with false,
            // which keeps the loaded prefab usable.
            this.ModelPrefab = obj.AssetBundleObj.Load(this.HeroData_.GetTemplete().SkinName_3_, typeof(GameObject));
            obj.AssetBundleObj.Unload(false);
            this.ModelObj = (UnityEngine.Object.Instantiate(this.ModelPrefab) as GameObject);
            this.ModelObj.transform.parent = this.ModelShow.transform;
            // Fixed offset and a scale of 500 fit the model into the ModelShow area.
            this.ModelObj.transform.localPosition = new Vector3(-1080f, -770f, 0f);
            this.ModelObj.transform.localScale = Vector3.one * 500f;
            // The Animation must be on a child named "Model"; idle starts only if that clip
            // exists.
            this.Animation_ = this.ModelObj.transform.FindChild("Model").GetComponent<UnityEngine.Animation>();
            if (this.Animation_ != null && this.Animation_["idle"] != null)
            {
                this.OnPlay("idle");
            }
            this.ModelObj.AddComponent<SpinWithMouse>();
            // Upright capsule (direction 1 is the Y axis) for hit testing on the model.
            CapsuleCollider capsuleCollider = this.ModelObj.AddComponent<CapsuleCollider>();
            capsuleCollider.radius = 0.5f;
            capsuleCollider.height = 1.8f;
            capsuleCollider.direction = 1;
            // Puts every descendant of the model, though not the root itself, on the "layer_look"
            // layer.
            this.SetObjSkillLayer(this.ModelObj.transform, LayerMask.NameToLayer("layer_look"));
            if (this.HeroState_ == HeroPreviewState.Advanced || this.HeroState_ == HeroPreviewState.Possess)
            {
                this.ModelObj.SetActive(true);
            }
            else
            {
                // Compose and Collect heroes in preview mode keep the model hidden because
                // InitData shows the flat sprite for them.
                if (this.HeroState_ == HeroPreviewState.Compose || this.HeroState_ == HeroPreviewState.Collect)
                {
                    if (this.IsHeroPreview)
                    {
                        this.ModelObj.SetActive(false);
                    }
                    else
                    {
                        this.ModelObj.SetActive(true);
                    }
                }
                else
                {
                    this.ModelObj.SetActive(true);
                }
            }
        }
        this.IsComplete = true;
    }

    /// <summary>
    /// Takes NeedChipNum_ chips only when there are enough, and then logs, saves and shows the
    /// reward whether or not chips were taken.
    /// </summary>
    private void SetCompound()
    {
        if (this.HeroData_ != null)
        {
            if (this.HeroData_.ChipNumber_ >= this.HeroData_.NeedChipNum_)
            {
                this.HeroData_.ChipNumber_ -= this.HeroData_.NeedChipNum_;
                CGameData.Instance().SetHaveTowerList();
            }
            // The model is hidden while the goods window is up; the GOODSINFO_OVER message makes
            // OnUpdateHeroInfo show it again.
            if (this.ModelObj != null) this.ModelObj.SetActive(false);
            List<CSellGoods> list = new List<CSellGoods>();
            CSellGoods cSellGoods = new CSellGoods();
            cSellGoods.item_id = 400 + this.HeroData_.templeteID;
            cSellGoods.item_num = this.HeroData_.NeedChipNum_;
            list.Add(cSellGoods);
            List<CGoodsData> list2 = new List<CGoodsData>();
            // The reward is the hero item with ID 300 plus the template ID, in an amount of 1.
            list2.Add(ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsData(300 + this.HeroData_.templeteID, 1));
            ISingleton<CSystemGoodsInfoDataManager>.Instance().SetGoodsList(list2);
            ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(10, string.Empty, JsonMapper.ToJson(list), 0, 0, "[]", this.HeroData_.templeteID.ToString() + "_" + this.HeroData_.TowerStar);
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_GOODS_PANEL, 0);
            // Re-reads the hero so that state, labels and buttons reflect the compound.
            this.InitData();
        }
    }

    /// <summary>
    /// Order matters here: chips are taken and logged at the max for the current star before
    /// AddStarLevel raises it, so the log records the chips spent, not the next star's cost.
    /// </summary>
    private void SetAdvanced()
    {
        if (this.HeroData_ != null)
        {
            if (this.HeroData_.ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(this.HeroData_.TowerStar))
            {
                this.HeroData_.ChipNumber_ -= CGlobleConfig.GetHeroDebrisMax(this.HeroData_.TowerStar);
            }
            if (this.ModelObj != null) this.ModelObj.SetActive(false);
            // Opens the advance panel and hands it the hero data before the star level is raised.
            this.AdvancedPanel.gameObject.SetActive(true);
            this.AdvancedPanel.gameObject.GetComponent<CSystemHeroAdvancedUIManager>().SetAdvancedInfo(this.HeroData_);
            List<CSellGoods> list = new List<CSellGoods>();
            CSellGoods cSellGoods = new CSellGoods();
            cSellGoods.item_id = 400 + this.HeroData_.templeteID;
            cSellGoods.item_num = CGlobleConfig.GetHeroDebrisMax(this.HeroData_.TowerStar);
            list.Add(cSellGoods);
            this.HeroData_.AddStarLevel(1);
            // Logged after the star increase, so the evolution log holds the new star value.
            CGameData.Instance().GetWriteGameLogMgr().CreateEvolutionLog(this.HeroData_.templeteID, 400 + this.HeroData_.templeteID, this.HeroData_.TowerStar);
            CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(16, this.HeroData_.templeteID.ToString(), JsonMapper.ToJson(list), 0, 0, "[]", string.Empty);
            ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
            CGameData.Instance().SaveWriteGameLogData();
            ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
            this.InitData();
        }
    }

    /// <summary>
    /// Re-shows the model when the goods info display ends, undoing the hide in SetCompound and
    /// SetAdvanced.
    /// </summary>
    private void OnUpdateHeroInfo()
    {
        if (this.ModelObj != null)
        {
            this.ModelObj.SetActive(true);
        }
    }

    private void OnSetCompoundButton(bool isShow)
    {
        // Enabled only in preview mode with the bar exactly full; otherwise the button and its
        // "Name" child are tinted black and clicks open the buy dialog.
        if (isShow && this.DebrisAmount.fillAmount == 1f)
        {
            this.IsCompoundShow = true;
            this.CompoundButton.GetComponent<UISprite>().color = Color.white;
            this.CompoundButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.white;
            return;
        }
        this.IsCompoundShow = false;
        this.CompoundButton.GetComponent<UISprite>().color = Color.black;
        this.CompoundButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.black;
    }

    private void OnSetAdvancedButton(bool isShow)
    {
        // Compares ChipNumber_ directly with the current star's max rather than using the bar.
        if (isShow && this.HeroData_.ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(this.HeroData_.TowerStar))
        {
            this.IsAdvancedShow = true;
            this.AdvancedButton.GetComponent<UISprite>().color = Color.white;
            this.AdvancedButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.white;
            return;
        }
        this.IsAdvancedShow = false;
        this.AdvancedButton.GetComponent<UISprite>().color = Color.black;
        this.AdvancedButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.black;
    }

    private void OnSetDebrisSellButton(bool isShow)
    {
        // Selling needs preview mode, at least 5 stars and at least one chip.
        if (isShow && this.HeroData_.TowerStar > 4 && this.HeroData_.ChipNumber_ > 0)
        {
            this.IsDebrisSellShow = true;
            this.DebrisSell.color = Color.white;
            this.DebrisSellLabel.color = Color.white;
            this.DebrisSellFlag.color = Color.white;
            return;
        }
        this.IsDebrisSellShow = false;
        this.DebrisSell.color = Color.black;
        this.DebrisSellLabel.color = Color.black;
        this.DebrisSellFlag.color = Color.black;
    }

    /// <summary>
    /// Idle loops and any other clip plays once, so Update can see skill1 finish and switch back to
    /// idle; clip names that do not exist are ignored.
    /// </summary>
    private void OnPlay(string name)
    {
        if (this.Animation_ != null)
        {
            if (this.Animation_[name] != null)
            {
                if (name == "idle")
                {
                    this.Animation_[name].wrapMode = WrapMode.Loop;
                }
                else
                {
                    this.Animation_[name].wrapMode = WrapMode.Once;
                }
                this.Animation_.CrossFade(name);
            }
        }
    }

    /// <summary>
    /// Recurses depth first over the children only; the transform passed in keeps its own layer.
    /// </summary>
    private void SetObjSkillLayer(Transform parent, int layer)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            child.gameObject.layer = layer;
            this.SetObjSkillLayer(child, layer);
        }
    }

    /// <summary>
    /// Destroys the instance, then the prefab asset itself (allowed by the true flag), then asks
    /// Unity to unload assets that are no longer used.
    /// </summary>
    private void ReleaseAssets()
    {
        if (this.ModelObj != null)
        {
            UnityEngine.Object.DestroyObject(this.ModelObj);
        }
        if (this.ModelPrefab != null)
        {
            UnityEngine.Object.DestroyImmediate(this.ModelPrefab, true);
        }
        Resources.UnloadUnusedAssets();
    }
}
