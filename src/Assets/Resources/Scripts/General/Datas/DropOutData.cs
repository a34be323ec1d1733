/*
 * Holds one drop entry: ID, type, name, kind, number and probability. Every numeric value is
 * stored in an ObscuredInt backing field and converted implicitly in the property accessors, while
 * Name is a plain string. No range checks are made, so a caller gets back whatever it set.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 掉落物信息类
    /// </summary>
    public class CDropOutData
    {
        private ObscuredInt id_;
        public int ID
        {
            get
            {
                return id_;
            }
            set
            {
                id_ = value;
            }
        }

        private ObscuredInt type_;
        public int Type
        {
            get
            {
                return type_;
            }
            set
            {
                type_ = value;
            }
        }

        private string name_;
        public string Name
        {
            get
            {
                return name_;
            }
            set
            {
                name_ = value;
            }
        }

        private ObscuredInt kind_;
        public int Kind
        {
            get
            {
                return kind_;
            }
            set
            {
                kind_ = value;
            }
        }

        private ObscuredInt number_;
        public int Number
        {
            get
            {
                return number_;
            }
            set
            {
                number_ = value;
            }
        }

        /// <summary>
        /// Probability is an integer whose scale is not fixed here; the property accepts any int
        /// value, including negative ones.
        /// </summary>
        private ObscuredInt probability_;
        public int Probability
        {
            get
            {
                return probability_;
            }
            set
            {
                probability_ = value;
            }
        }
    }
}
