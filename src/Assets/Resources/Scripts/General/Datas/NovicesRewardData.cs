/*
 * Holds one reward record: ID, a wait time, a goods ID and a number. Each value is kept in an
 * ObscuredInt backing field and exposed as an int property with implicit conversion. The unit of
 * the wait time is not fixed here.
 */
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 新手奖励某条记录的数据类
    /// </summary>
    public class CNovicesRewardData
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

        private ObscuredInt waitTime_;
        public int WaitTime
        {
            get
            {
                return waitTime_;
            }
            set
            {
                waitTime_ = value;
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
    }
}
