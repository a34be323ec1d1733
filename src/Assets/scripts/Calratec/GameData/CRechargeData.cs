/*
 * Holds one recharge offer's display text, index, price, ingot amount, purchase types and two
 * rebate values. Price and ingot count are kept in ObscuredInt fields and exposed as plain ints
 * through properties that convert on each get and set.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Calratec
{
    public class CRechargeData
    {
        public string Name_;
        public string Desc_1_;
        public string Desc_2_;
        public ObscuredInt Index_;
        private ObscuredInt price_;
        public int Price_
        {
            get { return (int)price_; }
            set { price_ = (ObscuredInt)value; }
        }

        private ObscuredInt ingotNum_;
        public int IngotNum_
        {
            get { return (int)ingotNum_; }
            set { ingotNum_ = (ObscuredInt)value; }
        }
        public List<int> BuyTypeList_;
        public ObscuredInt Rebate_1_;
        public ObscuredInt Rebate_2_;
    }
}
