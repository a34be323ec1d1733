/*
 * Read-only enemy template built once from an SEnemyTemplete. The constructor copies every field
 * across and casts the integer enemyType and attribute values to EnemyType and EDefenseAttribute.
 * All fields are readonly, so a template cannot change after construction, and one instance can be
 * shared by many CEnemyData entries and their clones.
 */
namespace Calratec
{
    /// <summary>
    /// 怪物模板类
    /// </summary>
    public class CEnemyTemplete
    {
        public readonly int ID_;//怪物ID
        public readonly string StrName_;
        public readonly EnemyType EnemyType_;
        public readonly int TowerID_;
        public readonly EDefenseAttribute Attribute_;
        public readonly int SkillId_;
        public readonly float Speed_;
        public readonly int HurtValue_;
        public readonly float ModelScale_;
        public readonly string PrefabName_;
        public readonly string SkinName_;
        public readonly string StrDesc_;
        public readonly float Scalevalue_;
        public readonly float BloodCoefficient_;
        public readonly float SpeedCoefficient_;
        public readonly float IllustratedModelScale_;
        public readonly int LimitLevel_;
        public readonly float LimitBloodValue_;
        public readonly string DeadVoice_;
        public readonly string SkillName_;
        /// <summary>
        /// C# enum casts do not check range, so an integer with no named EnemyType or
        /// EDefenseAttribute member is stored as that raw number without error. Every other field
        /// is copied unchanged from its source field.
        /// </summary>
        public CEnemyTemplete(SEnemyTemplete sEnemyTemplete)
        {
            ID_ = sEnemyTemplete.id;
            StrName_ = sEnemyTemplete.strName;
            EnemyType_ = (EnemyType)sEnemyTemplete.enemyType;
            TowerID_ = sEnemyTemplete.towerID;
            Attribute_ = (EDefenseAttribute)sEnemyTemplete.attribute;
            SkillId_ = sEnemyTemplete.skillid;
            Speed_ = sEnemyTemplete.speed;
            HurtValue_ = sEnemyTemplete.hurtvalue;
            ModelScale_ = sEnemyTemplete.modelScale;
            PrefabName_ = sEnemyTemplete.prefabName;
            SkinName_ = sEnemyTemplete.skinName;
            StrDesc_ = sEnemyTemplete.strDesc;
            Scalevalue_ = sEnemyTemplete.scalevalue;
            BloodCoefficient_ = sEnemyTemplete.bloodCoefficient;
            SpeedCoefficient_ = sEnemyTemplete.speedCoefficient;
            IllustratedModelScale_ = sEnemyTemplete.illustratedModelScale;
            LimitLevel_ = sEnemyTemplete.limitLevel;
            LimitBloodValue_ = sEnemyTemplete.LimitBloodValue;
            DeadVoice_ = sEnemyTemplete.deadvoice;
            SkillName_ = sEnemyTemplete.skillName;
        }
    }
}
