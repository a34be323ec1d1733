/*
 * Represents one tower cell in the tower selection grid. SetTowerInfo sets the cell as required,
 * banned or normal, and shows its stars. Select and unselect requests arrive as broadcast messages
 * carrying a tower ID, so every cell hears each one and only the cell whose TowerID matches
 * reacts. The newbie-guide callback goes through the same click handler as a real click. Selection
 * state is shared through CSystemSelectTowerDataManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CTowerItemManager : MonoBehaviour {
	
	public UISprite Tower;
	public UISprite Selected;
	public GameObject Lock;

	public List<GameObject> StarList;
	public UIGrid StarGrid;

	public int TowerID;

	private bool isSelected = false;
	/// <summary>
	/// MustTower marks a cell that starts selected and cannot be unselected. BunTower marks a
	/// locked cell that ignores every selection path.
	/// </summary>
	private bool MustTower = false;
	private bool BunTower = false;

	public bool IsOldTower = false;

	private void OnEnable() {
		Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
		Messenger.AddListener<int>(SetTowerUnSelect, EUIEventType.EN_UI_SELECTTOWER_UPDATETOWER);
		Messenger.AddListener<int>(SetTowerSelected, EUIEventType.EN_UI_SELECTTOWER_SET);
		
		UIEventListener.Get(gameObject).onClick += OnButtonClickCallBack;
	}
	
	private void OnDisable() {
		Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
		Messenger.RemoveListener<int>(SetTowerUnSelect, EUIEventType.EN_UI_SELECTTOWER_UPDATETOWER);
		Messenger.RemoveListener<int>(SetTowerSelected, EUIEventType.EN_UI_SELECTTOWER_SET);
		
		UIEventListener.Get(gameObject).onClick -= OnButtonClickCallBack;
	}
	
	public void SetTowerInfo (SelectTower selectTower) {
		TowerID = selectTower.id;

		Calratec.CTowerData td = Calratec.CGameData.Instance().GetTowerData(TowerID);
		// Without saved data for the tower, the stars are not updated and the grid is not
		// repositioned.
		if (td != null) {
			for (int i = 0; i < StarList.Count; ++i) {
				if (i < td.TowerStar)
					StarList[i].SetActive(true);
				else
					StarList[i].SetActive(false);
			}
			StarGrid.Reposition();
		}

		// A required tower is shown as selected with its own flag sprite, but AddSelectTower is
		// not called here.
		if (selectTower.type == SelectTowerType.MustTower) {
			MustTower = true;
			BunTower = false;
			isSelected = true;
			Selected.gameObject.SetActive(true);
			Lock.SetActive(false);
			Selected.spriteName = "texture_selecttower_MastSelectFlag";
		} else if (selectTower.type == SelectTowerType.BanTower) {
			MustTower = false;
			BunTower = true;
			isSelected = false;
			Selected.gameObject.SetActive(false);
			Lock.SetActive(true);
		} else {
			MustTower = false;
			BunTower = false;
			isSelected = false;
			Selected.gameObject.SetActive(false);
			Lock.SetActive(false);
		}
		Tower.spriteName = "texture_goods_" + TowerID + "_0";
	}
	
	public void OnButtonClickCallBack (GameObject obj) {
		// The sender check lets guide broadcasts for other objects pass through without effect.
		if (obj == gameObject && !BunTower) {
			// While the manager's isCanSelectTower flag is false, clicks on any cell do nothing.
			if (!ISingleton<CSystemSelectTowerDataManager>.Instance().isCanSelectTower)
				return;
			
			// Tower info is broadcast before the selection changes, so info updates even when
			// selection is refused because the list is full.
			Messenger.Broadcast<int, GameObject> (EUIEventType.EN_UI_SELECTTOWER_TOWERINFO, TowerID, obj);
			if (!isSelected) {
				if (!ISingleton<CSystemSelectTowerDataManager>.Instance().isSelectedOver())
					SetTowerSelected(TowerID);
			} else {
				if (!MustTower)
					SetTowerUnSelect(TowerID);
			}	
		}
	}
	
	private void SetTowerSelected(int num) {
		if (num == TowerID && !BunTower) {
			// Each selection clears isCanSelectTower, so no further cell responds to clicks until
			// the flag is set back to true.
			ISingleton<CSystemSelectTowerDataManager>.Instance().isCanSelectTower = false;
			
			ISingleton<CAudioManager>.Instance().PlayAudio("select");
			if (IsOldTower)
				IsOldTower = false;

			isSelected = true;
			Selected.gameObject.SetActive(true);
			// This is the normal selection sprite, as opposed to the required-tower flag set in
			// SetTowerInfo.
			Selected.spriteName = "texture_selecttower_SelectFlag";
			
			ISingleton<CSystemSelectTowerDataManager>.Instance().AddSelectTower(num);
			// The tower sprite object travels with the broadcast so listeners can use the selected
			// icon.
			Messenger.Broadcast<GameObject>(EUIEventType.EN_UI_SELECTTOWER_UPDATESELECTED, Tower.gameObject);
		}
	}
	
	private void SetTowerUnSelect(int num) {
		// There is no MustTower check here, so an unselect message carrying a required tower's ID
		// still clears it; only a direct click is blocked.
		if (num == TowerID && !BunTower) {
			ISingleton<CAudioManager>.Instance().PlayAudio("cancel");
			isSelected = false;
			Selected.gameObject.SetActive(false);
			
			ISingleton<CSystemSelectTowerDataManager>.Instance().RemoveSelectTower(num);
			Messenger.Broadcast(EUIEventType.EN_UI_UNSELECTTOWER_UPDATESELECTED);
		}
	}
}
