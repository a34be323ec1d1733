/*
 * Reveals each tower from a lottery in turn, reading entries from CSystemGoodsInfoDataManager. On
 * enable, SetInfo plays the spin-in tween. It then either loads the tower model from an asset
 * bundle or shows an illustration, and ShowPanelAndTower reveals the result and marks it complete.
 * A click on a chip-converted entry first plays a shrink tween and shows the chip text; only the
 * next click moves on. ClickClose advances the index and re-enables the object so the next entry
 * is shown. After the last entry it broadcasts the finished event and closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Calratec;
public class CSystemGoodsInfoUiManager : CBaseWindow
{
	public UILabel TitleLabel_ = null;
	public GameObject PanelRoot_ = null;
	//tower
	public GameObject TowerRoot_ = null;
	public UILabel TowerName_ = null;
	public UILabel TowerAttack_ = null;
	public Transform TowerStatus_ = null;
	public UILabel TowerTips_ = null;
    public UISprite TowerUnModel_ = null;
    public GameObject Effect_;

    private UnityEngine.Object towerPrefab_ = null;
	private GameObject towerObj_=null;
	/// <summary>
	/// Set once ShowPanelAndTower finishes; on the last entry, ClickClose closes the window only
	/// when this is true.
	/// </summary>
	private bool IsComplete_ = false;
    private CTowerTemplete templete_ = null;
    /// <summary>
    /// True when the next click should advance or close. Chip entries start false until the shrink
    /// tween ends.
    /// </summary>
    private bool IsClickLottery_ = false;
    /// <summary>
    /// Blocks every click while the shrink tween is running.
    /// </summary>
    private bool IsLotteryTween_ = false;
    private LotteryTower lotteryTower = null;
	void OnEnable()
	{
		UIEventListener.Get(gameObject).onClick+=new UIEventListener.VoidDelegate(OnButtonClickCallBack);
		IsComplete_ = false;
		Effect_.SetActive(true);
		SetInfo();
	}
	
	void OnDisable()
	{
        if (towerObj_ != null)
        {
            GameObject.Destroy(towerObj_);
        }
        if (towerPrefab_ != null)
        {
            // The loaded prefab is an asset, so it is destroyed with allowDestroyingAssets set to
            // true before unused assets are freed.
            UnityEngine.Object.DestroyImmediate(towerPrefab_, true);
        }
        Resources.UnloadUnusedAssets();
		UIEventListener.Get(gameObject).onClick-=new UIEventListener.VoidDelegate(OnButtonClickCallBack);
	}

    /*
     * 点击界面按钮
     */
    void OnButtonClickCallBack(GameObject Obj)
    {
        if (IsLotteryTween_)
        {
            return;
        }
        CAudioManager.Instance().PlayAudio("button");
        if (IsClickLottery_)
        {
            ClickClose();
        }
        else
        {
            if (lotteryTower == null)
            {
                ClickClose();
                return;
            }
            if (lotteryTower.type == ShopLuckDraw.GetDebrisByModel ||
                lotteryTower.type == ShopLuckDraw.GetDebrisByUnModel)
            {
                Effect_.SetActive(false);
                IsLotteryTween_ = true;
                // Shrinks the panel from 1 to 0.85 over 0.5 seconds; when it finishes, the chip
                // text is shown.
                TweenScale tween = CGlobleConfig.AddToweenScale(PanelRoot_, Vector3.one, Vector3.one * 0.85f, 0.5f);
                EventDelegate.Add(tween.onFinished, OnGoodsTweenStartCallBack);
                if (lotteryTower.type == ShopLuckDraw.GetDebrisByModel)
                {
                    if (towerObj_ != null)
                    {
                        towerObj_.transform.position = new Vector3(0f, -1.9f, 0f);
                        towerObj_.transform.localScale = Vector3.one;
                    }
                }
            }
            else
            {
                ClickClose();
            }
        }
    }

    /*
     * 关闭界面
     * 
     */
    private void ClickClose()
    {
        if (CSystemGoodsInfoDataManager.Instance().AddLotterTowerIndex())
        {
            // Disabling then enabling runs OnDisable (destroy model, unsubscribe) and then
            // OnEnable (reset, SetInfo) for the next entry.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
        else
        {
            // On the last entry, a click before the reveal completes does nothing visible, though
            // the index has already moved further.
            if (IsComplete_)
            {
                Messenger.Broadcast(EUIEventType.EN_UI_GOODSINFO_OVER);
                CUIWindowManager.Instance().CloseWindow(windowID_);
            }
        }
    }
	
	private void SetInfo()
	{
        CGlobleConfig.AddToweenScale(PanelRoot_, Vector3.zero, Vector3.one, 1f);
        CGlobleConfig.AddToweenRotation(PanelRoot_, Vector3.zero, new Vector3(0, 720f, 0), 1f);

        lotteryTower = CSystemGoodsInfoDataManager.Instance().GetLotterTower();
		if(lotteryTower ==null)
		{
			return;
		}
        CAudioManager.Instance().PlayAudio("newhero");
        TowerRoot_.SetActive(true);
        TowerUnModel_.gameObject.SetActive(false);
        templete_ = lotteryTower.towerData.GetTemplete();

        if (lotteryTower.type == ShopLuckDraw.GetHero)
        {
            TowerTips_.gameObject.SetActive(false);
            // The third argument is true only when IsDownLoadTower reports the tower as not
            // downloaded.
            if (!CGlobleConfig.IsDownLoadTower(lotteryTower.towerData.templeteID, false))
            {
                CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, true);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, false);
            }
            IsClickLottery_ = true;
        }
        else if (lotteryTower.type == ShopLuckDraw.GetDebrisByModel)
        {
            if (!CGlobleConfig.IsDownLoadTower(lotteryTower.towerData.templeteID, false))
            {
                CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, true);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(templete_.PrefabName_, OnTowerComplete, false);
            }
            IsClickLottery_ = false;
            TowerTips_.gameObject.SetActive(false);
        }
        else if (lotteryTower.type == ShopLuckDraw.GetDebrisByUnModel)
        {
            TowerTips_.gameObject.SetActive(false);
            TowerUnModel_.gameObject.SetActive(true);
            // With no model to load, the illustration sprite is named from the template ID; for
            // example, ID 12 gives "texture_illustrated_tower_12". The reveal coroutine starts
            // here directly.
            TowerUnModel_.spriteName = "texture_illustrated_tower_" + lotteryTower.towerData.templeteID;
            IsClickLottery_ = false;
            StartCoroutine(ShowPanelAndTower());
        }
        TitleLabel_.text = "你获得了一个新英雄";
        TowerName_.text = templete_.StrName_;
        TowerAttack_.text = "攻击：" + templete_.TowerAttackData_.DetailDesc_;

	}

    //抽奖特殊处理开始效果动画
    private void OnGoodsTweenStartCallBack()
    {
        if (lotteryTower == null)
        {
            return;
        }
        if (lotteryTower.type == ShopLuckDraw.GetDebrisByModel)
        {
            TowerTips_.gameObject.SetActive(true);
            TowerTips_.text = "已拥有此英雄，转化为" + lotteryTower.number.ToString() + "个碎片\n碎片可用于英雄进阶";
        }
        else if (lotteryTower.type == ShopLuckDraw.GetDebrisByUnModel)
        {
            TowerTips_.gameObject.SetActive(true);
            TowerTips_.text = "未下载此英雄资源，转化为" + lotteryTower.number.ToString() + "个碎片\n（进入第11关下载资源包）";
        }
        IsClickLottery_ = true;
        IsLotteryTween_ = false;
    }

    //载入英雄，模型
    private void OnTowerComplete(SAssetResult obj, EDownLoadResult result)
	{
		if(obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS )
        {
			// Loads the object named strName plus "_3". The instance is kept hidden until
			// ShowPanelAndTower reveals it. Unload(false) frees the bundle but keeps loaded
			// objects.
			towerPrefab_ = obj.AssetBundleObj.Load(obj.strName+"_3",typeof(GameObject));
			towerObj_ = UnityEngine.Object.Instantiate(towerPrefab_) as GameObject;
			towerObj_.transform.localScale = new Vector3(1.25f,1.25f,1.25f);
			towerObj_.transform.position = new Vector3(0,-2.3f,0);
			CAction action=towerObj_.AddComponent<CAction>();
			obj.AssetBundleObj.Unload(false);
            action.OnMove();
			action.Animation_.wrapMode=WrapMode.Loop;
			SetObjSkillLayer(towerObj_.transform,LayerMask.NameToLayer("layer_look"));
			towerObj_.SetActive(false);
			PanelRoot_.SetActive(true);
			StartCoroutine(ShowPanelAndTower());
        }
        else
        {
			// On failure the panel is still revealed, without a model, so the flow can still
			// complete.
			PanelRoot_.SetActive(true);
			StartCoroutine(ShowPanelAndTower());
        }
    }
	
	private IEnumerator ShowPanelAndTower()
	{
		// WaitForSeconds uses scaled time and does not advance at time scale 0. In that case the
		// reveal is marked complete and the model is shown immediately.
		if(Time.timeScale== 0)
		{
			IsComplete_ = true;
			if(towerObj_ != null)
            {
				towerObj_.SetActive(true);	
			}
		}
        yield return new WaitForSeconds(1f);
        if (towerObj_ != null)
        {
            towerObj_.SetActive(true);
        }
        yield return new WaitForSeconds(0.5f);
        IsComplete_ = true;
        if (CGlobleConfig.IsShowScreenShotInShop)
        {
            yield return StartCoroutine(CSceneShootManager.Instance().CatScreenShoot());
        }
	}
	
	/// <summary>
	/// Recursively sets the layer on every descendant; the parent's own layer is left unchanged.
	/// </summary>
	private void SetObjSkillLayer(Transform parent,int layer)
	{
		for(int i= 0;i<parent.childCount;i++)
		{
			Transform child = parent.GetChild(i);
			child.gameObject.layer = layer;
			SetObjSkillLayer(child,layer);
		}
	}
}
