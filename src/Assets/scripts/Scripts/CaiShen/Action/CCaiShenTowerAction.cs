using System;
using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    public class CCaiShenTowerAction : CTowerAction, AttackRuleInterface
    {

        private int AttackAddGold = 0;
        public CCaiShenTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level,type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            AttackAddGold = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[3] + ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[5]);
            base.Start();
        }
        #region AttackRule 接口的实现
        /// <summary>
        /// 开始攻击
        /// </summary>
        public void StartAttackByRule()
        {
            StartAttack(0.2f);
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
            if (!bIsAttackStrike)
            {
                CBulletData bulletData = new CBulletData();
                bulletData.FromAction_ = this;
                bulletData.HurtValue_ = AttackValue;
                bulletData.Range_ = 0.05f;
                bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[0] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
                bulletData.BuffData_ = null;
                bulletData.Offset = new Vector3(0, 0.7f, 0);
                bulletData.BuffData_ = new CBuffData();
                bulletData.BuffData_.FromAction_ = this;
                bulletData.BuffData_.Type_ = EBuffType.Continue;
                bulletData.BuffData_.RangeType_ = EBuffRangeType.Single;
                bulletData.BuffData_.BCKind_ = EBuffContinueKind.AddGold;
                bulletData.BuffData_.ContinueTime_ = 998.0f;
                bulletData.BuffData_.IsRate_ = true;
                bulletData.BuffData_.Rate_ = Data.GetTemplete().TowerAttackData_.ValueList_[4];
                CCaiShenBulletAction child = new CCaiShenBulletAction(Data.GetTemplete().PrefabName_+ "_Bullet", bulletData, BulletRoot.transform.position, new Quaternion(), attackTarget);
    
                ISingleton<CObjectDataManager>.Instance().AddAction(child);
            }
            else {
                AttackStrike();
            }

            int num = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2]);
            if (attackCount % num == 0 && attackTarget != null)
            {
                CObject tmpActionEnemy = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
                if (tmpActionEnemy is CEnemyAction)
                {
                    CEnemyAction action = (CEnemyAction)tmpActionEnemy;
                    Messenger.Broadcast<int, GameObject, int>(EEnemyEventType.EN_ENEMY_DROPOUT, AttackAddGold, action.Obj, 1);

                }
                else if (tmpActionEnemy is CNatureAction)
                {
                    CNatureAction action = (CNatureAction)tmpActionEnemy;
                    Messenger.Broadcast<int, GameObject, int>(ENatureEventType.EN_NATURE_DROPOUT, AttackAddGold, action.Obj, 1);

                }
            }
        }
        private void AttackStrike()
        {
            List<GameObject> list = new List<GameObject>();

            for (int i = 0; i < AttackList.AttackListCount(); i++)
            {
                list.Add(AttackList.GetAttackObjByIndex(i));
            }
            for (int i = 0; i < AttackNatureList.AttackListCount(); i++)
            {
                list.Add(AttackNatureList.GetAttackObjByIndex(i));
            }

            for (int i = 0; i < list.Count; i++)
            {

                CBulletData bulletData = new CBulletData();
                bulletData.FromAction_ = this;
                bulletData.HurtValue_ = AttackValue;
                bulletData.Range_ = 0.05f;
                bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[0] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
                bulletData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;

                bulletData.BuffData_ = null;
                bulletData.IsSkill_ = bIsSkillAttack_;//技能

                bulletData.BuffData_ = new CBuffData();
                bulletData.BuffData_.FromAction_ = this;
                bulletData.BuffData_.Type_ = EBuffType.Continue;
                bulletData.BuffData_.RangeType_ = EBuffRangeType.Single;
                bulletData.BuffData_.BCKind_ = EBuffContinueKind.AddGold;
                bulletData.BuffData_.ContinueTime_ = 998.0f;
                bulletData.BuffData_.IsRate_ = true;
                bulletData.BuffData_.Rate_ = Data.GetTemplete().TowerAttackData_.ValueList_[4]*2;
                bulletData.IsSkill_ = bIsSkillAttack_;
                GameObject effectGameObject = list[i];
                if (effectGameObject != null)
                {
                    CCaiShenBulletAction child = new CCaiShenBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, effectGameObject);

                    ISingleton<CObjectDataManager>.Instance().AddAction(child);
                }
            }
        }
        public void AttackFirstSkill()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            float skillTime = Data.GetTemplete().SkillList_[0].ValueList[3] + ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[4];
            STowerSelfEffect effect = new STowerSelfEffect();
            effect.delayTime = skillTime;
            effect.effectValue = Data.GetTemplete().SkillList_[0].ValueList[2];
            TowerSkillManager_.AddTowerScaleEvent(effect);
            TowerSkillManager_.ChangeTowerAttackModelEvent(skillTime);
        }


        public void AttackSkill()
        {
            StartSkill(1.9f);
            bIsAttackStrike = true;
            towerAction_.OnSkill1(1);

            PlayEffect(0,true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }
        #endregion

        public override void OnCompleteSkill1()
        {

            base.OnCompleteSkill1();
        }

        public override void OnCompleteAttack()
        {

            base.OnCompleteAttack();
        }
    }
     
}
