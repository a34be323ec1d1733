/*
 * Holds a player's state for one tower: template ID, ownership, chip count, chip requirement and a
 * star level capped at 5, all in obscured types behind plain properties. GetTemplete resolves the
 * CTowerTemplete from config on first use and caches it. CanHave and CanAdvanced combine
 * ownership, chips and stars to decide whether the tower can be obtained or raised a star.
 */
using UnityEngine;
using LitJson;


using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
	public class CTowerData
	{
		/// <summary>
		/// 配置表ID
		/// </summary>
		private CTowerTemplete Templete;
		private ObscuredInt templeteID_;
		public int templeteID
		{
			get{return (int)templeteID_;}
			set{templeteID_=(ObscuredInt)value;}
		}
		
		private ObscuredBool isHave_;
		/// <summary>
		/// 判断英雄碎片是是否领取
		/// </summary>
		/// <value><c>true</c> if this instance is have; otherwise, <c>false</c>.</value>
		public bool IsHave_
		{
			get{return (bool)isHave_;}
			set{isHave_=(ObscuredBool)value;}
		}

		
		private ObscuredInt chipNumber_;
		/// <summary>
		/// 卡牌的个数统计
		/// </summary>
		/// <value>The chip number.</value>
		public  int ChipNumber_
		{
			get{return (int)chipNumber_;}
			set{chipNumber_=(ObscuredInt)value;}
		}
		
		private ObscuredInt needChipNum_;
		/// <summary>
		/// 一个英雄碎片
		/// </summary>
		/// <value>The need chip number.</value>
		public int NeedChipNum_
		{
			get{return (int)needChipNum_;}
			set{needChipNum_=(ObscuredInt)value;}
		}
		
		private ObscuredInt TowerStar_;
		public int TowerStar
		{
			get{return (int)TowerStar_;}
			set
			{
                // Values above 5 are stored as 5; lower values, including negatives, pass through
                // unchanged.
                if (value > 5)
                {
                    value = 5;
                }
				TowerStar_=(ObscuredInt)value;
			}
		}
		/// <summary>
		/// 塔数据复制
		/// </summary>
		/// <returns>The clone.</returns>
		public CTowerData TowerClone(){
			return (CTowerData)this.MemberwiseClone();
		}

		/// <summary>
		/// 塔配置
		/// </summary>
		public CTowerTemplete GetTemplete(){//获取
			if (Templete== null) {
				Templete=CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(templeteID);
			}

			return Templete;
		}
		/// <summary>
		/// Replaces the cached template, so GetTemplete then returns it without a config lookup.
		/// </summary>
		public void SetTemplete(CTowerTemplete templete){
			Templete=templete;
		}

        /// <summary>
        /// 还在判断是否可获得
        /// </summary>
        /// <returns></returns>
		public bool CanHave(){
			GetTemplete();
			// When IsDownLoadTower is false, only template IDs up to 4 and IDs 6, 8, 14, 16, 19
			// and 20 pass this gate.
			if (!CGameData.Instance().IsDownLoadTower && Templete.ID_ > 4 && Templete.ID_ != 6 && Templete.ID_ != 8&&Templete.ID_!=19&&Templete.ID_!=20&&Templete.ID_!=14&&Templete.ID_!=16)
			{
				return false;
			}
			// Needs enough chips, a positive requirement and no current ownership. For example, 10
			// chips with NeedChipNum_ 10 and IsHave_ false gives true.
			return ChipNumber_ >= NeedChipNum_ && NeedChipNum_>0 && !IsHave_;
		}
		
		public bool CanAdvanced(){
			// Needs ownership, fewer than 5 stars, and at least the chip count that
			// CGlobleConfig.GetHeroDebrisMax returns for the current star level.
			return IsHave_ && TowerStar<5 && !(ChipNumber_ < CGlobleConfig.GetHeroDebrisMax(TowerStar));
		}
		
		public void AddStarLevel(int level=1){
			// Adds directly to the backing field, so the 5-star clamp in the TowerStar setter does
			// not apply here.
			TowerStar_=TowerStar_+level;
		}
		
		public void InitWuKong(){}
		public void InitBajie(){}
		public void InitShaHeShang(){}
		public void InitLongMa(){}
		public void InitHeiXiong(){}
		
		public void InitNeZha(){}
		//13黄泡
		public void InitHuangPao(){}
		//14红海儿
		public void InitHongHaiEr(){}
		//15金银
		public void InitJinYin(){}
		
		public void InitBaiGu(){}
		
	}

}
