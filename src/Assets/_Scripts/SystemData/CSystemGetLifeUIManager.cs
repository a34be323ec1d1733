/*
 * Runs the revive offer shown when a battle is about to be lost. The close button gives up and
 * fails the battle. The recover button needs a remaining revive and 500 diamonds; without enough
 * diamonds it offers the shop instead. In normal and fort scenes a revive clears every enemy,
 * rolls the wave counter back, refills the crystal and closes at once. Other scene types instead
 * extend the time limit after a one-second display. IsOpenRecoverPanel_ on CGameSceneControl is
 * cleared on every path that closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Calratec;
using CodeStage.AntiCheat.ObscuredTypes;

public class CSystemGetLifeUIManager : CBaseWindow
{
    public GameObject CloseButton_ = null;
    public GameObject RecoverButton_ = null;
    public UILabel PriceLabel;
    public GameObject PriceType;
    public UISprite FuHuoLabel_;
    public Transform[] ShiZhongArray;

    void Start()
    {
        AnimationStart(false);
    }

    void OnEnable()
    {
        // The shown price is fixed at 500, the same amount checked and charged in ButtonCallBack.
        PriceLabel.text = "500";
        PriceType.SetActive(true);
        SHowFuhuolabel();
        UIEventListener.Get(CloseButton_).onClick += new UIEventListener.VoidDelegate(ButtonCallBack);
        UIEventListener.Get(RecoverButton_).onClick += new UIEventListener.VoidDelegate(ButtonCallBack);
        UIEventListener.Get(CloseButton_).onPress += new UIEventListener.BoolDelegate(OnButtonPress);
        UIEventListener.Get(RecoverButton_).onPress += new UIEventListener.BoolDelegate(OnButtonPress);
    }

    void OnDisable()
    {
        UIEventListener.Get(CloseButton_).onPress -= new UIEventListener.BoolDelegate(OnButtonPress);
        UIEventListener.Get(RecoverButton_).onPress -= new UIEventListener.BoolDelegate(OnButtonPress);
        UIEventListener.Get(CloseButton_).onClick -= new UIEventListener.VoidDelegate(ButtonCallBack);
        UIEventListener.Get(RecoverButton_).onClick -= new UIEventListener.VoidDelegate(ButtonCallBack);
    }

    private void SHowFuhuolabel()
    {
        // The sprite name is built from the remaining revive count; for example, 2 revives give
        // "texture_font_y2".
        FuHuoLabel_.spriteName = "texture_font_y" + CGameSceneControl.Instance().GetRecoverNum();
    }

    private void OnButtonPress(GameObject obj, bool press)
    {
        CGlobleConfig.OnPressHandleEvent(obj, press);
    }
    /// <summary>
    /// Both buttons share this handler and are told apart by reference.
    /// </summary>
    void ButtonCallBack(GameObject button)
    {
        if (button == CloseButton_)
        {
            CGameSceneControl.Instance().IsOpenRecoverPanel_ = false;
            CUIWindowManager.Instance().CloseWindow(windowID_);
            CGameSceneControl.Instance().FailBattle();
        }
        else if (button == RecoverButton_)
        {
            // With no revives left the click does nothing, and the window stays open.
            if (CGameSceneControl.Instance().GetRecoverNum() <= 0)
            {
                return;
            }

            if (CGameData.Instance().GetAllDiamond() >= 500)
            {
                // The time scale is restored before Recover, so the one-second WaitForSeconds in
                // Tween can elapse.
                Time.timeScale = 1.0f;

                // CoustDiamond returns the free part of the 500 spent, and the rest is logged as
                // paid. For example, a return of 200 logs 300 paid and 200 free.
                int GetFreeYuanBao = CGameData.Instance().CoustDiamond(500);
                CGameSceneControl.Instance().BattleData.AddCostYuanBao(500 - GetFreeYuanBao);

                CGameSceneControl.Instance().BattleData.AddCostFreeYuanBao(GetFreeYuanBao);

                Recover();
            }
            else
            {
                CSimpleDialog Dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                Dialog.ShowDialog("钻石不足,是否购买？", "提示");
                Dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                Dialog.delegate_ = OnDialogGoldClickHandleEvent;
                Dialog.DestoryOnClick(true);
            }
        }
    }

    private void OnDialogGoldClickHandleEvent(int index)   //是否花费钻石进入商店
    {
        // Index 1 is the dialog's confirming button, which opens the shop with argument 2. Any
        // other index only lets the dialog close.
        if (index == 1)
        {
            CSystemShopDataManager.Instance().EnterShop(2);
            Logger.i("进入商城界面");  
        }
    }
    private void Recover()
    {
        // Only these two scene types reset the wave. The rest fall to the time-extension branch.
        if (CGameSceneControl.Instance().SceneData_.SceneType == ESceneType.EN_SCENE_NORMAL || CGameSceneControl.Instance().SceneData_.SceneType == ESceneType.EN_SCENE_FORTMODE)
        {
            CGameSceneControl.Instance().IsOpenRecoverPanel_ = false;
            CGameSceneControl.Instance().DeleteRecoverNum();
            KillLevel();
            // The enemy manager is set to the current wave, and then iWave is decremented.
            CGameSceneControl.Instance().SceneObj_.gameObject.GetComponent<CEnemyManager>().SetWave(CGameSceneControl.Instance().iWave);
            CGameSceneControl.Instance().iWave -= 1;
            CSceneDataManager.Instance().CrystalAction_.InitObj();
            CBuffData Data = new CBuffData();
            Data.Type_ = EBuffType.Continue;
            Data.RangeType_ = EBuffRangeType.Group;
            Data.BCKind_ = EBuffContinueKind.None;
            Data.ContinueTime_ = (ObscuredFloat)5.0f;
            // The buff action is built on the crystal with a 5-second continuous group buff, and
            // it is not kept in a field.
            CBuffAction BuffAction = new CBuffAction("prefab_Effect_GuanYin_Skill1_attack", Data, CSceneDataManager.Instance().CrystalAction_.Obj, Vector3.zero, Vector3.zero);
            CSceneDataManager.Instance().CrystalAction_.AddHp(10);
            CSceneDataManager.Instance().CrystalAction_.CrystalAction_.OnIdle(1);
            CSystemBattlenDataManager.Instance().ResumeSpeed();
            CUIWindowManager.Instance().CloseWindow(this.windowID_);
        }
        else
        {
            CGameSceneControl.Instance().DeleteRecoverNum();
            // Hides the recover button's parent and shows every ShiZhongArray object while the
            // coroutine waits.
            RecoverButton_.transform.parent.gameObject.SetActive(false);
            for (int i = 0; i < ShiZhongArray.Length; i++)
            {
                ShiZhongArray[i].gameObject.SetActive(true);
            }
            StartCoroutine(Tween());
        }
    }

    IEnumerator Tween()
    {
        yield return new WaitForSeconds(1.0f);
        CSystemBattlenDataManager.Instance().ResumeSpeed();
        // After this, Time.time - fStartTime_ equals LimitTime_ - 20. For example, with a limit of
        // 120 at Time.time 300, fStartTime_ becomes 200 and 100 seconds count as elapsed.
        CGameSceneControl.Instance().fStartTime_ = Time.time - CGameSceneControl.Instance().SceneData_.LimitTime_ + 20;
        CUIWindowManager.Instance().CloseWindow(this.windowID_);
        CGameSceneControl.Instance().IsOpenRecoverPanel_ = false;
    }

    /// <summary>
    /// Calls DestroyEnemy on every entry of the enemy action list.
    /// </summary>
    public void KillLevel()
    {
        List<CEnemyAction> AIList = CObjectDataManager.Instance().GetEnemyAcitonList();
        for (int i = 0; i < AIList.Count; i++)
        {
            AIList[i].DestroyEnemy();      
        }
    }
}
