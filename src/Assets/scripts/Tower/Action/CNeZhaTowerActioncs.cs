using UnityEngine;

namespace Calratec
{
   public class CNeZhaTowerActioncs : CTowerAction,AttackRuleInterface
    {

         private Vector3 attackTargetPostion;
        public CNeZhaTowerActioncs(CTowerData towerData, Vector3 position, int level = 1, int type = 2) :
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
            StartAttack(0.25F);
            attackTargetPostion = attackTarget.transform.position;
        }
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                CreatAttackFirstSkillBullet();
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
            bulletData.HurtValue_ = AttackValue;
            bulletData.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[2]*2.13f;
            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3]*2.13f;
            bulletData.OnceTime_ = 1f;
            bulletData.FromAction_=this;
            float[] value = new float[4];
            value[0] = Data.GetTemplete().TowerAttackData_.ValueList_[0];
            value[1] = Data.GetTemplete().TowerAttackData_.ValueList_[1];
            value[2] = 1+ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data)*Data.GetTemplete().TowerAttackData_.ValueList_[5];
            value[3] = Data.GetTemplete().TowerAttackData_.ValueList_[4] * Level_;
            CNeZhaBulletAction bullet = new CNeZhaBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget,attackTargetPostion,Obj.transform.position, value);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);

        }

        public void AttackSkill()//第一技能
        {
            StartSkill(1.2f);
        towerAction_.OnSkill1(1F);
        OnSkill1Effect(true);
ReadSkillToSetLayer();
        ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);

        }

        void CreatAttackFirstSkillBullet()
        {

            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            float angle = 0;
            for (int i = 0; i < 3; i++)
            {
                CBulletData bulletData = new CBulletData();
                bulletData.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
                bulletData.SkillRate_=Data.GetTemplete().SkillList_[0].ValueList[1];
                bulletData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
                bulletData.Range_ = Data.GetTemplete().SkillList_[0].ValueList[5]*CGlobleConfig.SCENE_ITEM_WIDTH;
                bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                bulletData.Speed_ = 10f;
                
                bulletData.HurtName_ = Data.GetTemplete().SkillList_[0].SkillHitPrefab_;
                bulletData.OnceTime_ = 2f;
                bulletData.FromAction_ = this;
                bulletData.IsSkill_ = bIsSkillAttack_;
               float[] value = new float[4];
                value[0] = Data.GetTemplete().SkillList_[0].ValueList[2];
                value[1] = Data.GetTemplete().SkillList_[0].ValueList[3];
                value[2] = Data.GetTemplete().SkillList_[0].ValueList[4];
                value[3] = Data.GetTemplete().SkillList_[0].ValueList[6]*Level_;
                CNeZhaBulletAction bullet = new CNeZhaBulletAction("prefab_Effect_NeZha_Skill_Bullet", bulletData, BulletRoot.transform.position, BulletRoot.transform.rotation, null, Vector3.zero, Obj.transform.position, value, angle);
                ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
                angle += 120f;

            }
        }
         public override void OnCompleteSkill1()
        {
           OnSkill1Effect(false);
            base.OnCompleteSkill1();

        }




    }
}
