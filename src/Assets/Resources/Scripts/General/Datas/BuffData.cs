/*
 * Holds the settings of one buff as plain mutable fields and properties; nothing here computes or
 * validates a value. The numeric settings sit in ObscuredFloat backing fields from the CodeStage
 * Anti-Cheat library, so each property getter and setter converts implicitly between float and the
 * obscured form kept in memory. NextBuffData_ points to another CBuffData, so callers can link
 * buffs one after another.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
namespace Calratec
{
    /// <summary>
    /// buff数据类
    /// </summary>
    public class CBuffData
    {
        public CObject FromAction_;
        public EBuffType Type_;
        public EBuffContinueKind BCKind_;
        public EBuffRangeType RangeType_;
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
        public bool IsRate_;
        private ObscuredFloat rate_;
        public float Rate_
        {
            get
            {
                return rate_;
            }
            set
            {
                rate_ = value;
            }
        }
        /// <summary>
        /// Starts at 0 unless assigned, like the other obscured floats that have no initializer.
        /// </summary>
        private ObscuredFloat skillrate_ = 0;
        public float SkillRate_
        {
            get
            {
                return skillrate_;
            }
            set
            {
                skillrate_ = value;
            }
        }
        /// <summary>
        /// Defaults to 1.0f rather than 0, so a buff whose value is never set still holds one.
        /// </summary>
        private ObscuredFloat buffvalue_ = 1.0f;
        public float BuffValue_
        {
            get
            {
                return buffvalue_;
            }
            set
            {
                buffvalue_ = value;
            }
        }
        private ObscuredFloat continuetime_;
        public float ContinueTime_
        {
            get
            {
                return continuetime_;
            }
            set
            {
                continuetime_ = value;
            }
        }
        private ObscuredFloat addcontinuetime_;
        public float AddContinueTime_
        {
            get
            {
                return addcontinuetime_;
            }
            set
            {
                addcontinuetime_ = value;
            }
        }
        private ObscuredFloat intervaltime_;
        public float IntervalTime_
        {
            get
            {
                return intervaltime_;
            }
            set
            {
                intervaltime_ = value;
            }
        }
        private ObscuredFloat oncetime_;
        public float OnceTime_
        {
            get
            {
                return oncetime_;
            }
            set
            {
                oncetime_ = value;
            }
        }
        /// <summary>
        /// A null value means no further buff is linked after this one.
        /// </summary>
        public CBuffData NextBuffData_;
        public Vector3 Offset;
        /// <summary>
        /// The three prefab name fields start as string.Empty rather than null.
        /// </summary>
        public string SkillAttackPrefab_ = string.Empty;
        public string SkillHitPrefab_ = string.Empty;
        public string SkillContiPrefab_ = string.Empty;

        public bool isRotate_ = false;
        public Vector3 Angle = Vector3.zero;
        public CBuffAction CurBuffAction_;
        public EEnemySkillType EnemyBuff_ = EEnemySkillType.None;
        public GameObject Obj;

        /// <summary>
        /// The backing field is spelled natureRate_ while the public property is NatrueRate_; both
        /// names refer to the same value.
        /// </summary>
        private ObscuredFloat natureRate_;
        public float NatrueRate_
        {
            get
            {
                return natureRate_;
            }
            set
            {
                natureRate_ = value;
            }
        }
        public bool IsSKillBuff_ = false;
    }
}
