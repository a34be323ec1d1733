using UnityEngine;
using System;
using System.Collections.Generic;

namespace Calratec
{
    public class CJinYinBulletAction : CBulletAction, BulletRuleInterface
    {
        //子弹效果攻击次数
        private int BulletAttackCount;
        //子弹效果散射范围
        private float BulletAttackRange;
        //子弹已散射次数
        private int tempCount;
        private float tempRange;

        private CJinYinTowerAction TowerAction_;
        private float Rate_;

        public CJinYinBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, int count, float range, CJinYinTowerAction action, float rate)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            BulletAttackCount = count;
            BulletAttackRange = range;
            tempCount = 0;
            tempRange = 0;
            TowerAction_ = action;
            Rate_ = rate;
        }

        public void BulletUpdate()
        {
            if (Target_ != null)
            {
                Obj.transform.LookAt(Target_.transform.position + new Vector3(0,initPosition.y,0));
                Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
            }
            else
            {
                Destroy();
            }
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (Target_ != null && Target_.gameObject == col)
            {
                //自然系状态 无弹射效果
                CheckBuff();
                if (col.tag == "Nature")
                {
                    Destroy();
                }
                else
                {
                    tempCount++;
                    Target_ = GetBulletTarget();

                    //减弱伤害
                    Data_.HurtValue_ = (int)(Data_.HurtValue_ * (1.00f - Rate_));
                }
            }

            if (Target_ == null || tempCount >= BulletAttackCount)
            {
                Destroy();
            }
        }

        public GameObject GetBulletTarget()
        {
            List<CEnemyAction> AllEnemyList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
            List<GameObject> CanEnemyList = new List<GameObject>();

            for (int i = 0; i < AllEnemyList.Count; i++)
            {
                if (AllEnemyList[i] == null)
                {
                    continue;
                }

                if (AllEnemyList[i].Obj == null)
                {
                    continue;
                }

                tempRange = Vector3.Distance(AllEnemyList[i].Obj.transform.position, Target_.transform.position);
                if (tempRange <= BulletAttackRange && AllEnemyList[i].Obj != Target_)
                {
                    CanEnemyList.Add(AllEnemyList[i].Obj);
                }
            }

            if(CanEnemyList.Count > 0)
            {
                return CanEnemyList[UnityEngine.Random.Range(0, CanEnemyList.Count)];
            }
            else
            {
                return null;
            }
        }
    }
}
