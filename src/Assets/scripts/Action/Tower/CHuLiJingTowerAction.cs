using UnityEngine;
using System;
using System.Collections.Generic;

namespace Calratec
{
    public class CHuLiJingTowerAction : CTowerAction, AttackRuleInterface
    {
        public CHuLiJingTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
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
            StartAttack(0.2f);
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                 HuLiFirstAttack();
            }
            else
            {
                AttackNormal();
            }
        }

        private CBuffData buffData = new CBuffData();

        private void AttackNormal()
        {
            bool isBuff = false;

            CBulletData bulletData = new CBulletData();
            bulletData.HurtValue_ = AttackValue;
            bulletData.Range_ = 0.05f ;

            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            bulletData.FromAction_ = this;

            bulletData.BuffData_ = null;

            if (ISingleton<CSkillDataManager>.Instance().Ishappen(Data.GetTemplete().TowerAttackData_.ValueList_[0]))
            {
                bulletData.BuffData_ = AttackNormalBuff();
                isBuff = true;
            }

            CHuLiJingBulletAction action = new CHuLiJingBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",
                                                                        bulletData,
                                                                        BulletRoot.transform.position,
                                                                        BulletRoot.transform.rotation,
                                                                        attackTarget, this,isBuff);

            ISingleton<CObjectDataManager>.Instance().AddAction(action);
        }

        /// <summary>
        /// 激活buff，持续时间后激活下次攻击时的状态
        /// </summary>
        public void CreatOtherBuffContinue()
        {
            CBuffData buffData = new CBuffData();
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Single;
            buffData.BCKind_ = EBuffContinueKind.Immune_MoveBack_1;
            buffData.IsRate_ = false;
            //开启状态持续时间
            buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[2];
            buffData.IntervalTime_ = 0.0f;

            var action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);

            if (action != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, buffData, this);
            }
        }

        public void AttackSkill()
        {
            StartSkill(0.8f);
            towerAction_.OnSkill1(1.00f);
            PlayEffect(0, true);

            ReadSkillToSetLayer();

            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        private void HuLiFirstAttack()
        {
            ResumeLayer();
            //恢复技能
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            if(buffData == null)
            {
                buffData = new CBuffData();
            }
            //第一个buff数据的范围buff
            buffData.FromAction_= this;
            buffData.Type_ = EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data);
            buffData.SkillRate_ = (float)Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.IsRate_ = false;
            buffData.Range_ = (float)(Data.GetTemplete().SkillList_[0].ValueList[3] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[4]) * 2.13f;
            buffData.IsSKillBuff_ = bIsAttackStrike;

            //第二个buff数据
            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.MoveBack_2;
            buffData.NextBuffData_.BuffValue_ = 0;
            buffData.NextBuffData_.IsRate_ = false;
            buffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[5];
            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            buffData.NextBuffData_.Offset = new Vector3(0, 1.0f, 0);
            buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;


            List<CObject> actionList = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();

            //攻击
            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(actionList, buffData, buffData.Range_, Obj.transform.position, this);

            //设置沉默状态
            CBuffData markGlobTag = new CBuffData();
            markGlobTag.FromAction_ = this;
            markGlobTag.Type_ = EBuffType.Continue;
            markGlobTag.RangeType_ = EBuffRangeType.Group;
            markGlobTag.BCKind_ = EBuffContinueKind.Immune_MoveBack_1;
            markGlobTag.IsRate_ = false;
            //开启状态持续时间
            markGlobTag.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[2];
            markGlobTag.IntervalTime_ = 0.0f;
            markGlobTag.IsSKillBuff_ = bIsSkillAttack_;

            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(actionList, markGlobTag, buffData.Range_, Obj.transform.position, this);

        }

        private CBuffData AttackNormalBuff()
        {
            CBuffData bulletData = new CBuffData();
            bulletData.FromAction_ = this;
            bulletData.Type_ = EBuffType.Continue;
            bulletData.RangeType_ = EBuffRangeType.Single;
            bulletData.BCKind_ = EBuffContinueKind.MoveBack_1;
            bulletData.IsRate_ = false;
            bulletData.ContinueTime_ = (Data.GetTemplete().TowerAttackData_.ValueList_[1] +
                                        Level_ * Data.GetTemplete().TowerAttackData_.ValueList_[4])*(1f + ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[6]);
            bulletData.IntervalTime_ = 0.0f;
            bulletData.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            bulletData.Offset = new Vector3(0, 1.0f, 0);

            return bulletData;
        }

        public void OnKillEnemyHandleEvent()
        {
        }

        public override void OnCompleteSkill1()
        {
            base.OnCompleteSkill1();
        }
    }
}
