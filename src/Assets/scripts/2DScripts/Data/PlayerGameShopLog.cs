/*
 * Records the player's shop state: purchase counts, buy flags for two limited-shop lists, received
 * states for novice rewards and premium gifts, one-shot boolean flags and timing values. The
 * constructor seeds the reward and gift lists from their configs with nothing received. The
 * Set...Complete methods mark an id, raise the matching all-received flag and save the log object
 * held by CGameData. The Get...Complete methods read a state and append an unreceived entry for an
 * unseen id. Every lookup is a linear scan by id.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
	public class CPlayerGameShopLog
	{
		public CPlayerGameShopLog()
		{
			GetShopList = new List<CShopLog>();
			GetLimitAutoList = new List<CLimitLog>();
			GetLimitRefreshList = new List<CLimitLog>();
			GetNovicesRewardList = new List<CNovicesRewardLog>();
			GetPremiumGiftList = new List<CPremiumGiftLog>();
			// Parsed from a fixed literal using the current culture's rules; LastGetDateTime is
			// left at default(DateTime).
			GameStartDateTime = System.DateTime.Parse("2015-4-2 00:00:00");;
			NowDateTime = System.DateTime.Now;

			List<int> newRepList = ISingleton<CNovicesRewardConfig>.Instance().GetNovicesRewardModelList();
			for(int i = 0;i < newRepList.Count;i++)
			{
				CNovicesRewardLog newLog = new CNovicesRewardLog();
				newLog.id = newRepList[i];
				newLog.isReceive = false;
				GetNovicesRewardList.Add(newLog);
				// Only the first configured reward sets the timer, to its WaitTime times 60, so a
				// WaitTime of 5 gives 300. If the config list is empty or the lookup returns null,
				// NovicesRewardTime stays 0.
				if(i == 0)
				{
					CNovicesRewardData info = ISingleton<CNovicesRewardConfig>.Instance().GetNovicesRewardByItemID(newRepList[i]);
					if(info != null)
					{
						NovicesRewardTime = info.WaitTime*60;
					}
				}
			}

			List<int> newLimList = ISingleton<CPremiumGiftConfig>.Instance().GetPremiumGiftModelList();
			for(int i = 0;i < newLimList.Count;i++)
			{
				CPremiumGiftLog newLog = new CPremiumGiftLog();
				newLog.id = newLimList[i];
				newLog.isReceive = false;
				GetPremiumGiftList.Add(newLog);
			}
			
			// The field initializer has already created the dictionary. Add throws if a key
			// already exists, so these three keys start at 0 exactly once.
			RewardPosition.Add("0", 0);
			RewardPosition.Add("1", 0);
			RewardPosition.Add("2", 0);
		}
		
		public bool IsBuyOneFood
		{
			get{ return (bool)IsBuyOneFood_; } 
			set { IsBuyOneFood_ = value; }
		}
		private ObscuredBool IsBuyOneFood_ = false;
		
		public bool IsBuyTenFood
		{
			get{ return (bool)IsBuyTenFood_; } 
			set { IsBuyTenFood_ = value; }
		}
		private ObscuredBool IsBuyTenFood_ = false;
		
		public bool IsRecharge
		{
			get{ return (bool)IsRecharge_; } 
			set { IsRecharge_ = value; }
		}
		private ObscuredBool IsRecharge_ = false;
		
		public bool IsReceiveRecharge
		{
			get{ return (bool)IsReceiveRecharge_; } 
			set { IsReceiveRecharge_ = value; }
		}
		private ObscuredBool IsReceiveRecharge_ = false;
		
		public bool IsNovicesReward
		{
			get{ return (bool)IsNovicesReward_; } 
			set { IsNovicesReward_ = value; }
		}
		private ObscuredBool IsNovicesReward_ = false;
		
		public bool IsPremiumGift
		{
			get{ return (bool)IsPremiumGift_; } 
			set { IsPremiumGift_ = value; }
		}
		private ObscuredBool IsPremiumGift_ = false;
		
		public float NovicesRewardTime
		{
			get{ return (float)NovicesRewardTime_; } 
			set { NovicesRewardTime_ = value; }
		}
		private ObscuredFloat NovicesRewardTime_ = 0;
		
		public int ShopLimitAutoID
		{
			get{ return (int)ShopLimitAutoID_; } 
			set { ShopLimitAutoID_ = value; }
		}
		private ObscuredInt ShopLimitAutoID_ = 0;
		
		public int ShopLimitRefreshID
		{
			get{ return (int)ShopLimitRefreshID_; } 
			set { ShopLimitRefreshID_ = value; }
		}
		private ObscuredInt ShopLimitRefreshID_ = 0;
		
		//限时商店的购买列表
		public List<CLimitLog> GetLimitAutoList;
		/// <summary>
		/// Same entry type as GetLimitAutoList; every limit method picks between the two lists by
		/// its isAuto argument.
		/// </summary>
		public List<CLimitLog> GetLimitRefreshList;
		
		//商店的购买列表
		public List<CShopLog> GetShopList;
		
		//新手礼包领取
		public List<CNovicesRewardLog> GetNovicesRewardList;
		
		//豪华礼包领取
		public List<CPremiumGiftLog> GetPremiumGiftList;

		//游戏登录时间
		public DateTime GameStartDateTime;
		
		//现在时间
		public DateTime NowDateTime;
		
		//上次计算离线奖励的时间
		public DateTime LastGetDateTime;
		
		public Dictionary<string,int> RewardPosition = new Dictionary<string,int>();
		
		/// <summary>
		/// Upsert: sets isBuy on the existing entry for id in the chosen list, or appends a new
		/// entry. When only this method adds entries, each id appears once per list.
		/// </summary>
		public void AddLimit( bool isAuto, int id, bool isBuy )
		{
			if(isAuto)
			{
				int contain = LimitContain(isAuto,id);
				if(contain > -1)
				{
					GetLimitAutoList[contain].isBuy = isBuy;
				}
				else
				{
					CLimitLog newLimit = new CLimitLog();
					newLimit.id = id;
					newLimit.isBuy = isBuy;
					GetLimitAutoList.Add(newLimit);
				}
			}
			else
			{
				int contain = LimitContain(isAuto,id);
				if(contain > -1)
				{
					GetLimitRefreshList[contain].isBuy = isBuy;
				}
				else
				{
					CLimitLog newLimit = new CLimitLog();
					newLimit.id = id;
					newLimit.isBuy = isBuy;
					GetLimitRefreshList.Add(newLimit);
				}
			}
		}

		/// <summary>
		/// Returns false both for an id never added and for one stored with isBuy false.
		/// </summary>
		public bool GetLimit( bool isAuto, int id )
		{
			if(isAuto)
			{
				for(int i = 0;i < GetLimitAutoList.Count;i++)
				{
					if(GetLimitAutoList[i].id == id)
					{
						return GetLimitAutoList[i].isBuy;
					}
				}
			}
			else
			{
				for(int i = 0;i < GetLimitRefreshList.Count;i++)
				{
					if(GetLimitRefreshList[i].id == id)
					{
						return GetLimitRefreshList[i].isBuy;
					}
				}
			}
			return false;
		}

		public void ClearLimit( bool isAuto )
		{
			if(isAuto)
			{
				GetLimitAutoList.Clear();
			}
			else
			{
				GetLimitRefreshList.Clear();
			}
		}

		/// <summary>
		/// Returns the index of the first matching entry in the chosen list, or -1 when absent.
		/// </summary>
		private int LimitContain( bool isAuto, int id )
		{
			if(isAuto)
			{
				for(int i = 0;i < GetLimitAutoList.Count;i++)
				{
					if(GetLimitAutoList[i].id == id)
					{
						return i;
					}
				}
				return -1;
			}
			for(int i = 0;i < GetLimitRefreshList.Count;i++)
			{
				if(GetLimitRefreshList[i].id == id)
				{
					return i;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Adds to a running count: AddShop(7) then AddShop(7, 3) leaves id 7 with number 4. A
		/// negative number lowers the count.
		/// </summary>
		public void AddShop( int id, int number = 1 )
		{
			int contain = Contain(id);
			if(contain > -1)
			{
				GetShopList[contain].number+=number;
			}
			else
			{
				CShopLog newShop = new CShopLog();
				newShop.id = id;
				newShop.number = number;
				GetShopList.Add(newShop);
			}
		}
		
		/// <summary>
		/// Returns -1 for an id with no entry, so a stored count of 0 and a missing id give
		/// different results.
		/// </summary>
		public int GetShop( int id )
		{
			for(int i = 0;i < GetShopList.Count;i++)
			{
				if(GetShopList[i].id == id)
				{
					return GetShopList[i].number;
				}
			}
			return -1;
		}
		
		private int Contain( int id )
		{
			for(int i = 0;i < GetShopList.Count;i++)
			{
				if(GetShopList[i].id == id)
				{
					return i;
				}
			}
			return -1;
		}
		
		//-----------------进度
		public void SetNovicesRewardComplete( int id )
		{
			// Marks the id received, appending it if unseen. It then recomputes IsNovicesReward
			// and writes the shop log held by CGameData through CGameDataConfig.
			CNovicesRewardLog newNov = IsContain( id );
			if(newNov != null)
			{
				newNov.isReceive = true;
			}
			else
			{
				newNov = new CNovicesRewardLog();
				newNov.id = id;
				newNov.isReceive = true;
				GetNovicesRewardList.Add(newNov);
			}
			
			CheckOverNovicesReward();
			ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
		}
		//---------------获取进度状态
		public bool GetNovicesRewardComplete( int id )
		{
			CNovicesRewardLog newNov = IsContain( id );
			if(newNov != null)
			{
				return newNov.isReceive;
			}
			
			// An unseen id is appended as unreceived, and this method does not save it.
			newNov = new CNovicesRewardLog();
			newNov.id = id;
			newNov.isReceive = false;
			GetNovicesRewardList.Add(newNov);
			return false;
		}
		
		private CNovicesRewardLog IsContain( int id )
		{
			for(int i = 0;i < GetNovicesRewardList.Count;i++)
			{
				if(GetNovicesRewardList[i].id == id)
				{
					return GetNovicesRewardList[i];
				}
			}
			return null;
		}
		
		//-----------------检查是否全部完成
		private void CheckOverNovicesReward()
		{
			int count = 0;
			for(int i = 0;i < GetNovicesRewardList.Count;i++)
			{
				if(GetNovicesRewardList[i].isReceive)
				{
					count++;
				}
			}
			// With an empty list the count 0 equals Count, so the flag turns true; this method
			// only ever raises it.
			if(count == GetNovicesRewardList.Count)
			{
				IsNovicesReward_ = true;
			}
		}
		
		//-----------------进度
		public void SetPremiumGiftComplete( int id )
		{
			// Same flow as SetNovicesRewardComplete, applied to the premium gift list and
			// IsPremiumGift.
			CPremiumGiftLog newNov = IsPremiumGiftContain( id );
			if(newNov != null)
			{
				newNov.isReceive = true;
			}
			else
			{
				newNov = new CPremiumGiftLog();
				newNov.id = id;
				newNov.isReceive = true;
				GetPremiumGiftList.Add(newNov);
			}
			
			CheckOverPremiumGift();
			ISingleton<CGameDataConfig>.Instance().WritePlayerGameShopLog(CGameData.Instance().GetPlayerGameShopLog());
		}
		//--------------获取进度状态
		public bool GetPremiumGiftComplete( int id )
		{
			CPremiumGiftLog newNov = IsPremiumGiftContain( id );
			if(newNov != null)
			{
				return newNov.isReceive;
			}
			
			newNov = new CPremiumGiftLog();
			newNov.id = id;
			newNov.isReceive = false;
			GetPremiumGiftList.Add(newNov);
			return false;
		}
		
		private CPremiumGiftLog IsPremiumGiftContain( int id )
		{
			for(int i = 0;i < GetPremiumGiftList.Count;i++)
			{
				if(GetPremiumGiftList[i].id == id)
				{
					return GetPremiumGiftList[i];
				}
			}
			return null;
		}
		
		public void ResetPremiumGift()
		{
			// Clears every entry's received state, but leaves IsPremiumGift as it was and does not
			// save.
			for(int i = 0;i < GetPremiumGiftList.Count;i++)
			{
				GetPremiumGiftList[i].isReceive = false;
			}
		}
		//-- ------------检查是否全部完成
		private void CheckOverPremiumGift()
		{
			int count = 0;
			for(int i = 0;i < GetPremiumGiftList.Count;i++)
			{
				if(GetPremiumGiftList[i].isReceive)
				{
					count++;
				}
			}
			if(count == GetPremiumGiftList.Count)
			{
				// As with the novice check, an empty gift list also raises this flag.
				IsPremiumGift = true;
			}
		}
	}
	
	/// <summary>
	/// One purchase counter per shop item id, kept by AddShop.
	/// </summary>
	public class CShopLog
	{
		public int id;
		public int number;
	}
	
	/// <summary>
	/// One buy flag per limited item id, used by both limit lists.
	/// </summary>
	public class CLimitLog
	{
		public int id;
		public bool isBuy;
	}
	
	public class CNovicesRewardLog
	{
		public int id;
		public bool isReceive;
	}
	
	public class CPremiumGiftLog
	{
		public int id;
		public bool isReceive;
	}
}
