/*
 * Tracks which newbie guide steps the player has finished. The constructor seeds one incomplete
 * entry per id from CGuideModelConfig. SetNewbieGuideComplete marks an entry, recomputes
 * IsOverNewbieGuide and saves the progress object held by CGameData. GetNewbieGuideComplete reads
 * a state and appends an incomplete entry for an unseen id. Lookups are linear scans by ID through
 * IsContain.
 */
using System.Collections.Generic;

namespace Calratec
{
	//新手引导进度
	public class CNewbieGuideProgress
	{
		public CNewbieGuideProgress ()
		{
			NewbieGuideList = new List<CNewbieGuide>();

			List<int> newList = ISingleton<CGuideModelConfig>.Instance().GetGuideModelList();
			for(int i = 0;i < newList.Count;i++)
			{
				CNewbieGuide newData = new CNewbieGuide();
				newData.ID = newList[i];
				newData.isComplete = false;
				NewbieGuideList.Add(newData);
			}
		}

		//---------------全部新手引导完成
		public void	CompleteAllNewbieGuide( bool isComplete = true )
		{
			// Rebuilds the list from config instead of editing entries, so ids present only in the
			// old list are dropped.
			NewbieGuideList.Clear();
			List<int> newList = ISingleton<CGuideModelConfig>.Instance().GetGuideModelList();
			for(int i = 0;i < newList.Count;i++)
			{
				CNewbieGuide newData = new CNewbieGuide();
				newData.ID = newList[i];
				newData.isComplete = isComplete;
				NewbieGuideList.Add(newData);
			}
		}
		//--------------- 引导完成
		public void SetNewbieGuideComplete( int id )
		{
			CNewbieGuide newData = IsContain( id );
			if(newData != null)
			{
				newData.isComplete = true;
			}
			else
			{
				newData = new CNewbieGuide();
				newData.ID = id;
				newData.isComplete = true;
				NewbieGuideList.Add(newData);
			}
			
			CheckOverNewbieGuide();//检查是否全部完成

			ISingleton<CGameDataConfig>.Instance().WriteNewbieGuideProgress(CGameData.Instance().GetNewbieGuideProgress());
		}
		//---------------获取引导状态
		public bool GetNewbieGuideComplete( int id )
		{
			// An id of -1 always counts as complete and never touches the list.
			if( id == -1 )
				return true;

			CNewbieGuide newData = IsContain( id );
			if(newData != null)
			{
				return newData.isComplete;
			}

			// An unknown id is appended as incomplete, and this method does not save it.
			newData = new CNewbieGuide();
			newData.ID = id;
			newData.isComplete = false;
			NewbieGuideList.Add(newData);
			return false;
		}
		//---------------新手引导列表
		public List<CNewbieGuide> NewbieGuideList;
		//--------------- 是否含有
		private CNewbieGuide	IsContain( int id )
		{
			for(int i = 0;i < NewbieGuideList.Count;i++)
			{
				if(NewbieGuideList[i].ID == id)
				{
					return NewbieGuideList[i];
				}
			}
			return null;
		}
		//---------------检查是否全部完成
		private void CheckOverNewbieGuide()
		{
			int count = 0;
			for(int i = 0;i < NewbieGuideList.Count;i++)
			{
				if(NewbieGuideList[i].isComplete)
				{
					count++;
				}
			}
			// With an empty list the count 0 equals Count, so the flag turns true; this method
			// only ever raises the flag.
			if(count == NewbieGuideList.Count)
			{
				IsOverNewbieGuide = true;
			}
		}
		//--------------- 是否全部完成
		public bool IsOverNewbieGuide;
	}
	//新手引导
	public class CNewbieGuide
	{
		public int ID;
		//---------------引导状态
		public bool isComplete;
	}
}
