/*
 * Describes a flash sale and the props it sells. CFlashSaleData holds a start day, sell hour and
 * duration in ObscuredInt backing fields, plus a list of PropData. Each PropData gives a prop ID,
 * a number, a diamond price, an SMSAgent_ value and a NowNumber count. ID_ in both types is a
 * plain int and is not obscured.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 限时特卖数据类
    /// </summary>
    public class CFlashSaleData
    {
        /// <summary>
        /// Declared above ID_, but it backs the StartDay_ property below.
        /// </summary>
        private ObscuredInt startday_;

        public int ID_;
        public int StartDay_
        {
            get
            {
                return startday_;
            }
            set
            {
                startday_ = value;
            }
        }
        private ObscuredInt sellhour;
        public int SellHour_
        {
            get
            {
                return sellhour;
            }
            set
            {
                sellhour = value;
            }
        }
        private ObscuredInt duration;
        public int Duration_
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }
        /// <summary>
        /// Null until assigned; the sale never creates the list itself.
        /// </summary>
        public List<PropData> PropList_;
    }
    /// <summary>
    /// 道具数据类
    /// </summary>
    public class PropData
    {
        public int ID_;
        private ObscuredInt number;
        public int Number_
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
        private ObscuredInt diamond;
        public int Diamond_
        {
            get
            {
                return diamond;
            }
            set
            {
                diamond = value;
            }
        }
        private ObscuredInt smsagent;
        public int SMSAgent_
        {
            get
            {
                return smsagent;
            }
            set
            {
                smsagent = value;
            }
        }
        /// <summary>
        /// NowNumber is kept apart from Number_, and nothing here links one to the other or limits
        /// one by the other.
        /// </summary>
        private ObscuredInt nownumber;
        public int NowNumber
        {
            get
            {
                return nownumber;
            }
            set
            {
                nownumber = value;
            }
        }
    }

}
