/*
 * Keeps a list of iOS order ids, each with a flag for whether its gold was granted. AddInfo skips
 * ids already present, and SetComplete and IsContainAndNoCheck match by order id. IsAllClear is
 * true when no order is pending, including for an empty list. GetInfo returns the first stored
 * order whatever its state, or null.
 */
using System.Collections.Generic;
using NtUniSdk.Unity3d;

namespace Calratec
{
	public class CPlayerIosOrderMessage
	{
		public CPlayerIosOrderMessage()
		{
			IosList = new List<CIosOrder>();
		}
		
		public void AddInfo( CIosOrder info )
		{
			if(IsContains(info) == false)
			{
				IosList.Add(info);
			}
		}

		public bool IsContains( CIosOrder info )
		{
			for(int i = 0;i < IosList.Count;i++)
			{
				if(IosList[i].OrderId == info.OrderId)
				{
					return true;
				}
 			}
			return false;
		}

		public void SetComplete( string orderid )
		{
			for(int i = 0;i < IosList.Count;i++)
			{
				if(IosList[i].OrderId == orderid && IosList[i].IsGetGold == false)
				{
					IosList[i].IsGetGold = true;
				}
			}
		}

		public bool IsContainAndNoCheck( NtOrderInfo info )
		{
			for(int i = 0;i < IosList.Count;i++)
			{
				if(IosList[i].OrderId == info.orderId && IosList[i].IsGetGold == false)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsAllClear()
		{
			for(int i = 0;i < IosList.Count;i++)
			{
				if(IosList[i].IsGetGold == false)
				{
					return false;
				}
			}
			return true;
		}

		public CIosOrder GetInfo()
		{
			if(IosList.Count == 0)
			{
				return null;
			}
			return IosList[0];
		}

		public List<CIosOrder> IosList;
	}

	public class CIosOrder
	{
		public string OrderId;
		public bool IsGetGold;
	}
}
