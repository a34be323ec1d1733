/*
 * Returns the first premium gift, in configured list order, that the shop log has not marked
 * complete, and caches it in PremiumGiftData_; it returns null when every gift is complete.
 */
using Calratec;

public class CPremiumGiftDataManager : ISingleton<CPremiumGiftDataManager>
{
	private CPremiumGiftData PremiumGiftData_;	 //数据
	
	public CPremiumGiftData GetPremiumGiftData()
	{
		System.Collections.Generic.List<int> List=ISingleton<CPremiumGiftConfig>.Instance().GetPremiumGiftModelList();
		for(int i=0;i<List.Count;i++)
		{
			if(!CGameData.Instance().GetPlayerGameShopLog().GetPremiumGiftComplete(List [i]))
			{
				 PremiumGiftData_=ISingleton<CPremiumGiftConfig>.Instance().GetPremiumGiftByItemID(List[i]);
				 return PremiumGiftData_;
			}
			else 
			{
				continue;
			}
		}

		return null;
	}
}
