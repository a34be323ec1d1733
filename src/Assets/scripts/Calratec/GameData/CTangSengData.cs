/*
 * Keeps the TangSeng character's progression state: level, experience, strength, a recovery
 * countdown, property points, owned towers, skill unlocks and the feeding goods inventory.
 * Strength is digested into experience over time, either one unit per countdown expiry in
 * UpdateRecoverTime or in bulk from the wall-clock time since DataTime in ResetStrength. Upgrade
 * then turns experience into levels, loading each level's CTangSengTemplete through InitTemplete.
 * The constructor leaves the template null, so InitTemplete must run before UseGoods, AddStrength,
 * IsMaxStrength, IsHaveCanUpgrade or UpdateRecoverTime read it. State changes are logged through
 * CGameData and announced with Messenger broadcasts.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

using System;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
	public class CTangSengData
	{
		/// <summary>
		/// Starts a new character at level 1 with no experience or strength, a full recovery
		/// countdown and one property point. It also creates three starting goods: ID 201 with 3
		/// units, and IDs 202 and 203 with none.
		/// </summary>
		public CTangSengData(){
			LastLevel=1;
			Level=1;
			Exp=0;
			BuyStengthNumber=0;
			Strength=0;
			// DataTime is stored as a string in the current culture's format and read back with
			// DateTime.Parse in ResetStrength and IsHaveCanUpgrade.
			DataTime=DateTime.Now.ToString();
			RecoverTime_=(int)CGlobleConfig.MaxEatTime;
			PropertyCount=1;
			TowerList=new List<int>();
			GoodsList=new List<CGoodsData>();
			CGoodsData badoucichang=new CGoodsData();
			badoucichang.ID=201;
			badoucichang.Number=3;
			badoucichang.GetTemplete();
			GoodsList.Add(badoucichang);
			
			CGoodsData xiangsui=new CGoodsData();
			xiangsui.ID=202;
			xiangsui.Number=0;
            xiangsui.GetTemplete();
            GoodsList.Add(xiangsui);
			
			CGoodsData changfanqiezi=new CGoodsData();
			changfanqiezi.ID=203;
			changfanqiezi.Number=0;
			changfanqiezi.GetTemplete();
			GoodsList.Add(changfanqiezi);
			// Four unlock slots, all false at first; skill ID n uses slot n-1.
			SkillUnlockList = new bool[4];
		}
		
		private ObscuredInt level_;
		public int Level
		{
			get{return (int)level_;}
			set{level_=(ObscuredInt)value;}
		}

		private ObscuredInt exp_;
		public int Exp
		{
			get {return (int)exp_;}
			set{exp_=(ObscuredInt)value;}
		}
		
		private ObscuredInt strength_;
		public int Strength
		{
			get{return (int)strength_;}
			set{strength_=(ObscuredInt)value;}
		}
		public string DataTime;
		private ObscuredFloat recoverTime_;
		public float RecoverTime_
		{
			get{return (float)recoverTime_;}
			set{recoverTime_=(ObscuredFloat)value;}
		}
		
		private ObscuredInt buyStengthNumber_;
		public int BuyStengthNumber
		{
			get{return (int)buyStengthNumber_;}
			set{buyStengthNumber_=(ObscuredInt)value;}
		}

		private ObscuredInt propertyCount_;
		/// <summary>
		/// 张嘴的属性点
		/// </summary>
		/// <value>The property count.</value>
		public int PropertyCount
		{
			get{return (int)propertyCount_;}
			set{propertyCount_=(ObscuredInt)value;}
		}
        /// <summary>
        /// 砸， 施法对象
        /// </summary>
		public List<int> TowerList;
        /// <summary>
        /// 施法技能解锁规则
        /// </summary>
		public bool[] SkillUnlockList;
		
		private ObscuredInt propertyAdd2;

		public int PropertyAdd2
		{
			get{return (int)propertyAdd2;}
			set{propertyAdd2=(ObscuredInt)value;}
		}
		
		private ObscuredInt propertyAdd3;
		public int PropertyAdd3
		{
			get{return (int)propertyAdd3;}
			set{propertyAdd3=(ObscuredInt)value;}
		}
		
		private ObscuredInt propertyAdd4;
		public int PropertyAdd4
		{
			get{return (int)propertyAdd4;}
			set{propertyAdd4=(ObscuredInt)value;}
		}
		
		private ObscuredInt propertyAdd5;
		public int PropertyAdd5
		{
			get{return (int)propertyAdd5;}
			set{propertyAdd5=(ObscuredInt)value;}
		}
		
		private ObscuredInt propertyAdd1;
		public int PropertyAdd1
		{
			get{return (int)propertyAdd1;}
			set{propertyAdd1=(ObscuredInt)value;}
		}
		
		private ObscuredInt propertyAdd6;
		public int PropertyAdd6
		{
			get{return (int)propertyAdd6;}
			set{propertyAdd6=(ObscuredInt)value;}
		}
		
		/// <summary>
		/// Indexes 0 to 5 map to PropertyAdd1 through PropertyAdd6. Any other index, including a
		/// negative one, falls back to PropertyAdd1.
		/// </summary>
		public int GetPropertyAdd(int index){
            switch (index)
            {
                case 0:
                    return PropertyAdd1;
                case 1:
                    return PropertyAdd2;
                case 2:
                    return PropertyAdd3;
                case 3:
                    return PropertyAdd4;
                case 4:
                    return PropertyAdd5;
                case 5:
                    return PropertyAdd6;
                default:
                    return PropertyAdd1;
            }
		}
		
		/// <summary>
		/// Uses the same index mapping as GetPropertyAdd, so an out-of-range index overwrites
		/// PropertyAdd1.
		/// </summary>
		public void SetPropertyAdd(int index,int value){
			switch(index){
			case 0:
				PropertyAdd1=value;
				break;
			case 1:
				PropertyAdd2=value;
				break;
			case 2:
				PropertyAdd3=value;
				break;
			case 3:
				PropertyAdd4=value;
				break;
			case 4:
				PropertyAdd5=value;
				break;
			case 5:
				PropertyAdd6=value;
				break;
			default:
				PropertyAdd1=value;
				break;
			}
		}

		public List<CGoodsData> GoodsList;
		private CTangSengTemplete Templete_;
		/// <summary>
		/// Level recorded by SetLastLevel. ResetStrength calls SetLastLevel before any offline
		/// digestion, so callers can compare this value with Level to see how many levels were
		/// gained.
		/// </summary>
		private int LastLevel;
		public void SetLastLevel(){
			LastLevel=(int)level_;
		}
		
		public int GetLastLevel(){
			return LastLevel;
		}

        /// <summary>
        /// 取配置表
        /// </summary>
		public CTangSengTemplete GetTemplete(){
			return Templete_;
		}
	
		/// <summary>
		/// Loads the template for the current Level, merges its towers into TowerList without
		/// duplicates, then refreshes skill unlocks. Upgrade calls this after each level gained, so
		/// towers from every reached level accumulate.
		/// </summary>
		public void InitTemplete(){
			Templete_=CTangSengTempleteConfig.Instance().GetTangSengByLevel(Level);
			if(Templete_ !=null){
				for(int i=0;i<Templete_.TowerList.Count;i++){
					if(!TowerList.Contains(Templete_.TowerList[i])){
						TowerList.Add(Templete_.TowerList[i]);
					}
				}
			}
			// Runs even when no template exists for the level, because unlocks depend only on the
			// skill config and Level.
			UpdateSkillLock();
		}
		private List<CTangSengSkill> SkillList_;
		public List<CTangSengSkill> GetSkillList(){
			return SkillList_;
		}
		public void InitSkill(){
			SkillList_=CTangSengSkillConfig.Instance().GetTangSengSkillList();
		}
		/// <summary>
		/// Rebuilds the same three goods as the constructor, but with every count at zero.
		/// </summary>
		public void ResetGoodsList(){
			GoodsList.Clear();
			
			CGoodsData badoucichang=new CGoodsData();
			badoucichang.ID=201;
			badoucichang.Number=0;
			badoucichang.GetTemplete();
			GoodsList.Add(badoucichang);
			
			CGoodsData xiangsui=new CGoodsData();
			xiangsui.ID=202;
			xiangsui.Number=0;
			xiangsui.GetTemplete();
			GoodsList.Add(xiangsui);
			
			CGoodsData changfanqiezi=new CGoodsData();
			changfanqiezi.ID=203;
			changfanqiezi.Number=0;
			changfanqiezi.GetTemplete();
			GoodsList.Add(changfanqiezi);


		}
		
		/// <summary>
		/// Predicts, without changing any state, whether the time since DataTime would digest
		/// enough strength for a level-up. It follows the same branches as ResetStrength.
		/// </summary>
		public bool IsHaveCanUpgrade(){
			DateTime dt1;
			dt1=DateTime.Parse(DataTime);
			TimeSpan ts;
			// Duration makes the gap positive even when DataTime lies in the future, whereas
			// ResetStrength keeps the sign.
			ts=DateTime.Now.Subtract(dt1).Duration();
			double seconds=ts.TotalSeconds;
			double MaxTime=Strength*(int)CGlobleConfig.MaxEatTime;
			
			// When all stored strength would be digested, this answers yes whenever there is
			// strength and the level cap is not reached, without checking the experience total.
			if(seconds>MaxTime){
				return Strength>0 && Level<(int)CGlobleConfig.MaxLevel;
			}else{
				if(seconds>=RecoverTime_){
					// Uses the same unit count as ResetStrength. The result is true only when the
					// projected experience strictly exceeds the template's Exp.
					int num=(int)((seconds-RecoverTime_)/(int)CGlobleConfig.MaxEatTime)+1;
					int exp=(int)CGlobleConfig.MaxGetExp*num;
					if(Level>=(int)CGlobleConfig.MaxLevel){
						return false;
					}
					if(Exp+exp>Templete_.Exp){
						return true;
					}

				}
				
			}

			return false;
			
		}
		
		/// <summary>
		/// Applies the wall-clock time since DataTime to strength digestion. Each whole unit
		/// digested becomes MaxGetExp experience, and DataTime is reset to now so the same interval
		/// is not counted twice.
		/// </summary>
		public void ResetStrength(){
			SetLastLevel();
			double seconds=0;
			DateTime dt1;
			dt1=DateTime.Parse(DataTime);
			TimeSpan ts;
			ts=DateTime.Now.Subtract(dt1).Duration();
			DataTime=DateTime.Now.ToString();
			// A DataTime in the future yields negative seconds, which skips digestion below.
			if(dt1>DateTime.Now){
				seconds=-ts.TotalSeconds;
			}else{
				seconds=ts.TotalSeconds;
			}

			
			// MaxTime is the total time needed to digest every stored unit. With zero strength,
			// any positive gap takes this branch and only resets the countdown.
			double MaxTime=Strength*(int)CGlobleConfig.MaxEatTime;
			if(seconds>MaxTime){
				//下线前体力全时间
				int exp=(int)CGlobleConfig.MaxGetExp*Strength;
				Exp=Exp+exp;
				// Upgrade runs before Strength is cleared, and the digestion log records the
				// strength after clearing.
				Upgrade();
				Strength=0;
				RecoverTime_=(int)CGlobleConfig.MaxEatTime;
				//执行日志系统的记录
				CGameData.Instance().GetWriteGameLogMgr().CreateDigestionLog(Strength,Exp);
				CGameData.Instance().SaveWriteGameLogData();
			}else{
                if (seconds >= RecoverTime_)
                {
					//下线前体力部分被消化
					int num=(int)((seconds-RecoverTime_)/(int)CGlobleConfig.MaxEatTime)+1;
					int exp=(int)CGlobleConfig.MaxGetExp*num;
					Exp=Exp+exp;
					Strength=Strength-num;
					Logger.i("消化");
					//执行日志系统的记录
					CGameData.Instance().GetWriteGameLogMgr().CreateDigestionLog(Strength,Exp);
					CGameData.Instance().SaveWriteGameLogData();
					// The leftover countdown continues the current cycle; in the example, 100 -
					// 220 % 100 = 80 seconds remain.
					RecoverTime_=(float)((int)CGlobleConfig.MaxEatTime-(seconds-RecoverTime_)%(int)CGlobleConfig.MaxEatTime);
					Upgrade();
				
                }
                else
                {
                    // Negative time leaves the counters untouched, though DataTime has already
                    // been moved to now.
                    if (seconds < 0)
                    {
                        return;
                    }
					// Less than one countdown has elapsed, so only the remaining countdown
					// shrinks.
					RecoverTime_=RecoverTime_-(float)seconds;
				}

			}
		}
		
		/// <summary>
		/// Lowers the countdown by one per call. When it reaches zero, one strength unit is
		/// digested into MaxGetExp experience, logged and broadcast. DataTime is then reset, so
		/// ResetStrength later counts only the time after this digestion.
		/// </summary>
		public void UpdateRecoverTime(){
			RecoverTime_ = RecoverTime_ - 1;
            if (RecoverTime_ <= 0)
            {
				//唐僧所拥有的体力大约0的时候进行体力恢复
				if(Strength>0){
					Strength=Strength-1;
					RecoverTime_=(int)CGlobleConfig.MaxEatTime;
                    // At the level cap, the strength is still consumed but gives no experience.
                    if ((int)level_ < (int)CGlobleConfig.MaxLevel)
                    {
						Exp = Exp + (int)CGlobleConfig.MaxGetExp;
                        if (Exp >= Templete_.Exp)
                        {
							Upgrade();
							Messenger.Broadcast(ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
						}
					}
					//执行日志系统的记录
					CGameData.Instance().GetWriteGameLogMgr().CreateDigestionLog(Strength,Exp);
					CGameData.Instance().SaveWriteGameLogData();
					Messenger.Broadcast(ESystemEventType.EN_TANGSENG_EXP_CHANGE);
					Messenger.Broadcast(ESystemEventType.EN_TANGSENG_STRENGTH_CHANGE);
					DataTime=DateTime.Now.ToString();

				}else{
					// With no strength, the countdown is held at zero, so the first call after
					// strength is added digests a unit at once.
					RecoverTime_=0;
				}
			}
        }
		
		/// <summary>
		/// Converts experience into levels. While Exp covers the current template's Exp, it
		/// subtracts that cost, raises Level, reloads the template, unlocks the template's skill
		/// and grants one property point per level. For example, Exp 250 with level costs of 100
		/// then 200 ends one level higher with Exp 150.
		/// </summary>
		public void Upgrade(){
            int OldLevel = (int)level_;
            // A template Exp of 0 is treated as having no next level, so nothing happens; a
            // missing template also stops here.
            if (Templete_ == null || Templete_.Exp == 0)
            {
                return;
            }
            while (Exp >= Templete_.Exp)
            {
				Exp = Exp - Templete_.Exp;
				Level=Level+1;
                // Level is clamped at MaxLevel, and the remaining experience is discarded.
                if (Level > (int)CGlobleConfig.MaxLevel)
                {
					Level=(int)CGlobleConfig.MaxLevel;
					Exp=0;
				}
				InitTemplete();
                // The new level has no further cost, so the loop ends after granting its rewards.
                if (Templete_.Exp == 0)
                {
                    if (Templete_.Skillid != 0)
                    {
                        // Skillid n unlocks slot n-1 of SkillUnlockList; a Skillid of 0 means no
                        // skill.
                        SkillUnlockList[Templete_.Skillid - 1] = true;
                        Messenger.Broadcast(ESystemEventType.EN_TANGSENG_SKILL_CHANGE);
                    }
                    Messenger.Broadcast(ESystemEventType.EN_TANGSENG_LEVEL_CHANGE);
                    AddProperty();
                    break;
                }
                else
                {
                    if (Templete_.Skillid != 0)
                    {

						SkillUnlockList[Templete_.Skillid - 1] = true;
						Messenger.Broadcast(ESystemEventType.EN_TANGSENG_SKILL_CHANGE);
					}
					Messenger.Broadcast(ESystemEventType.EN_TANGSENG_LEVEL_CHANGE);
					AddProperty();
					UpdateSkillLock();
				}
				
			}
            // Logging and crystal data saving happen once per call and report the total number of
            // levels gained.
            if (OldLevel != Level)
            {
				//执行日志系统的记录
				CGameData.Instance().GetWriteGameLogMgr().CreateLevelUpLog((Level-OldLevel),(Level-OldLevel),Strength,Exp);
				CGameDataConfig.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
				CGameData.Instance().SaveWriteGameLogData();
			}
		}
		/// <summary>
		/// 技能解锁
		/// </summary>
		public void UpdateSkillLock()
		{
			// Reloads the skill list from config each time and only ever sets slots to true, so
			// this method never removes an unlock.
			SkillList_=CTangSengSkillConfig.Instance().GetTangSengSkillList();
			//解锁技能
			for(int i=0;i<SkillList_.Count;i++)
			{
				//解锁技能
                if (SkillList_[i].NeedLevel <= Level)
                {
					SkillUnlockList[SkillList_[i].ID-1]=true;
				}
			}
		}
		
		/// <summary>
		/// Consumes one unit of the goods at index and adds its template Data_ to strength. Returns
		/// -1 when strength already equals the template cap, 0 when the index is past the end or
		/// the count is zero, and otherwise the Data_ amount.
		/// </summary>
		public int UseGoods(int index){
			if(index<GoodsList.Count){
                if (Strength == Templete_.MaxStrength)
                {
					return -1;}
				if (GoodsList[index].Number > 0)
				{
					GoodsList[index].Number=GoodsList[index].Number-1;
					// AddStrength caps the gain, so the returned Data_ can exceed the strength
					// actually added.
					AddStrength(GoodsList[index].GetTemplete().Data_);
                    int value = GoodsList[index].GetTemplete().Data_;

                    List<CSellGoods> callGoods = new List<CSellGoods>();
                    CSellGoods saleGoodData = new CSellGoods();
                    saleGoodData.item_id = GoodsList[index].ID;
                    saleGoodData.item_num = 1;
                    callGoods.Add(saleGoodData);
                    //执行日志系统的记录
                    CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(ResourceChangeLog.ResourceType.SucculentConsumption, string.Empty, JsonMapper.ToJson(callGoods));
                    CGameDataConfig.Instance().WriteCrystalData(CGameData.Instance().GetCrystalData());
                    CGameData.Instance().SaveWriteGameLogData();
                    //发送服务器
                    CNetWorkDataManager.Instance().SendGameLog();
                    CDayTaskDataManager.Instance().AddDataforType(EDayTaskType.EN_TANGSENG_BAOSHI, 1);
                    Messenger.Broadcast(ESystemEventType.EN_TANGSENG_GOODS_CHANGE);
                    return value;
				}
				return 0;
			}else{
				return 0;
			}
		}
		
		/// <summary>
		/// Adds num to every entry with this ID and clamps counts at zero, so a negative num
		/// removes goods. If no entry matches, a new one is appended without the GetTemplete call
		/// the constructor makes.
		/// </summary>
		public void AddGoods(int id,int num){
			bool bFlag = false;
            for (int i = 0; i < GoodsList.Count; i++)
            {
				if(GoodsList[i].ID==id){
					bFlag = true;
					GoodsList[i].Number=GoodsList[i].Number+num;
                    if (GoodsList[i].Number < 0)
                    {
						GoodsList[i].Number=0;
					}
				}
			}
			if(!bFlag){
				CGoodsData goodtemp=new CGoodsData();
				goodtemp.ID=id;
				goodtemp.Number=num;
                if (goodtemp.Number < 0)
                {
					goodtemp.Number=0;
				}
				GoodsList.Add(goodtemp);

			}
		}
		
		
		/// <summary>
		/// Caps strength at the template's MaxStrength and logs the actual gain. For example,
		/// strength 8, cap 10 and value 5 give 10 and log 2. Only the upper bound is clamped, so a
		/// negative value lowers strength.
		/// </summary>
		public void AddStrength(int value){

			int standStrength=Strength;
			
			Strength=Strength+value;

			if(Strength>Templete_.MaxStrength){
				Strength=Templete_.MaxStrength;
			}
			//执行日志系统的记录
			CGameData.Instance().GetWriteGameLogMgr().CreateFeedCompleteLog(Strength-standStrength);
			Messenger.Broadcast(ESystemEventType.EN_TANGSENG_STRENGTH_CHANGE);
		}
		
		public bool IsMaxStrength(){
			if(Strength==Templete_.MaxStrength){
				return true;
			}else{
				return false;
			}
		}
		
		public void AddProperty(int count=1){
			PropertyCount = PropertyCount+count;
			Messenger.Broadcast(ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
		}
		
		/// <summary>
		/// Clamps the count at zero and broadcasts only when the subtraction did not go below zero.
		/// </summary>
		public void DeleteProperty(int count=1){
			PropertyCount = PropertyCount-count;
			if(PropertyCount<0){
				PropertyCount=0;
			}else{
				Messenger.Broadcast(ESystemEventType.EN_TANGSENG_PROPERTY_CHANGE);
			}
		}
	}
}
