/*
 * Serializable task definition: ID, description, task type, two task parameters and a completion
 * time. The gold and diamond rewards are held in ObscuredInt fields behind int properties.
 */
using UnityEngine;
using LitJson;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
	[Serializable]
	public class CTaskData
	{

		private int id_;
		public int ID
		{ 
			get{ return id_;} 
			set{id_=value;} 
		}
		private string desc_;
		public string Desc
		{ 
			get{ return desc_;} 
			set{desc_=value;} 
		}
		private ETaskType type_;
		public ETaskType Type
		{ 
			get{ return type_;}
			set{ type_=value;} 
		}
		public int TaskData1_;
		public int TaskData2_;
		public float CompleteTime_;

		/// <summary>
		/// Both reward fields convert between int and ObscuredInt on each access.
		/// </summary>
		private ObscuredInt getGold_;
		
		public int GetGold_{ 
			get{ return (int)getGold_;} 
			set{getGold_=(ObscuredInt)value;} 
		}
		private ObscuredInt getDiamond_;
		public int GetDiamond_{ 
			get{ return (int)getDiamond_;} 
			set{getDiamond_=(ObscuredInt)value;} 
		}

	}
	
}
