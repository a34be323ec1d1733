using UnityEngine;
using System;

namespace Calratec
{
    public class CHongHaiErTowerAction : CTowerAction, AttackRuleInterface
    {
        public CHongHaiErTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2) : base (towerData, position, level, type)
        {
            AttackInterface_ = this;
            Messenger.AddListener<GameObject, GameObject>(HongHaiErFirstSkillDamageEvent, ESystemEventType.EN_HONGHAIER_SKILL_BULLET);
        }

        public override void Start()
        {
            AttackMaxCountAttactOnece = (int)(Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[0] + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            AttackIntervalTimeAttactOnece = Data.GetTemplete().TowerAttackData_.ValueList_[3];

            base.Start();
        }

        public void StartAttackByRule()
        {
            StartAttack(0.25f);

            AttackMaxCountAttactOnece = (int)(Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[0] + Data.GetTemplete().TowerAttackData_.ValueList_[1]);
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                HongHaiErFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        public void OnKillEnemyHandleEvent()
        {
        }

        public void AttackNormal()
        {
            float start = 0f;

            CBulletData bulletData = new CBulletData();
            bulletData.FromAction_ = this;
            bulletData.HurtValue_ = AttackValue;
            bulletData.Range_ = 2.13f * (float)Data.GetTemplete().TowerAttackData_.ValueList_[6];

            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[4] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;

            bulletData.BuffData_ = null;

            start = (AttackCountAttactOnece - (AttackMaxCountAttactOnece - 1) / 2) * Data.GetTemplete().TowerAttackData_.ValueList_[2];

            CHongHaiErBulletAction action = new CHongHaiErBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",
                                                                        bulletData,
                                                                        BulletRoot.transform.position,
                                                                        BulletRoot.transform.rotation,
                                                                        attackTarget, Data.GetTemplete().TowerAttackData_.ValueList_[5] * CGlobleConfig.SCENE_ITEM_WIDTH, start);

            ISingleton<CObjectDataManager>.Instance().AddAction(action);
        }

        public void AttackSkill()
        {
            StartSkill(1.9f);
            AttackMaxCountAttactOnece = 1;

            towerAction_.OnSkill1(1.00f);

            OnSkill1Effect(true);

            ReadSkillToSetLayer();

            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);

            if (parts != null)
            {
                parts.BulletCollider.GetComponent<Collider>().enabled = false;
            }
        }

        public void HongHaiErFirstSkill()
        {
            ResumeLayer();
            //恢复技能
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            if (parts != null)
            {
                parts.BulletCollider.GetComponent<Collider>().enabled = true;
            }
        }

        public void HongHaiErFirstSkillDamageEvent(GameObject target, GameObject parent)
        {
            if (target == null || parent != Obj) return;

            CBuffData buffData = new CBuffData();
            buffData.RangeType_ = EBuffRangeType.Single;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data);
            buffData.SkillRate_ = (float)Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = -1;
            buffData.Range_ = 1;
            buffData.SkillHitPrefab_ = Data.GetTemplete().SkillList_[0].SkillHitPrefab_;
            buffData.FromAction_ = this;
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            var action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(target);

            if (action != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, buffData, this);
            }
        }


        private void HongHaiErSecondSkill()
        {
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
            OnSkill1Effect(false);

            base.OnCompleteSkill1();
        }

        public override void Destroy()
        {
            Messenger.RemoveListener<GameObject, GameObject>(HongHaiErFirstSkillDamageEvent, ESystemEventType.EN_HONGHAIER_SKILL_BULLET);
            base.Destroy();
        }

    }
}
