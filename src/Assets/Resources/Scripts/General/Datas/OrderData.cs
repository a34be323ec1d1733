/*
 * Holds one order record for a product: ID, name, product type, label, pay tips, order name, price
 * and amount. PID and Pamount sit in ObscuredInt fields and PPrice in an ObscuredFloat field,
 * converted implicitly in the accessors, while the strings and the ProductType value are plain
 * fields.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 订单数据类
    /// </summary>
    public class COrderData
    {
        private ObscuredInt pID_;
        public int PID
        {
            get
            {
                return pID_;
            }
            set
            {
                pID_ = value;
            }
        }

        private string pName_;
        public string PName
        {
            get
            {
                return pName_;
            }
            set
            {
                pName_ = value;
            }
        }

        /// <summary>
        /// A plain enum field, not obscured.
        /// </summary>
        private ProductType pType_;
        public ProductType PType
        {
            get
            {
                return pType_;
            }
            set
            {
                pType_ = value;
            }
        }
        private string pLabel_;
        public string PLabel
        {
            get
            {
                return pLabel_;
            }
            set
            {
                pLabel_ = value;
            }
        }
        private string payTips_;
        public string PayTips
        {
            get
            {
                return payTips_;
            }
            set
            {
                payTips_ = value;
            }
        }
        private string orderName_;
        public string OrderName
        {
            get
            {
                return orderName_;
            }
            set
            {
                orderName_ = value;
            }
        }
        /// <summary>
        /// PPrice is a float, so a price such as 0.1 is held as the nearest float value rather than
        /// exactly, and exact equality checks on prices can fail.
        /// </summary>
        private ObscuredFloat pPrice_;
        public float PPrice
        {
            get
            {
                return pPrice_;
            }
            set
            {
                pPrice_ = value;
            }
        }
        private ObscuredInt pamount_;
        public int Pamount
        {
            get
            {
                return pamount_;
            }
            set
            {
                pamount_ = value;
            }
        }
    }

}
