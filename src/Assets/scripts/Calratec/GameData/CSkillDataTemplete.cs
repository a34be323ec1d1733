/*
 * Plain configuration record for a tower skill: owning tower ID, name, description, numeric
 * values, three effect prefab names and a rate value.
 */
using UnityEngine;
using LitJson;

using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
	public class CSkillDataTemplete
	{

		public int TowerID_;
		/// <summary>
		/// 名称
		/// </summary>
		public string strName_;
		/// <summary>
		/// 介绍描述
		/// </summary>
		public string strDesc_;
		/// <summary>
		/// 技能属性
		/// </summary>
		public float[] ValueList;

		public string SkillAttackPrefab_;
		
		public string SkillHitPrefab_;
		
		public string SkillContiPrefab_;

		public float NatrueRate_;

	}
}
