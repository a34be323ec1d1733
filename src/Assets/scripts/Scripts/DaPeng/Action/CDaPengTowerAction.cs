using UnityEngine;

namespace Calratec
{
    //大鹏炮台
    public class CDaPengTowerAction : CTowerAction, AttackRuleInterface
    {
        //技能羽毛散开的总角度
        private const float SKILL_FAN_ANGLE = 60f;
        //技能羽毛的飞行速度
        private const float SKILL_BULLET_SPEED = 15f;

        //技能目标
        private GameObject target;

        public CDaPengTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        public override void Start()
        {
            base.Start();
        }

        #region AttackRuleInterface implementation

        public void StartAttackByRule()
        {
            StartAttack(0.25f);
        }

        public void OnKillEnemyHandleEvent()
        {
        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                DaPengFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        #endregion

        //普通攻击: 追踪目标的羽毛
        public void AttackNormal()
        {
            CBulletData bulletData = new CBulletData();
            bulletData.FromAction_ = this;
            bulletData.Range_ = 0.05f;
            bulletData.HurtValue_ = AttackValue;
            bulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            bulletData.IsSkill_ = bIsSkillAttack_;
            bulletData.BuffData_ = null;

            CDaPengBulletAction bullet = new CDaPengBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet", bulletData,
                BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
        }

        //释放技能
        public void AttackSkill()
        {
            if (null != attackTarget)
            {
                target = attackTarget;
            }
            else
            {
                target = AttackList.GetAttackObjByIndex(0);
            }
            if (null != target)
            {
                Obj.transform.LookAt(new Vector3(target.transform.position.x, 0f, target.transform.position.z));
            }

            StartSkill(1.5f);
            towerAction_.OnSkill1(1f);
            OnSkill1Effect(true);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        //大鹏绝技: 向目标方向扇形射出一排羽毛, 穿过路上的敌人和自然物
        public void DaPengFirstSkill()
        {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            CSkillDataTemplete skill = Data.GetTemplete().SkillList_[0];
            float range = (skill.ValueList[2] * Level_ + skill.ValueList[3]) * 2.13f;
            int count = (int)(skill.ValueList[4] * Level_ + skill.ValueList[5]);

            //羽毛飞过目标点, 离它与出发时一样远时消失: 正前方的羽毛飞出 range
            Vector3 targetPos = BulletRoot.transform.position + Obj.transform.forward * range * 0.5f;

            for (int i = 0; i < count; i++)
            {
                float angle = 0f;
                if (count > 1)
                {
                    angle = -SKILL_FAN_ANGLE * 0.5f + SKILL_FAN_ANGLE * i / (count - 1);
                }

                CBulletData bulletData = new CBulletData();
                bulletData.FromAction_ = this;
                bulletData.Range_ = 0.05f;
                bulletData.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_, Data);
                bulletData.SkillRate_ = skill.ValueList[1];
                bulletData.NatrueRate_ = skill.NatrueRate_;
                bulletData.HurtName_ = skill.SkillHitPrefab_;
                bulletData.Speed_ = SKILL_BULLET_SPEED;
                bulletData.IsSkill_ = bIsSkillAttack_;
                bulletData.BuffData_ = null;

                CDaPengSkillBullet bullet = new CDaPengSkillBullet(skill.SkillAttackPrefab_ + "_" + Level_, bulletData,
                    BulletRoot.transform.position, Obj.transform.rotation, target, angle, targetPos);
                ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
            }

            target = null;
        }

        public override void OnCompleteSkill1()
        {
            OnSkill1Effect(false);
            base.OnCompleteSkill1();
        }

        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }
    }
}
