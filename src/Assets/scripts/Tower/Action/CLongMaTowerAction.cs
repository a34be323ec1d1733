using UnityEngine;
namespace Calratec
{
    public class CLongMaTowerAction : CTowerAction,AttackRuleInterface
    {

        CBuffData buffData = new CBuffData();
        public CLongMaTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2) :
            base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }
        public override void Start()
        {
            base.Start();
        }
           public void AttackDamage(bool isskill)
        {
            if (isskill)
            {
                PlayEffect(0,false);
                ResumeLayer();
                ISingleton<CObjectDataManager>.Instance().ResumeSkill();
                LongMaFirstSkill();
            }
            else
            {
              
                AttackNormal();
            }
        }

         public void OnKillEnemyHandleEvent()
        {
            
        }
        public void StartAttackByRule()
        {
           
            Attack();
        }

        public void Attack()
        {
            StartAttack(0.2f);

        }

        public void AttackNormal()
        {
            CBulletData bulletData = new CBulletData();
            bulletData.FromAction_ = this;
            bulletData.Range_ = 0.05F;
            bulletData.HurtValue_ = AttackValue;
            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * CGlobleConfig.SCENE_ITEM_WIDTH*attackHz;
            bulletData.BuffData_ = new CBuffData();
            bulletData.BuffData_.FromAction_ = this;
            bulletData.BuffData_.Type_ = EBuffType.Continue;
            bulletData.BuffData_.RangeType_ = EBuffRangeType.Single;
            bulletData.BuffData_.BCKind_ = EBuffContinueKind.SpeedDec_1;
            bulletData.BuffData_.IsRate_ = true;
            bulletData.BuffData_.Rate_ = (Data.GetTemplete().TowerAttackData_.ValueList_[0]*Level_+Data.GetTemplete().TowerAttackData_.ValueList_[1]) * (1+ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[4]);
            bulletData.BuffData_.ContinueTime_ =  Data.GetTemplete().TowerAttackData_.ValueList_[2];
            bulletData.BuffData_.IntervalTime_ = 0 ;
            bulletData.BuffData_.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
            
            bulletData.Offset = new Vector3(0F, 0.2F, 0f);
            CLongMaBulletAction bullet = new CLongMaBulletAction(Data.GetTemplete().PrefabName_+"_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);

        }

        public void AttackSkill()//第一技能
        {
            StartSkill(1.6f);
        towerAction_.OnSkill1(1F);
        PlayEffect(0,true);
        ReadSkillToSetLayer();
         ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);

        }

        public void LongMaFirstSkill()//第一技能
        {
        CBulletData bulletData = new CBulletData();
        bulletData.FromAction_ = this;
        bulletData.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
        bulletData.SkillRate_=Data.GetTemplete().SkillList_[0].ValueList[1];
        bulletData.Speed_ = 15;
        bulletData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
        bulletData.IsSkill_ = bIsSkillAttack_;
        CLongMaSkillBullet bullet = new CLongMaSkillBullet("prefab_Effect_LongMaSkill_Bullet",bulletData,new Vector3(20F,0.7F,0),new Quaternion(),null,this);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
        }

         public void LongMaFristSkillCollider(GameObject obj)
        {
            if(obj == null)
            {
                return;
            }
            if(buffData == null)
            {
                 buffData = new CBuffData();
            }

            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Single;
            buffData.BCKind_ = EBuffContinueKind.Shock;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[6];
            buffData.BuffValue_ = Data.GetTemplete().SkillList_[0].ValueList[5];
            buffData.BuffValue_ *= CGlobleConfig.SCENE_ITEM_WIDTH;
            
            // 减速
            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedDec_2;
            buffData.NextBuffData_.IsRate_ = true;
            buffData.NextBuffData_.Rate_ = Data.GetTemplete().SkillList_[0].ValueList[2]*Level_+Data.GetTemplete().SkillList_[0].ValueList[3];
            buffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4] * (1+ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[7]) ;

            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            buffData.Offset = new Vector3(0F, 0.2F, 0f);
            CObject actionObj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(obj);
            if(actionObj != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(actionObj,buffData,this);
            }
        }

    }
}
