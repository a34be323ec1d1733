/*
 * Drives one slot of a tower-selection list. SetSelectInfo shows an empty or locked background,
 * and SetTowerInfo shows a tower with its stars and lock mark. Clicking a filled, unlocked slot
 * hides its tower sprite and broadcasts EN_UI_SELECTTOWER_UPDATETOWER with the tower ID.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

public class CSelectTowerItemManager : MonoBehaviour 
{
	public UISprite Bg;
	public UISprite TowerLock;
	public UISprite Tower;
	public List<GameObject> StarList;
	public UIGrid StarGrid;

	/// <summary>
	/// A value of 0 means the slot holds no tower; SetSelectInfo(true) keeps the previous value.
	/// </summary>
	public int towerID;
	private bool isLockTower;

	void OnEnable()
	{
		towerID = 0;
		UIEventListener.Get (gameObject).onClick += OnButtonClickCallBack;
	}

	void OnDisable()
	{
		UIEventListener.Get (gameObject).onClick -= OnButtonClickCallBack;
	}

	public void SetSelectInfo(bool isBgLock)
	{
		Bg.gameObject.SetActive(true);
		if(isBgLock)
		{
			Bg.spriteName = "texture_common_lock";
		}else
		{
			towerID = 0;
			Bg.spriteName = "texture_common_figure_2";
		}
		TowerLock.gameObject.SetActive(false);
		Tower.gameObject.SetActive(false);
	}

	public void SetTowerInfo(int num, bool isMustTower)
	{
		towerID = num;
		isLockTower = isMustTower;
		Tower.gameObject.SetActive(true);
		Tower.spriteName = "texture_goods_" + num + "_0";
		CTowerData towerData=CGameData.Instance().GetTowerData(num);
		if(towerData!=null)
		{
			for(int i=0;i<StarList.Count;i++)
			{
				// The first TowerStar stars are shown; for example, TowerStar 3 turns on indices
				// 0–2. Without tower data the stars are left as they were.
				if(i < towerData.TowerStar)
				{
					StarList[i].SetActive(true);
				}else
				{
					StarList[i].SetActive(false);
				}
			}
			StarGrid.Reposition();
		}
		if(isMustTower)
		{
			TowerLock.gameObject.SetActive(true);
		}else
		{
			TowerLock.gameObject.SetActive(false);
		}
	}

	void OnButtonClickCallBack(GameObject obj)
	{
		if(obj == gameObject)
		{
			if(towerID > 0 && !isLockTower)
			{
				Tower.gameObject.SetActive(false);
				Messenger.Broadcast<int> (EUIEventType.EN_UI_SELECTTOWER_UPDATETOWER, towerID);
			}
		}
	}
}
