/*
 * Holds lottery settings: an ID, a list of special pieces, a probability, OnceDiamond_ and
 * TenDiamond_ prices, six float values named for music and sounds, and a HeroPrice array. The
 * scalar values sit in ObscuredInt or ObscuredFloat backing fields and convert implicitly in the
 * accessors.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 抽奖数据类
    /// </summary>
    public class CLotteryData
    {
        public int ID_;

        /// <summary>
        /// SpecialPieces_ is a public field, null until assigned, and returned without copying.
        /// </summary>
        public List<int> SpecialPieces_;

        private ObscuredFloat probability;
        public float Probability_
        {
            get
            {
                return probability;
            }
            set
            {
                probability = value;
            }
        }

        /// <summary>
        /// For the prices, the underscore form is the public property and the private field has no
        /// underscore.
        /// </summary>
        private ObscuredInt onceDiamond;
        public int OnceDiamond_
        {
            get
            {
                return onceDiamond;
            }
            set
            {
                onceDiamond = value;
            }
        }

        private ObscuredInt tenDiamond;
        public int TenDiamond_
        {
            get
            {
                return tenDiamond;
            }
            set
            {
                tenDiamond = value;
            }
        }
        /// <summary>
        /// For the music values the naming is reversed: the underscore name is the private
        /// ObscuredFloat field, and BackgroundMusic is the public property that outside code uses.
        /// </summary>
        private ObscuredFloat BackgroundMusic_;
        public float BackgroundMusic
        {
            get
            {
                return BackgroundMusic_;
            }
            set
            {
                BackgroundMusic_ = value;
            }
        }

        private ObscuredFloat VoiceMusic_;
        public float VoiceMusic
        {
            get
            {
                return VoiceMusic_;
            }
            set
            {
                VoiceMusic_ = value;
            }
        }
        private ObscuredFloat EffectMusic_;
        public float EffectMusic
        {
            get
            {
                return EffectMusic_;
            }
            set
            {
                EffectMusic_ = value;
            }
        }
        private ObscuredFloat DeadMusic_;
        public float DeadMusic
        {
            get
            {
                return DeadMusic_;
            }
            set
            {
                DeadMusic_ = value;
            }
        }
        private ObscuredFloat SkillMusic_;
        public float SkillMusic
        {
            get
            {
                return SkillMusic_;
            }
            set
            {
                SkillMusic_ = value;
            }
        }

        private ObscuredFloat AttackMusic_;
        public float AttackMusic
        {
            get
            {
                return AttackMusic_;
            }
            set
            {
                AttackMusic_ = value;
            }
        }
        /// <summary>
        /// A plain int array that is not obscured, unlike the other prices, and null until
        /// assigned.
        /// </summary>
        public int[] HeroPrice;
    }
}
