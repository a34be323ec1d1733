using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CHuangPaoTowerAction : CTowerAction, AttackRuleInterface
    {
        public CHuangPaoTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// 定义攻击规则
        /// </summary>
        public void StartAttackByRule()
        {
            StartAttack(0.4f);
            PlayEffect(0, true);

        }

        /// <summary>
        /// 攻击伤害
        /// </summary>
        /// <param name="is_skill"></param>
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                HuangPaoFirstSkillEvent();
            }
            else
            {
                AttackNormal();
            }
        }

        private CBuffData buffData = new CBuffData();

        private void AttackNormal()
        {
            buffData = new CBuffData();
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.Type_ = EBuffType.Normal;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.BuffValue_ = AttackValue;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = -1;
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.FromAction_ = this;

            buffData.Range_ = AttackRange_ * 2.13f;

            //获取攻击目标
            List<GameObject> actionList = new List<GameObject>();
            List<GameObject> actionList_nature = new List<GameObject>();

            int count = AttackList.AttackListCount();
            int count_n = AttackNatureList.AttackListCount();
            for (int i = 0; i < count; i++)
            {
                actionList.Add(AttackList.GetAttackObjByIndex(i));
            }
            for (int i = 0; i < count_n; i++)
            {
                actionList_nature.Add(AttackNatureList.GetAttackObjByIndex(i));
            }

            for (int i = 0; i < count; i++)
            {
                //处理攻击效果
                var action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(actionList[i]);

                if (action != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, buffData, this);
                }
            }

            for (int i = 0; i < count_n; i++)
            {
                //处理自然系目标
                var action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(actionList_nature[i]);

                if (action != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, buffData, this);
                }
            }
        }

        /// <summary>
        /// 技能后攻击
        /// </summary>
        private void HuangPaoFirstSkillEvent()
        {
            ResumeLayer();
            //恢复技能
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            if(buffData == null)
            {
                buffData = new CBuffData();
            }

            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data);
            buffData.SkillRate_ = (float)Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            buffData.Offset = new Vector3(0, 0.65f, 0);
            buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
            buffData.IntervalTime_ = Data.GetTemplete().SkillList_[0].ValueList[3];
            buffData.Range_ = 2.13f * (float)Data.GetTemplete().SkillList_[0].ValueList[2];
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.IsSKillBuff_ = bIsSkillAttack_;

            new CBuffAction(null, buffData, Obj, buffData.Offset, Vector3.zero);
        }

        /// <summary>
        /// 执行塔技能
        /// </summary>
        public void AttackSkill()
        {
            StartSkill(2f);

            towerAction_.OnSkill1(1.00f);

            PlayEffect(1, true);

            PlayEffect(2, true);

            ReadSkillToSetLayer();

            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        public override void OnCompleteSkill1()
        {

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

        public void OnKillEnemyHandleEvent()
        {
        }
    }
}
