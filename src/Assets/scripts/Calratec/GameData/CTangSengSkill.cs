/*
 * Configuration record for one TangSeng skill. CTangSengData.UpdateSkillLock unlocks slot ID-1
 * once Level reaches NeedLevel, so ID 1 maps to the first unlock slot.
 */
using UnityEngine;
using LitJson;

using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    public class CTangSengSkill
    {
        public int ID;
        public string strName;
        public string strDesc1;
        public string strDesc2;
		/// <summary>
		/// 解锁所需的等级
		/// </summary>
        private ObscuredInt needLevel_;
        public int NeedLevel
        {
            get { return (int)needLevel_; }
            set { needLevel_ = (ObscuredInt)value; }
        }
		/// <summary>
		/// 技能值
		/// </summary>
        public float[] ValueList = new float[4];
		/// <summary>
		/// 技能特效信息
		/// </summary>
        public string SkillAttackPrefab_;

        public string SkillHitPrefab_;

        public string SkillContiPrefab_;
    }
}
