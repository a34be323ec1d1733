using System;
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CChangETowerAction : CTowerAction, AttackRuleInterface
    {
        private CBuffData data = new CBuffData();
        public CChangETowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            base.Start();
        }

        public override void Update()
        {
            if (AttackCountAttactOnece == AttackMaxCountAttactOnece && bIsSkillAttack_)
            {
                AttackCountAttactOnece = 0;
                AttackMaxCountAttactOnece = 1;
                base.OnCompleteSkill1();
            }
            base.Update();
        }

        #region AttackRule 接口的实现
        /// <summary>
        /// 开始攻击
        /// </summary>
        public void StartAttackByRule()
        {
            AttackMaxCountAttactOnece = 1;
            StartAttack(0.4f);
        }

        public void OnKillEnemyHandleEvent()
        {
    
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                AttackFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }
        #endregion

        #region 攻击 
        public void AttackNormal()
        {
            if (data == null)
            {
                data = new CBuffData();
            }
            data.RangeType_ = EBuffRangeType.Single;
            data.Type_ = EBuffType.Normal;
            data.BCKind_ = EBuffContinueKind.LifeDec;
            data.BuffValue_ = AttackValue;
            data.IsRate_ = false;
            data.ContinueTime_ = -1;
            data.Range_ = 0;
            data.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.FromAction_ = this;
            data.OnceTime_ = 0.5f;
            CObject actionEnemy = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
            if (actionEnemy != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(actionEnemy, data, this);
            }

        }

        // 技能1
        public void AttackFirstSkill()
        {
            if (AttackCountAttactOnece == 0)
            {
                ResumeLayer();
                ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            }

            CBuffData skillBuffData = new CBuffData();
            skillBuffData.FromAction_ = this;
            skillBuffData.Type_ = EBuffType.Normal;
            skillBuffData.BCKind_ = EBuffContinueKind.LifeDec;
            skillBuffData.RangeType_ = EBuffRangeType.Single;
            skillBuffData.IsRate_ = false;
            skillBuffData.BuffValue_ = ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data);
            skillBuffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            skillBuffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            skillBuffData.ContinueTime_ = 0;
            skillBuffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            skillBuffData.IsSKillBuff_ = bIsSkillAttack_;
            skillBuffData.OnceTime_ = 0.5f;

            skillBuffData.NextBuffData_ = new CBuffData();
            skillBuffData.NextBuffData_.FromAction_ = this;
            skillBuffData.NextBuffData_.Type_ = EBuffType.Continue;
            skillBuffData.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedStop_1;
            skillBuffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            skillBuffData.NextBuffData_.IsRate_ = false;
            skillBuffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[7];
            skillBuffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            skillBuffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;

            List<CObject> actionEnemyList;
            if(skillBuffData.NatrueRate_ > 0)
            {
                actionEnemyList = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
            }
            else
            {
                actionEnemyList = ISingleton<CObjectDataManager>.instance.GetEnemyAcitonObjList();
            }

            if (actionEnemyList != null && actionEnemyList.Count > 0)
            {
                int num = UnityEngine.Random.Range(0, actionEnemyList.Count);
                if (actionEnemyList[num] != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(actionEnemyList[num], skillBuffData, this);
                }
            }
            else
            {
                AttackCountAttactOnece = AttackMaxCountAttactOnece-1;
            }
        }

        // 技能1
        public void AttackSkill()
        {
            AttackMaxCountAttactOnece = (int)(Level_ * Data.GetTemplete().SkillList_[0].ValueList[5] + Data.GetTemplete().SkillList_[0].ValueList[6]);
            AttackIntervalTimeAttactOnece = Data.GetTemplete().SkillList_[0].ValueList[4];
            StartSkill(1.2f);
            towerAction_.OnSkill1(1);
            OnSkill1Effect(true); 
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }
        #endregion

        // 技能动作播放完毕
        public override void OnCompleteSkill1()
        {
            OnSkill1Effect(false);
            towerAction_.OnIdle(1f);
        }

        // 攻击动作播放完成
        public override void OnCompleteAttack()
        {
        
            base.OnCompleteAttack();
        }
    }
}
