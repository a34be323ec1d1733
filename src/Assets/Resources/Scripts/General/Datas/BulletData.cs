/*
 * Carries the values a bullet is created with: damage, range, speed, the buffs it applies and the
 * object it came from. HurtValue_, Range_ and Speed_ are kept in ObscuredInt and ObscuredFloat
 * backing fields, while OnceTime_, NatrueRate_ and SkillRate_ are ordinary public floats.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 子弹数据类
    /// </summary>
    public class CBulletData
    {
        public CObject FromAction_;
        private ObscuredInt hurtvalue_;
        public int HurtValue_
        {
            get
            {
                return hurtvalue_;
            }
            set
            {
                hurtvalue_ = value;
            }
        }
        private ObscuredFloat range_;
        public float Range_
        {
            get
            {
                return range_;
            }
            set
            {
                range_ = value;
            }
        }
        private ObscuredFloat speed_;
        public float Speed_
        {
            get
            {
                return speed_;
            }
            set
            {
                speed_ = value;
            }
        }
        /// <summary>
        /// Starts as string.Empty, not null.
        /// </summary>
        public string HurtName_ = string.Empty;
        public CBuffData BuffData_;
        public CBuffData SkillBuffData_;
        public Vector3 Offset;
        public float OnceTime_;
        public float NatrueRate_;
        public float SkillRate_;
        public bool IsSkill_;
    }
}
