/*
 * Tracks which towers the player picks for the chosen scene and level before it starts. InitData
 * must run first: it creates the must and selected lists and loads the scene data that the other
 * methods read. GetTowerList tags every owned or required tower as normal, must or banned for
 * display. The add and remove methods record picks, and isSelectedOver caps them at the scene's
 * MaxTower. OldTowerList is kept across InitData calls, so an earlier pick list survives a reset.
 */
using System;
using System.Collections.Generic;
using Calratec;
public class CSystemSelectTowerDataManager : ISingleton<CSystemSelectTowerDataManager>
{
	private CPlayerSceneProgress SceneProgress_;
	private CSceneData SceneData_;
	private int SelectScene;
	private int SelectLevel;
	public List<int> MustTowerList;
	public List<int> SelectTowerList;
	public List<int> OldTowerList;
	public bool isCanSelectTower = true;
	public void InitData()
	{
		this.MustTowerList = new List<int>();
		this.SelectTowerList = new List<int>();
		// Only created when missing, so a list saved by SetSelectTowerList stays intact.
		if (this.OldTowerList == null)
		{
			this.OldTowerList = new List<int>();
		}
		this.SceneProgress_ = CGameData.Instance().GetSceneProgress();
		this.SelectScene = CGameData.Instance().GetChoseSceneId();
		this.SelectLevel = CGameData.Instance().GetChoseLevelId();
		// The scene id is built from the chosen scene and level, e.g. scene 2, level 3 gives 2 *
		// 20 + 3 + 1 = 44.
		this.SceneData_ = ISingleton<CSceneDataConfig>.Instance().GetSceneByScenId(this.SelectScene * 20 + this.SelectLevel + 1);
	}
	public CLevelProcess GetLevelProcess()
	{
		return this.SceneProgress_.GetLevelProgress(this.SelectScene, this.SelectLevel);
	}
	/// <summary>
	/// Copies the given ids into OldTowerList and leaves SelectTowerList alone; a null list just
	/// empties OldTowerList.
	/// </summary>
	public void SetSelectTowerList(List<int> list)
	{
		if (this.OldTowerList == null)
		{
			this.OldTowerList = new List<int>();
		}
		else
		{
			this.OldTowerList.Clear();
		}
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				this.OldTowerList.Add(list[i]);
			}
		}
	}
	public void SetMustTowerList(List<int> list)
	{
		// Stores the caller's list itself, so AddMustTower later adds to that same list.
		this.MustTowerList = list;
	}
	public List<SelectTower> GetTowerList()
	{
		List<SelectTower> list = new List<SelectTower>();
		List<int> haveTowerList = CGameData.Instance().GetHaveTowerList();
		for (int i = 0; i < haveTowerList.Count; i++)
		{
			SelectTower selectTower = new SelectTower();
			selectTower.id = haveTowerList[i];
			selectTower.type = SelectTowerType.NormalTower;
			list.Add(selectTower);
		}
		// A required tower the player lacks is appended as a must entry, and an owned one is
		// promoted in place.
		for (int j = 0; j < this.SceneData_.MustTowerList_.Count; j++)
		{
			if (!haveTowerList.Contains(this.SceneData_.MustTowerList_[j]))
			{
				SelectTower selectTower2 = new SelectTower();
				selectTower2.id = this.SceneData_.MustTowerList_[j];
				selectTower2.type = SelectTowerType.MustTower;
				list.Add(selectTower2);
			}
			else
			{
				for (int k = 0; k < list.Count; k++)
				{
					if (this.SceneData_.MustTowerList_[j] == list[k].id)
					{
						list[k].type = SelectTowerType.MustTower;
					}
				}
			}
		}
		for (int l = 0; l < this.SceneData_.BanTowerList_.Count; l++)
		{
			for (int m = 0; m < list.Count; m++)
			{
				// A ban never overrides a must tag, so a tower that is both required and banned
				// stays selectable as must.
				if (this.SceneData_.BanTowerList_[l] == list[m].id && list[m].type != SelectTowerType.MustTower)
				{
					list[m].type = SelectTowerType.BanTower;
				}
			}
		}
		return list;
	}
	public CSceneData GetSceneData()
	{
		return this.SceneData_;
	}
	public int GetSceneNumber()
	{
		return this.SceneData_.SceneID;
	}
	public int GetLevelNumber()
	{
		return this.SceneData_.Level;
	}
	public void AddMustTower(int num)
	{
		if (!this.MustTowerList.Contains(num))
		{
			this.MustTowerList.Add(num);
		}
	}
	public void AddSelectTower(int num)
	{
		if (!this.SelectTowerList.Contains(num))
		{
			this.SelectTowerList.Add(num);
		}
	}
	public void RemoveSelectTower(int num)
	{
		if (this.SelectTowerList.Contains(num))
		{
			this.SelectTowerList.Remove(num);
		}
	}
	public int GetSelectTowerNum()
	{
		return this.MustTowerList.Count + this.SelectTowerList.Count;
	}
	public bool isSelectedOver()
	{
		// Both lists count toward the limit, e.g. 2 must plus 3 selected meets a MaxTower of 5.
		return this.GetSelectTowerNum() >= this.SceneData_.MaxTower;
	}
	public List<int> GetSelectTowerList()
	{
		// Picked towers come first and must towers follow, each id only once.
		List<int> list = new List<int>();
		for (int i = 0; i < this.SelectTowerList.Count; i++)
		{
			if (!list.Contains(this.SelectTowerList[i]))
			{
				list.Add(this.SelectTowerList[i]);
			}
		}
		for (int j = 0; j < this.MustTowerList.Count; j++)
		{
			if (!list.Contains(this.MustTowerList[j]))
			{
				list.Add(this.MustTowerList[j]);
			}
		}
		return list;
	}
}
/// <summary>
/// One entry in the list built by GetTowerList, pairing a tower id with its tag.
/// </summary>
public class SelectTower
{
	public int id;
	public SelectTowerType type;
}
