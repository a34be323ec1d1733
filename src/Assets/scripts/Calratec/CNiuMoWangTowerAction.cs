using UnityEngine;
using System.Collections.Generic;
namespace Calratec
{
    /// <summary>
    /// 牛魔王塔Action
    /// </summary>
    public class CNiuMoWangTowerAction : CTowerAction, AttackRuleInterface
    {
        public CNiuMoWangTowerAction(CTowerData towerData, Vector3 position, int type = (int)CGameDefine.ActionType.Tower) :
            base(towerData, position, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            base.Start();
            if (parts != null)
            {
                skillOBj_ = parts.Effect_[1];
                SKillEffect_ = skillOBj_.AddComponent<CAction>();
            }
        }

        GameObject skillOBj_;
        CAction SKillEffect_;

        float BuffDataHurt = 0;
        //技能2减速状态维持时间
        float BuffDataTime = 0;

        private CBuffData buffData = new CBuffData();

        public void StartAttackByRule()
        {
            if (bIsAttackStrike)
            {
                SKillEffect_.OnAttackStrike(1f);
                PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, Obj.transform.position, Vector3.zero, 8);
                StartAttack(0.5f);
            }
            else
            {
                SKillEffect_.OnAttack(1f);
                StartAttack(0.4f);
            }
        }

        public void OnKillEnemyHandleEvent()
        {

        }

        int lastAttackCount = 0;
        /// <summary>
        /// 处理牛魔王攻击伤害
        /// </summary>
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)//技能攻击
            {
                BuffDataHurt = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data);
                BuffDataTime = Data.GetTemplete().SkillList_[0].ValueList[3] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[4];
                AttackFirstSkill();//技能处理
            }
            else//普通弹道攻击
            {
                BuffDataHurt = AttackValue;
                AttackNormal();
                if (!parts.Effect_[0].activeSelf)
                {
                    bIsAttackStrike = false;
                    BuffDataTime = Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2]
                        + ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[3];
                }
                else
                {
                    BuffDataTime = Data.GetTemplete().SkillList_[0].ValueList[3] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[4];
                }
                if (attackCount - lastAttackCount >= (Data.GetTemplete().TowerAttackData_.ValueList_[0] - 1))
                {
                    lastAttackCount = attackCount + 1;
                    bIsAttackStrike = true;
                    BuffDataTime = Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2] +
                        ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[3];
                }
            }
        }

        /// <summary>
        /// 普通减速攻击
        /// </summary>
        public void AttackNormal()
        {
            if (!bIsAttackStrike)
            {
                if (buffData == null)
                {
                    buffData = new CBuffData();
                }
                buffData.RangeType_ = EBuffRangeType.Single;
                buffData.Type_ = EBuffType.Normal;
                buffData.BCKind_ = EBuffContinueKind.LifeDec;
                buffData.BuffValue_ = AttackValue;
                buffData.IsRate_ = false;
                buffData.ContinueTime_ = -1;
                buffData.Range_ = 0;
                buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                buffData.FromAction_ = this;
                buffData.NextBuffData_ = null;
                var dizzy_Action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
                if (dizzy_Action!=null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(dizzy_Action, buffData, this);
                }
            }
            else//眩晕攻击
            {
                AttackStrike();
                if (parts.Effect_[0].activeSelf)
                {
                    ThinksquirrelSoftware.Utilities.CameraShake.Shake();
                }
            }
        }
        /// <summary>
        /// 牛魔王打击攻击
        /// </summary>
        void AttackStrike()
        {
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.Range_ = AttackRange_ * 2.13f;
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            buffData.BuffValue_ = BuffDataHurt;
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.ContinueTime_ = -1;
            //下一个buff
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedStop_1;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.IsRate_ = false;
            buffData.NextBuffData_.ContinueTime_ = BuffDataTime;
            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;
            var list = new System.Collections.Generic.List<GameObject>();
            int max = AttackList.AttackListCount();
            for (int i = 0; i < max; i++)
            {
                list.Add(AttackList.GetAttackObjByIndex(i));
            }
            for (int i = 0; i < max; i++)
            {
                var act = ISingleton<CObjectDataManager>.Instance().GetActionByObj(list[i]);
                if (act!=null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(act, buffData, this);
                }
            }
        }

        /// <summary>
        /// 牛魔王普通攻击bufff
        /// </summary>
        private CBuffData AttackNormalBuff()
        {
            CBuffData buff = new CBuffData();
            buff.FromAction_ = this;
            buff.Type_ = EBuffType.Continue;
            buff.RangeType_ = EBuffRangeType.Single;
            buff.BCKind_ = EBuffContinueKind.SpeedStop_1;
            buff.IsRate_ = false;
            buff.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2];
            buff.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            return buff;
        }
        /// <summary>
        /// 处理牛魔王技能
        /// </summary>
        public void AttackFirstSkill()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            STowerSelfEffect towerSelfEffect = new STowerSelfEffect();
            towerSelfEffect.delayTime = Data.GetTemplete().SkillList_[0].ValueList[5] + ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[6];
            towerSelfEffect.effectValue = 0;
            TowerSkillManager_.OnSkillEffcetDelay(towerSelfEffect);
            TowerSkillManager_.ChangeTowerAttackModelEvent(Data.GetTemplete().SkillList_[0].ValueList[5]);
        }

        public void AttackSkill()
        {
            PlayEffect((int)CGameDefine.ETowerPlayEffect.e_state, true);
            bIsAttackStrike = true;
            SKillEffect_.OnSkill1(1);
            towerAction_.OnSkill1(1f);
            StartSkill(1.6f);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }


        public override void OnCompleteSkill1()
        {
            
            SKillEffect_.OnIdle(1);
            base.OnCompleteSkill1();
        }

        public override void OnCompleteAttack()
        {
            
            base.OnCompleteAttack();
        }
    }
}
