using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Calratec
{
    //空雀炮台
    public class CKongQueTowerAction : CTowerAction, AttackRuleInterface
    {
        public CKongQueTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        override public void Start()
        {
            base.Start();
        }

        //开始攻击
        public void StartAttackByRule()
        {
            InitAllTargetList();
            StartAttack(0.25f);
        }


        //--------------------begin 释放技能--------------------

        //攻击伤害
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                KongQueFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        //杀死怪物
        public void OnKillEnemyHandleEvent() { }
        //敌人
        private List<GameObject> EnemyTargetList_ = new List<GameObject>();
        //植物
        private List<GameObject> NatrueTargetList_ = new List<GameObject>();

        private string TargetTag_ = string.Empty;
        //初始化副目标列表
        private void InitAllTargetList()
        {
            if (attackTarget != null)
            {
                TargetTag_ = attackTarget.tag;
                EnemyTargetList_.Clear();
                NatrueTargetList_.Clear();
                GameObject TempObj = null;
                //添加任务可攻击列表
                //敌人
                if (TargetTag_ == "Enemy")
                {
                    for (int i = 0; i < AttackList.AttackListCount(); i++)
                    {
                        TempObj = AttackList.GetAttackObjByIndex(i);
                        if (TempObj != null)
                        {
                            if (!EnemyTargetList_.Contains(TempObj))
                                EnemyTargetList_.Add(TempObj);
                        }
                    }
                }
                //植物
                else if (TargetTag_ == "Nature")
                {
                    for (int i = 0; i < AttackNatureList.AttackListCount(); i++)
                    {
                        TempObj = AttackNatureList.GetAttackObjByIndex(i);
                        if (TempObj != null)
                        {
                            if (!NatrueTargetList_.Contains(TempObj))
                                NatrueTargetList_.Add(TempObj);
                        }
                    }
                }
                for (int i = 0; i < EnemyTargetList_.Count; i++)
                {
                    if (EnemyTargetList_[i] == null)
                    {
                        EnemyTargetList_.RemoveAt(i);
                    }
                }

                for (int i = 0; i < NatrueTargetList_.Count; i++)
                {
                    if (NatrueTargetList_[i] == null)
                    {
                        NatrueTargetList_.RemoveAt(i);
                    }
                }                
            }
        }

        public void AttackNormal()
        {
            int bulletCount = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            for (int i = 0; i < bulletCount; i++)
            {
                CBulletData Temp_BulletData = new CBulletData();
                Temp_BulletData.FromAction_ = this;
                Temp_BulletData.HurtValue_ = AttackValue;
                Temp_BulletData.Range_ = 0.05f;
                Temp_BulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                Temp_BulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[2] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
                Temp_BulletData.BuffData_ = null;
                //检测当前攻击目标
                GameObject Target_ = null;
                if (i == 0)
                {
                    Target_ = attackTarget;
                }
                else
                {
                    if (TargetTag_ == "Enemy")
                    {
                        if (EnemyTargetList_.Count > 0)
                        {
                            Target_ = EnemyTargetList_[UnityEngine.Random.Range(0, EnemyTargetList_.Count)];
                        }
                        else if (NatrueTargetList_.Count > 0)
                        {
                            Target_ = NatrueTargetList_[UnityEngine.Random.Range(0, NatrueTargetList_.Count)];
                        }                       
                    }
                    else
                    {
                        if (NatrueTargetList_.Count > 0)
                        {
                            Target_ = NatrueTargetList_[UnityEngine.Random.Range(0, NatrueTargetList_.Count)];
                        }
                        else if (EnemyTargetList_.Count > 0)
                        {
                            Target_ = EnemyTargetList_[UnityEngine.Random.Range(0, EnemyTargetList_.Count)];
                        }
                    }
                }
                if (Target_ != null)
                {
                    CKongQueBulletAction temp_bullet = new CKongQueBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", Temp_BulletData,
                        BulletRoot.transform.position, BulletRoot.transform.rotation, Target_);
                    ISingleton<CObjectDataManager>.Instance().AddAction(temp_bullet);
                    if (EnemyTargetList_.Contains(Target_))
                    {
                        EnemyTargetList_.Remove(Target_);
                    }
                    else if (NatrueTargetList_.Contains(Target_))
                    {
                        NatrueTargetList_.Remove(Target_);
                    }
                }
            }
        }
        public void AttackSkill()
        {
            StartSkill(3.5f);
            towerAction_.OnSkill1(1.0f);
            PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, new Vector3(0, -2.23f, 0f), Vector3.zero, 8f);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }
       
        private CBuffData buffData = new CBuffData();

        //空雀炮塔释放技能，音波来袭
        public void KongQueFirstSkill()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            ThinksquirrelSoftware.Utilities.CameraShake.Shake();

            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.RangeType_ = EBuffRangeType.Single;
            buffData.IsRate_ = false;
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            buffData.ContinueTime_ = -1f;
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;

            var List = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i] != null)
                {
                    //造成技能伤害
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(List[i], buffData, this);
                }
            }
            base.OnCompleteSkill1();
        }
        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }

        public override void OnCompleteAttackStrike()
        {
            base.OnCompleteAttackStrike();
        }

        public override void OnCompleteSkill1()
        {
            towerAction_.OnIdle(1.0f);
        }

        //--------------------end 释放技能--------------------
    }
}
