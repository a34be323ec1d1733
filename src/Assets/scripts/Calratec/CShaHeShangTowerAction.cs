using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 杀河伯塔Action
    /// </summary>
    public class CShaHeShangTowerAction : CTowerAction,AttackRuleInterface
    {
        private CBuffData buffData = new CBuffData();
       
       public CShaHeShangTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = (int)CGameDefine.ActionType.Tower) :
            base(towerData, position, level, type)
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

        /// <summary>
        /// 处理网伤害
        /// </summary>
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)//技能攻击
            {
                ShaHeShangFirstAttack();//技能处理
            }
            else//普通弹道攻击
            {
                AttackNormal();
            }
        }

        /// <summary>
        /// 生成子弹
        /// </summary>
        private void AttackNormal()
        {
            CBulletData data = new CBulletData();
            data.HurtValue_ = AttackValue;
            data.Range_ = 0.05f;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            data.FromAction_ = this;
            data.BuffData_ = null;
            if (attackCount % (int)Data.GetTemplete().TowerAttackData_.ValueList_[2] == 0)
            {
                data.BuffData_ = AttackNormalBuff(data.HurtValue_ * (1+ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[4]));
            }
            CShaHeShangBulletAction bullet = new CShaHeShangBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", data,
                      BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
        }


     public   void AttackSkill()
        {
            StartSkill(0.8f);
            towerAction_.OnSkill1(1);
            PlayEffect((int)CGameDefine.ETowerPlayEffect.e_state, true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        /// <summary>
        /// 处理杀河神技能
        /// </summary>
        void ShaHeShangFirstAttack()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            if (buffData == null)
            {
                buffData = new CBuffData();
            }
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.IntervalTime_ = 0.5f;
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data) * buffData.IntervalTime_;
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            buffData.Offset = new Vector3(0,0.3f*Level_,0);
            buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
            buffData.Range_ = (Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ +
                              Data.GetTemplete().SkillList_[0].ValueList[3])*2.13f;
              buffData.IsSKillBuff_ = bIsSkillAttack_;

            if (attackTarget != null)
            {
                CBuffAction action = new CBuffAction(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, buffData,
              attackTarget, buffData.Offset, buffData.Angle);
            }
            else
            {
                attackTarget = AttackList.GetAttackObjByIndex(0);
                if (attackTarget != null)
                {
                    CBuffAction action = new CBuffAction(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, buffData,
                  attackTarget, buffData.Offset, buffData.Angle);
                }
                else
                {
                    CBuffAction action = new CBuffAction(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, buffData,
 Obj, buffData.Offset, buffData.Angle);
                }  
            }
        }

        /// <summary>
        /// 杀河神普通攻击bufff
        /// </summary>
        /// <param name="damage"></param>
        private CBuffData AttackNormalBuff(float damage)
        {
            float range = (Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ +
                           Data.GetTemplete().TowerAttackData_.ValueList_[1])*2.13f;
            CBuffData buff = new CBuffData();
            buff.FromAction_ = this;
            buff.Type_ = EBuffType.Normal;
            buff.RangeType_ = EBuffRangeType.Group;
            buff.BCKind_ = EBuffContinueKind.LifeDec;
            buff.Range_ = range;
            buff.IsRate_ = false;
            buff.BuffValue_ = damage;
            buff.ContinueTime_ = -1;
            buff.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buff.SkillAttackPrefab_ = Data.GetTemplete().TowerAttackData_.AttackEffect_;
            buff.OnceTime_ = 1f;

            return buff;
        }

        public void OnKillEnemyHandleEvent()
        {

        }

        public override void OnCompleteSkill1()
        {
            PlayEffect((int)CGameDefine.ETowerPlayEffect.e_state,false);
            base.OnCompleteSkill1();
        }
    }
}
