/*
 * Shows the hero preview window. On enable it reloads the hero list from game data and clones one
 * tile per hero under the grid. It then classifies each hero, renames its tile as a sort key,
 * fills the tile and repositions the grid. A goods-info-over message repeats that last step on the
 * existing tiles. The close button starts the closing tween, and the window closes only when the
 * tween ends.
 */
using System.Collections.Generic;
using Calratec;
using UnityEngine;

public class CSystemHeroPreviewUIManager : CBaseWindow
{   
    public GameObject CloseButton;  
    public UIPanel HeroListPanel;
    public UIGrid HeroListGrid;
    public GameObject HeroItem;
    SpringPanel SpringPanelTop;

    /// <summary>
    /// Keyed by the hero object itself, so each hero in the list must be distinct; Dictionary.Add
    /// throws on a repeated key.
    /// </summary>
    Dictionary<CTowerData, CSystemHeroItem> HeroItemList_ = new Dictionary<CTowerData, CSystemHeroItem>();

    /// <summary>
    /// 监听
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener(OnUpdateHeroInfo, EUIEventType.EN_UI_GOODSINFO_OVER);
        //按钮事件
        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;
 

        SpringPanelTop = HeroListPanel.GetComponent<SpringPanel>();
        if (SpringPanelTop == null)
        {
            SpringPanelTop = HeroListPanel.gameObject.AddComponent<SpringPanel>();
        }

        // The list must be loaded before tiles are cloned from it, and the tiles must exist before
        // InitHeroItem fills them.
        CSystemHeroPreviewDataManager.Instance().InitData();
        InitHeroData();
        InitHeroItem();
        AnimationStart(false);
        
    }

    /// <summary>
    /// 取消
    /// </summary>
    void OnDisable()
    {
        Messenger.RemoveListener(OnUpdateHeroInfo, EUIEventType.EN_UI_GOODSINFO_OVER);
        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;
    }

    void Start()
    {
        // One above the window's own panel, so the list draws on top of it.
        HeroListPanel.depth = gameObject.GetComponent<UIPanel>().depth + 1;
    }

    /// <summary>
    /// 点击返回
    /// </summary>
    void OnButtonClickCallBack(GameObject obj)
    {
        if (obj == CloseButton)
        {
            TweenEnd();
        }
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_HEROPREVIEW_PANEL, true);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitHeroData()
    {
        List<CTowerData> ls = CSystemHeroPreviewDataManager.Instance().HeroList;
        if (ls != null)
        {
            for (int i = 0; i < ls.Count; i++)
            {
                GameObject tmpObj = Instantiate(HeroItem) as GameObject;
                // Setting parent keeps the world transform, so scale and position are reset to sit
                // at the grid origin.
                tmpObj.transform.parent = HeroListGrid.transform;
                tmpObj.transform.localScale = Vector3.one;
                tmpObj.transform.localPosition = Vector3.zero;
                tmpObj.SetActive(true);
                CSystemHeroItem item = tmpObj.GetComponent<CSystemHeroItem>();
                if (item != null)
                {
                    // A clone without CSystemHeroItem stays in the grid but is never filled.
                    HeroItemList_.Add(ls[i], item);
                }
            }
        }
    }

    /// <summary>
    /// 初始化英雄
    /// </summary>
    public void InitHeroItem()
    {
        foreach (KeyValuePair<CTowerData, CSystemHeroItem> kv in HeroItemList_)
        {
            //排序名 状态+进度+id
            HeroPreviewState state = CSystemHeroPreviewDataManager.Instance().GetHeroState(kv.Key);
            int tmp = 0;
            if (state == HeroPreviewState.Collect)
            {
                float tmpF = ((kv.Key.ChipNumber_ * 1.0f) / kv.Key.NeedChipNum_) * 100;
                if (tmpF > 100)
                {
                    tmpF = 100;
                }
                // The remaining percent is truncated; for example, 3 of 7 shards gives 42.857,
                // which becomes 42, so tmp is 58.
                tmp = 100 - (int)tmpF;
            }
            if(kv.Value!=null)
            {
                // The name is the state number, then the three-digit remaining percent, then the
                // two-digit template id; a Collect hero with tmp 58 and id 7 ends in "05807".
                kv.Value.name = ((int)state).ToString() + tmp.ToString().PadLeft(3, '0') + kv.Key.templeteID.ToString().PadLeft(2, '0');
                kv.Value.InitData(kv.Key, state);
            }
           
        }
        HeroListGrid.Reposition();

        //新手引导
        if(!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
        {
            // While the guide is unfinished, the grid's first child is registered as a guide
            // target only if it is in the Compose state.
            UIGrid grid = HeroListGrid.GetComponent<UIGrid>();
            if(grid!=null)
            {
                Transform trs = grid.GetChild(0);
                if (trs != null)
                {
                    CSystemHeroItem item = trs.gameObject.GetComponent<CSystemHeroItem>();
                    if (item != null && item.HeroState_ ==  HeroPreviewState.Compose)  //可合成
                    {
                        CUIWindowManager.Instance().AddGuideObj("heropreview_100008", item.gameObject);
                    }
                }
            }
        }
    }


    void OnUpdateHeroInfo()
    {
        // Re-runs classification and filling on the existing tiles without cloning new ones.
        InitHeroItem();
    }
}
