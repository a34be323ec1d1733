/*
 * Shows the level-up window for the crystal record. It compares the template for the previous
 * level with the current one, then shows either a skill unlock or the reward list for the new
 * level. Showing the rewards also logs them, hands them to the goods info manager, broadcasts a
 * goods change, and writes player and crystal data before sending the game log. The close button
 * and the newbie-guide callback message both close the window through the same handler.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Calratec;

public class CSystemTangSengUpgradeUIManager : CBaseWindow
{
    public GameObject CloseButton;
    public UILabel OldLevel;
    public UILabel NewLevel;
    public UILabel OldSatiety;
    public UILabel NewSatiety;
    public UILabel Property;
    public UILabel Name;
    public GameObject UpgradeRecharge;
    public GameObject UnlockSkill;
    public UIGrid RechargeGrid;
    public GameObject RechargeItem;
    public UISprite SkillIcon;
    public UILabel SkillDesc;

    private void OnEnable()
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("levelup");
        // Lowered while the window is open and set back to 2 in OnDisable.
        CGlobleConfig.LookCamera.depth = 0;
        Messenger.AddListener<GameObject>(OnButtonClickCallback, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallback;

        AnimationStart(false);

        InitTangSengInfo();

        if (ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().Skillid != 0)
        {
            // Skill IDs in the template start at one and the config index starts at zero, so
            // Skillid 3 reads index 2.
            CTangSengSkill TangSengSkill = ISingleton<CTangSengSkillConfig>.Instance().GetTangSengSkillByIndex(ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().Skillid - 1);
            SetUnlockSkill(TangSengSkill);
        }
        else
        {
            SetUpgradeRecharge();
        }
    }

    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();

        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            // During the newbie guide, the close button is registered as the guide target.
            ISingleton<CUIWindowManager>.Instance().AddGuideObj("crystal_upgrade_Button", CloseButton);
        }
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
    }


    private void OnDisable()
    {
        CGlobleConfig.LookCamera.depth = 2;
        Messenger.RemoveListener<GameObject>(OnButtonClickCallback, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallback;
    }

    private void OnButtonClickCallback(GameObject Obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        TweenEnd();
    }

    private void InitTangSengInfo()
    {
        int NowLevel = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.Level;
        // Level already holds the new level, so the old values come from the template one level
        // below.
        CTangSengTemplete OldTangSengTemplete = ISingleton<CTangSengTempleteConfig>.Instance().GetTangSengByLevel(NowLevel - 1);
        CTangSengTemplete NewTangSengTemplete = ISingleton<CTangSengTempleteConfig>.Instance().GetTangSengByLevel(NowLevel);

        OldLevel.text = OldTangSengTemplete.level.ToString();
        NewLevel.text = NewTangSengTemplete.level.ToString();
        OldSatiety.text = OldTangSengTemplete.MaxStrength.ToString();
        NewSatiety.text = NewTangSengTemplete.MaxStrength.ToString();

        Property.text = "1";
    }

    private void SetUpgradeRecharge()
    {
        UpgradeRecharge.SetActive(true);
        UnlockSkill.SetActive(false);
        Name.text = "升级奖励";
        Dictionary<int, int> Recharge = ISingleton<CSystemTangSengDataManager>.Instance().TangSengData_.GetTemplete().Recharge;
        List<CSellGoods> Goods = new List<CSellGoods>();
        List<CGoodsData> GoodsList = new List<CGoodsData>();

        // Goods are recorded only when the spawned item carries the reward item component.
        foreach (KeyValuePair<int, int> Rech in Recharge)
        {
            GameObject Temp = Instantiate(RechargeItem) as GameObject;
            Temp.transform.parent = RechargeGrid.transform;
            Temp.transform.localScale = Vector3.one;
            Temp.SetActive(true);

            CSystemTangSengRechargeItem SystemTangSengRechargeItem = Temp.GetComponent<CSystemTangSengRechargeItem>();

            if (SystemTangSengRechargeItem != null)
            {
                SystemTangSengRechargeItem.InitData(Rech.Key, Rech.Value);

                CGoodsData GoodsInfo = new CGoodsData();
                GoodsInfo.ID = Rech.Key;
                GoodsInfo.Number = Rech.Value;
                GoodsList.Add(GoodsInfo);
            }
        }

        int YuanBao = 0;

        for (int i = 0; i < GoodsList.Count; i++)
        {
            // ID 101 is totalled for the gain log instead of going into the resource list, so
            // rewards {101: 50, 405: 2} give YuanBao 50 and one entry for 405.
            if(GoodsList[i].ID == 101)
            {
                YuanBao += GoodsList[i].Number;
                continue;
            }

            CSellGoods CSellGoodsInfo = new CSellGoods();
            CSellGoodsInfo.item_id = GoodsList[i].ID;
            CSellGoodsInfo.item_num = GoodsList[i].Number;

            Goods.Add(CSellGoodsInfo);
        }

        // The gain log is skipped when there is no ID 101 reward; the resource change log is
        // written with code 20 and the other rewards as JSON.
        if(YuanBao!=0)CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoGainLog("LevelUp", string.Empty, YuanBao);
        CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(20, string.Empty, "[]", 0 , 0,  JsonMapper.ToJson(Goods), string.Empty);

        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList_ = GoodsList;
        ISingleton<CSystemGoodsInfoDataManager>.Instance().GetGoodsList();

        Messenger.Broadcast(ESystemEventType.EN_TANGSENG_GOODS_CHANGE);
        // Asks the grid to lay out the spawned items on its next update.
        RechargeGrid.repositionNow = true;

        // The logs are created above and saved here, and the game log is sent only after player
        // and crystal data are written.
        CGameData.Instance().SaveWriteGameLogData();
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
        ISingleton<CGameDataConfig>.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
        ISingleton<CNetWorkDataManager>.Instance().SendGameLog();
    }

    public void SetUnlockSkill(CTangSengSkill skillData)
    {
        UpgradeRecharge.SetActive(false);
        UnlockSkill.SetActive(true);
        Name.text = "解锁技能";

        // The ID is appended after "30", so ID 2 gives "texture_goods_302" and ID 12 gives
        // "texture_goods_3012".
        SkillIcon.spriteName = "texture_goods_30" + skillData.ID;
        SkillDesc.text = skillData.strDesc2;
    }
}
