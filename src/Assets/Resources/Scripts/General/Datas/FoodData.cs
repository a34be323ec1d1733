/*
 * Holds one record that ties an ID to a goods ID, a number and a diamond value. All four values
 * live in ObscuredInt backing fields and pass through the properties with implicit conversion, so
 * callers read and write ordinary ints.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 抽奖道具基本数据类
    /// </summary>
    public class CFoodData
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

        private ObscuredInt goodsID_;
        public int GoodsID
        {
            get
            {
                return goodsID_;
            }
            set
            {
                goodsID_ = value;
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

        private ObscuredInt diamond_;
        public int Diamond
        {
            get
            {
                return diamond_;
            }
            set
            {
                diamond_ = value;
            }
        }
    }
}
