using UnityEngine;
using System;
using System.Collections.Generic;

namespace Calratec
{
    public class CJinYinTowerAction : CTowerAction, AttackRuleInterface
    {
        private GameObject tempAttackTarget;
        private CBuffData buffData = new CBuffData();

        public CJinYinTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            base.Start();
        }

        public void StartAttackByRule()
        {
            StartAttack(0.4f);
        }

        public void OnKillEnemyHandleEvent()
        {

        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                JinYinAttackFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        public void AttackNormal()
        {
            CBulletData bulletData = new CBulletData();
            bulletData.HurtValue_ = AttackValue;
            bulletData.Range_ = 0.05f;

            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[4] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            bulletData.FromAction_ = this;
            bulletData.OnceTime_ = 0.7f;

            //获取子弹效果值
            int bulletCount = (int)(Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[1] + Data.GetTemplete().TowerAttackData_.ValueList_[2]);
            float bulletRange = Data.GetTemplete().TowerAttackData_.ValueList_[0] * 2.13f;
            float bulletRate = Data.GetTemplete().TowerAttackData_.ValueList_[3];

            CJinYinBulletAction action = new CJinYinBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",
                                                                        bulletData,
                                                                        BulletRoot.transform.position,
                                                                        BulletRoot.transform.rotation,
                                                                        attackTarget, bulletCount, bulletRange, this, bulletRate);

            ISingleton<CObjectDataManager>.Instance().AddAction(action);
        }


        /// <summary>
        /// 第一个技能前获取攻击对象
        /// </summary>
        public void GetFirstSkillAttackTarget()
        {
            if (attackTarget != null)
            {
                tempAttackTarget = attackTarget;
            }
            else
            {
                tempAttackTarget = null;
                float attackRange = (float)Data.GetTemplete().SkillList_[0].ValueList[2];
                float range = 0;
                List<CEnemyAction> ActionList = ISingleton<CObjectDataManager>.instance.GetEnemyAcitonList();

                for (int i = 0; i < ActionList.Count; i++)
                {
                    if (ActionList[i] == null)
                    {
                        continue;
                    }
                    if (ActionList[i].Obj == null)
                    {
                        continue;
                    }

                    range = Vector3.Distance(Obj.transform.position, ActionList[i].Obj.transform.position);

                    if (range < attackRange)
                    {
                        tempAttackTarget = ActionList[i].Obj;
                    }
                }
            }
        }

        /// <summary>
        /// 第一个技 直接伤害术
        /// </summary>
        public void JinYinAttackFirstSkill()
        {
            if (tempAttackTarget == null)
            {
                return;
            }

            var action = ISingleton<CObjectDataManager>.instance.GetEnemyByObj(tempAttackTarget);

            if (action == null)
            {
                return;
            }

            var type = action.Data_.templete_.EnemyType_;

            if (type == EnemyType.EnemyBoss || type == EnemyType.TowerBoss || type == EnemyType.RandomBoss)
            {
                if(buffData == null)
                {
                    buffData = new CBuffData();
                }

                buffData.RangeType_ = EBuffRangeType.Single;
                buffData.Type_ = EBuffType.Normal;
                buffData.BCKind_ = EBuffContinueKind.LifeDec;
                buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data);
                buffData.SkillRate_ = (float)Data.GetTemplete().SkillList_[0].ValueList[1];
                buffData.IsSKillBuff_ = bIsSkillAttack_;
                buffData.FromAction_ = this;
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, buffData, this);

                if (buffData.BuffValue_ < action.HP)
                {
                    return;
                }
            }

            //吞食状态
            CBuffData markGlobTag = new CBuffData();
            markGlobTag.Type_ = EBuffType.Normal;
            markGlobTag.BCKind_ = EBuffContinueKind.Ingulf;
            markGlobTag.ContinueTime_ = -1;
            markGlobTag.BuffValue_ = 10;       //吞食前置状态吞食值
            markGlobTag.FromAction_ = this;
            markGlobTag.Obj = parts.Weapon_;
            markGlobTag.IsSKillBuff_ = bIsSkillAttack_;

            if (action != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, markGlobTag, this);
                Messenger.Broadcast<int, GameObject, int>(EEnemyEventType.EN_ENEMY_DROPOUT, action.Data_.SilverCoin_, action.Obj, 0);
            }
        }

        /// <summary>
        /// 第一个技能
        /// </summary>
        public void AttackSkill()
        {
            GetFirstSkillAttackTarget();

            StartSkill(1.00f);
            towerAction_.OnSkill1(1.00f);
            OnSkill1Effect(true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        public override void OnCompleteSkill1()
        {
            OnSkill1Effect(false);
            //恢复技能
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            base.OnCompleteSkill1();
        }

        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }

    }
}
