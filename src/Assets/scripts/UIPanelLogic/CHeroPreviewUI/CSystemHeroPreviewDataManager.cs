/*
 * Holds the hero list shown in the preview, the hero picked from it, and the rule that turns a
 * hero's ownership, stars and shard count into a preview state.
 */
using System.Collections.Generic;
using Calratec;
public class CSystemHeroPreviewDataManager : ISingleton<CSystemHeroPreviewDataManager>
{
    public List<CTowerData> HeroList = new List<CTowerData>();
    public bool IsHeroPreview = true;
    /// <summary>
    /// Starts as an empty object, so GetSelectHero returns non-null before any selection is made.
    /// </summary>
    CTowerData SelectHero = new CTowerData();

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        // Stores a reference to the game's list, not a copy.
        HeroList = CGameData.Instance().TowerList_;
    }

    /// <summary>
    /// 设置选择的英雄数据
    /// </summary>
    public void SetSelectHero(CTowerData data, bool isHeroPreview = true)
    {
        SelectHero = data;
        IsHeroPreview = isHeroPreview;
    }

    /// <summary>
    /// 获取选择的英雄数据
    /// </summary>
    public CTowerData GetSelectHero()
    {
        return SelectHero;
    }

    /// <summary>
    /// 获取英雄的预览状态
    /// </summary>
    public HeroPreviewState GetHeroState(CTowerData heroData)
    {
        HeroPreviewState state = HeroPreviewState.None;
        if (heroData.IsHave_) //英雄存在
        {
            // A hero at 5 stars stays Possess whatever its shard count.
            if (heroData.TowerStar < 5 && heroData.ChipNumber_ >= CGlobleConfig.GetHeroDebrisMax(heroData.TowerStar)) //可以升星
            {
                state = HeroPreviewState.Advanced;
            }
            else
                state = HeroPreviewState.Possess;
        }
        else //英雄不存在
        {
            // With zero shards the hero is UnKnown even if NeedChipNum_ is 0. Every path assigns a
            // state, so None is never returned.
            if (heroData.ChipNumber_ > 0 && heroData.ChipNumber_ >= heroData.NeedChipNum_) //碎片条件满足
            {
                state = HeroPreviewState.Compose;
            }
            else if (heroData.ChipNumber_ > 0 && heroData.ChipNumber_ < heroData.NeedChipNum_) //碎片存在条件不满足
            {
                state = HeroPreviewState.Collect;
            }
            else //碎片为0
            {
                state = HeroPreviewState.UnKnown;
            }
        }
        return state;
    }
}
