/*
 * Holds per-spawn enemy settings and the list type that groups them. CEnemyData pairs a
 * CEnemyTemplete with wave values such as road ID, appear time, amount, interval, silver coin, HP
 * and number, most kept in obscured backing fields. Clone gives a copy whose own values can change
 * without touching the source, and ClevelEnemyData wraps a list of these entries.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Calratec
{
    /// <summary>
    /// 怪物的基本数据类型
    /// </summary>
    public class CEnemyData
    {
        public CEnemyTemplete templete_;

        private ObscuredInt enemyroadid;
        public int EnemyRoadId_
        {
            get
            {
                return enemyroadid;
            }
            set
            {
                enemyroadid = value;
            }
        }
        private ObscuredFloat appearTime_;
        public float AppearTime_
        {
            get
            {
                return appearTime_;
            }
            set
            {
                appearTime_ = value;
            }
        }
        private ObscuredInt amount;
        public int Amount_
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }
        private ObscuredFloat intervaltime_;
        public float IntervalTime_
        {
            get
            {
                return intervaltime_;
            }
            set
            {
                intervaltime_ = value;
            }
        }
        private ObscuredInt silvercoin;
        public int SilverCoin_
        {
            get
            {
                return silvercoin;
            }
            set
            {
                silvercoin = value;
            }
        }
        private ObscuredInt hp;
        public int Hp_
        {
            get
            {
                return hp;
            }
            set
            {
                hp = value;
            }
        }
        public bool IsGetEnergy_; //是否掉金币
        /// <summary>
        /// ID and enemyTempleteId_ are plain ints, not obscured; nothing here checks that
        /// enemyTempleteId_ matches templete_.ID_.
        /// </summary>
        public int ID;
        public int enemyTempleteId_;
        private ObscuredInt enemynumber;
        public int EnmeyNumber
        {
            get
            {
                return enemynumber;
            }
            set
            {
                enemynumber = value;
            }
        }
        /// <summary>
        /// MemberwiseClone makes a shallow copy: the obscured values are copied field by field,
        /// while templete_ refers to the same CEnemyTemplete in both objects.
        /// </summary>
        public CEnemyData Clone()
        {
            return (CEnemyData)this.MemberwiseClone();
        }
    }
    //每个关卡敌人的数据类
    public class ClevelEnemyData
    {
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<CEnemyData> EnemyList;
    }
}
