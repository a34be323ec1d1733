/*
 * Shows a tower's detail panel: its name, its element with the crystal bonus percentage for that
 * element, the owned star count and the attack and first skill text.
 */
using UnityEngine;
using System.Collections.Generic;

using Calratec;

public class CTowerInfoManager : MonoBehaviour {
	
	public UILabel ModelName;
	public UILabel TowerElement;
	
	public List<GameObject> StarList;

	public UILabel TowerAttack;
	public UILabel TowerSkill;

	public CTowerInfoManager () {}

	public void IntiInfo (CTowerTemplete towerTemplete) {
		ModelName.text = towerTemplete.StrName_;
		// Each element reads its bonus from crystal data by index: metal 0, wood 1, earth 2, water
		// 3, fire 4 and immortal 5. Any other attribute shows the label with no bonus.
		if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_JIN)
			TowerElement.text = "五行：金（+" + CGameData.Instance().GetCrystalData().GetPropertyAdd(0) + "%）";
		else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_MU)
			TowerElement.text = "五行：木（+" + CGameData.Instance().GetCrystalData().GetPropertyAdd(1) + "%）";
		else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_TU)
			TowerElement.text = "五行：土（+" + CGameData.Instance().GetCrystalData().GetPropertyAdd(2) + "%）";
		else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_SHUI)
			TowerElement.text = "五行：水（+" + CGameData.Instance().GetCrystalData().GetPropertyAdd(3) + "%）";
		else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_HUO)
			TowerElement.text = "五行：火（+" + CGameData.Instance().GetCrystalData().GetPropertyAdd(4) + "%）";
		else if (towerTemplete.Attribute_ == EAttackAttribute.EN_ATTRIBUTE_XIAN)
			TowerElement.text = "五行：仙（+" + CGameData.Instance().GetCrystalData().GetPropertyAdd(5) + "%）";
		else
			TowerElement.text = "五行：无";

		CTowerData td = CGameData.Instance().GetTowerData(towerTemplete.ID_);
		// When the player has no data for this tower, the star objects keep their previous state
		// instead of being cleared.
		if (td != null) {
			for (int i = 0; i < StarList.Count; ++i) {
				// Star i is lit when i is less than TowerStar; for example, 3 stars with 5 slots
				// light indices 0 to 2.
				if (i < td.TowerStar)
					StarList[i].SetActive(true);
				else
					StarList[i].SetActive(false);
			}	
		}
		TowerAttack.text = "伤害：" + towerTemplete.TowerAttackData_.DetailDesc_;
		// Only the first skill is shown, so the template must have at least one skill.
		TowerSkill.text = towerTemplete.SkillList_[0].strName_ + "：" + towerTemplete.SkillList_[0].strDesc_;
	}
}
