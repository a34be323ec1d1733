/*
 * Holds one premium gift pack: an ID, the list of GiftGoodsData it contains and two prices, Price1
 * and Price2. The ID and both prices sit in ObscuredInt backing fields.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 超值礼包充值数据类
    /// </summary>
    public class CPremiumGiftData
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
        /// <summary>
        /// A public field, null until assigned.
        /// </summary>
        public List<GiftGoodsData> GoodList;
        private ObscuredInt price1_;
        public int Price1
        {
            get
            {
                return price1_;
            }
            set
            {
                price1_ = value;
            }
        }

        private ObscuredInt price2_;
        public int Price2
        {
            get
            {
                return price2_;
            }
            set
            {
                price2_ = value;
            }
        }
    }
}
