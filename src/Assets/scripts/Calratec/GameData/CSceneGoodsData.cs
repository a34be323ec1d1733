/*
 * Describes a scene pickup. After ID is set, InitData fills in its value, range and prefab names
 * for the two IDs it knows.
 */
using UnityEngine;
using LitJson;
using System;

using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
	public class CSceneGoodsData
	{
		/// <summary>
		/// 道具的id ， 用来区分道具类型
		/// </summary>
		public int ID;
		/// <summary>
		/// 道具数值
		/// </summary>
		public int Value;

		public float Range;

		public string ResourcePrefab_=string.Empty;
		
		public string SkillAttackPrefab_=string.Empty;

		public string SkillHitPrefab_=string.Empty;

		public string SkillContiPrefab_=string.Empty;

		

		/// <summary>
		/// ID 1 gets the time item values and ID 2 the bomb values. Any other ID leaves every field
		/// as it was.
		/// </summary>
		public void InitData ()
		{
			if (ID == 1) {
				InitTimeData ();
			} else if (ID == 2) {
				InitZhaDanData ();
			}
		}
        //炸弹导弹的值吧
		private void InitZhaDanData ()
		{
			Value = 10000;
            Range = 3;
			ResourcePrefab_="prefab_goods_ZhaDan";
			SkillAttackPrefab_ = "prefab_Effect_Bomb_explode";
        }


		private void InitTimeData ()
		{
			Value = 5;
			ResourcePrefab_="prefab_goods_Time";
		}
	}
}
