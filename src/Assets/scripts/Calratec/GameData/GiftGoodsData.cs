/*
 * Pairs a gift item ID with a quantity. Both are kept in ObscuredInt fields and exposed as int
 * properties that convert on every get and set.
 */
using UnityEngine;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class GiftGoodsData
    {
        private ObscuredInt id_;
        public int ID
        {
            get { return (int)id_; }
            set { id_ = (ObscuredInt)value; }
        }

        private ObscuredInt number_;
        public int Number
        {
            get { return (int)number_; }
            set { number_ = (ObscuredInt)value; }
        }
    }
}
