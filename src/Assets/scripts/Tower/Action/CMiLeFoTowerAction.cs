using UnityEngine;

namespace Calratec
{
    public class CMiLeFoTowerAction : CTowerAction,AttackRuleInterface
    {
        public CMiLeFoTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2) :
            base(towerData, position, level, type)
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
        public void StartAttackByRule()
        {
            
            StartAttack(0.25F);
            AttackMaxCountAttactOnece = 1;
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
         public void OnKillEnemyHandleEvent()
        {
            
        }

        public void AttackNormal()//1.获得对象 2.赋值子弹属性 3.创建子弹 
        {
            CBulletData bulletData = new CBulletData();
            bulletData.FromAction_ = this;
            bulletData.HurtValue_ = AttackValue;
            bulletData.Range_ = 0.05F;
            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[0]*CGlobleConfig.SCENE_ITEM_WIDTH*attackHz;
            bulletData.BuffData_ = null;
            CMiLeFoBulletAction bullet = new CMiLeFoBulletAction(Data.GetTemplete().PrefabName_+"_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);

        }

        public void AttackSkill()//第一技能
        {
            StartSkill(0.5F);
            AttackMaxCountAttactOnece = (int)(Data.GetTemplete().SkillList_[0].ValueList[4]+ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[7]);
            AttackIntervalTimeAttactOnece = Data.GetTemplete().SkillList_[0].ValueList[3];
            
             towerAction_.OnSkill1(1F);
             ReadSkillToSetLayer();
              ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
           
        }
     private void AttackFirstSkill()
        {
            if(AttackCountAttactOnece == 0)
                {
                    ResumeLayer();
                ISingleton<CObjectDataManager>.Instance().ResumeSkill();
                }
            CBulletData bulletData = new CBulletData();
            bulletData.FromAction_ = this;
            bulletData.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
            bulletData.SkillRate_= Data.GetTemplete().SkillList_[0].ValueList[1];
            bulletData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            
            bulletData.Range_ = 2.13f*Data.GetTemplete().SkillList_[0].ValueList[6];
            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletData.Speed_ = Data.GetTemplete().SkillList_[0].ValueList[5] * CGlobleConfig.SCENE_ITEM_WIDTH*attackHz;
            bulletData.IsSkill_ = bIsSkillAttack_;
            bulletData.BuffData_ = null;
            float angle = Data.GetTemplete().SkillList_[0].ValueList[2]*AttackCountAttactOnece;
            CMiLeFoSkillBulletAction bullet = new CMiLeFoSkillBulletAction(Data.GetTemplete().PrefabName_+"_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget,31.95f,-angle,bIsSkillAttack_);
            
            
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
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
            towerAction_.OnIdle(1F);

        }

    }
}
