/*
 * Read-only per-level TangSeng settings copied field by field from an STangSengStruct.
 * CTangSengData reads Exp as the cost to leave this level, with 0 meaning no next level, and
 * MaxStrength as the strength cap. A Skillid of n unlocks slot n-1, and 0 means none.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace Calratec
{
	public class CTangSengTemplete
	{
		
		public readonly int level;
		public readonly int Exp;
		public readonly int MaxStrength;
		public readonly int MaxProperty;
		public readonly List<int> TowerList;
		public readonly int Skillid;
		public readonly Dictionary<int,int> Recharge;
        public readonly string hurtEffect_;
        public readonly string LightEffect_;
        public readonly string TalkEffect_;
	
		public CTangSengTemplete(STangSengStruct temp)
		{
			level=temp.level;
			Exp=temp.Exp;
			MaxStrength=temp.MaxStrength;
			MaxProperty=temp.MaxProperty;
			TowerList=temp.TowerList;
			Skillid=temp.Skillid;
			Recharge=temp.Recharge;
			hurtEffect_ = temp.hurtEffect_;
			LightEffect_ = temp.LightEffect_;
			TalkEffect_ = temp.TalkEffect_;
		}
	}
}
