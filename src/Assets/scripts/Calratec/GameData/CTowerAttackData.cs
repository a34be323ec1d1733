/*
 * Plain record describing a tower attack: ID, name, description, numeric values and three effect
 * names.
 */
using UnityEngine;
using LitJson;

namespace Calratec
{
	public class CTowerAttackData
	{

		public int Id_;
		public string Name_;
        public string DetailDesc_;
		public float[] ValueList_;
		public string AttackEffect_;
		public string HurtEffect_;
		public string ContiEffect_;
	}
}
