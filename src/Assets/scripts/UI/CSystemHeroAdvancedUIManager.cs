/*
 * Shows a tower's upgrade as a before/after pair: SetAdvancedInfo fills two icon-and-star rows and
 * the attack and skill bonus labels from a CTowerData. Enabling plays staggered scale-in tweens on
 * the effect objects, and disabling puts them back at zero scale and hidden. The close handler is
 * hooked up in OnEnable and removed in OnDisable. It plays a click sound, broadcasts
 * EN_UI_GOODSINFO_OVER and deactivates this object, which in turn runs the OnDisable reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSystemHeroAdvancedUIManager : MonoBehaviour
{
    public GameObject CloseBtn;

    public UISprite TowerIcon_1;

    public UISprite TowerIcon_2;

    public List<GameObject> StarList_1;

    public UIGrid StarGrid_1;

    public List<GameObject> StarList_2;

    public UIGrid StarGrid_2;

    public UILabel SkillName;

    public UILabel Attack_1; 

    public UILabel Attack_2;

    public UILabel Attack_3;

    public UILabel Skill_1;

    public UILabel Skill_2;

    public UILabel Skill_3;

    public List<GameObject> EffectList;

    void OnEnable()
    {
        UIEventListener.Get(CloseBtn).onClick += OnButtonClickCallBack;

        for (int i = 0; i < EffectList.Count; i++)
        {
            // The delay grows by 0.2 s per item, so three effects start at 0.3, 0.5 and 0.7 s, and
            // each grows from zero to full scale over 0.5 s.
            CGlobleConfig.AddToweenScale(EffectList[i], Vector3.zero, Vector3.one, 0.5f, i * 0.2f + 0.3f, UITweener.Method.Linear, UITweener.Style.Once);
            EffectList[i].SetActive(true);
        }
    }
    void OnDisable()
    {
        UIEventListener.Get(CloseBtn).onClick -= OnButtonClickCallBack;

        for (int i = 0; i < EffectList.Count; i++)
        {
            // Zero scale here lets the next OnEnable tween start from an invisible state.
            EffectList[i].transform.localScale = Vector3.zero;
            EffectList[i].SetActive(false);
        }
    }

    private void OnButtonClickCallBack(GameObject Obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (Obj == CloseBtn)
        {
            Messenger.Broadcast(EUIEventType.EN_UI_GOODSINFO_OVER);
            gameObject.SetActive(false);
        }
    }

    public void SetAdvancedInfo(Calratec.CTowerData data)
    {
        // Both rows use the same template icon, so only the star count tells the current level
        // from the next one.
        TowerIcon_1.spriteName = "texture_goods_" + data.templeteID + "_0";
        for (int i = 0; i < StarList_1.Count; i++)
        {
            // The first TowerStar stars are shown. With TowerStar 2 and five stars, indices 0 and
            // 1 are lit.
            if (i < data.TowerStar)
            {
                StarList_1[i].SetActive(true);
            }
            else
            {
                StarList_1[i].SetActive(false);
            }
        }
        StarGrid_1.Reposition();

        TowerIcon_2.spriteName = "texture_goods_" + data.templeteID + "_0";
        for (int i = 0; i < StarList_2.Count; i++)
        {
            // The second row lights one more star than the first, so TowerStar 2 shows three here.
            if (i < data.TowerStar + 1)
            {
                StarList_2[i].SetActive(true);
            }
            else
            {
                StarList_2[i].SetActive(false);
            }
        }
        StarGrid_2.Reposition();
        // Template ID 25 gets a different heading from every other template.
        if (data.templeteID == 25)
        {
            SkillName.text = "<攻击>";
        }
        else
        {
            SkillName.text = "<技能>";
        }
        Attack_1.text = data.GetTemplete().AttackDesc_1_ + "：";
        // The current bonus is AttackNumber_ × (TowerStar − 1) and the next is AttackNumber_ ×
        // TowerStar. For example, AttackNumber_ 10 and TowerStar 3 give "+ 20" and "+ 30".
        Attack_2.text = "+ " + data.GetTemplete().AttackNumber_ * (data.TowerStar - 1) + data.GetTemplete().AttackDesc_2_;
        Attack_3.text = "+ " + data.GetTemplete().AttackNumber_ * (data.TowerStar) + data.GetTemplete().AttackDesc_2_;

        // The skill labels follow the same current-versus-next pattern, using SkillNumber_.
        Skill_1.text = data.GetTemplete().SkillDesc_1_ + "：";
        Skill_2.text = "+ " + data.GetTemplete().SkillNumber_ * (data.TowerStar - 1) + data.GetTemplete().SkillDesc_2_;
        Skill_3.text = "+ " + data.GetTemplete().SkillNumber_ * (data.TowerStar) + data.GetTemplete().SkillDesc_2_;
    }
}
