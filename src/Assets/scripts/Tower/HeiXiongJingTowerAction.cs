using UnityEngine;
using System.Collections.Generic;
using Calratec;

namespace Calratec
{
    public class CHeiXiongJingTowerAction :  CTowerAction ,AttackRuleInterface
    {
        CBuffData buffData = new CBuffData();
        public CHeiXiongJingTowerAction(CTowerData towerData ,Vector3 position,int level = 1, int type = 2):base(towerData,position,level,type)
        {
            AttackInterface_ = this;
        }
        public override void Start ()
        {
            base.Start ();

        }


        public void OnKillEnemyHandleEvent()//enemy dead
        {
        }

        public void StartAttackByRule()
        {
             StartAttack (0.35f);
            PlayEffect (0, true);
        }
        public void AttackDamage(bool is_skill)
        {
            if (is_skill) {
                OnHeiXiongSkill1 ();
            } else {
                AttackNormal ();
            }
        }

        public override void OnCompleteAttack ()
        {
            PlayEffect (0, false);
            base.OnCompleteAttack ();
        }
        public override void OnCompleteSkill1 ()
        {
            base.OnCompleteSkill1 ();
        }

        public void AttackNormal()
        {
            CBulletData data = new CBulletData ();
            data.FromAction_ = this;
            data.Range_ = 0.05f;
            data.HurtValue_ = AttackValue;
            data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            data.Speed_ =  Data.GetTemplete().TowerAttackData_.ValueList_[2] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
            CBuffData cbuff = new CBuffData();
            cbuff.Type_ = EBuffType.Continue;
            cbuff.BCKind_ = EBuffContinueKind.SpeedStop_1;
            cbuff.RangeType_ = EBuffRangeType.Single;
            cbuff.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[0]*Level_+Data.GetTemplete().TowerAttackData_.ValueList_[1];
            cbuff.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;

            data.BuffData_ = cbuff;
            CHeiXiongJingBulletAction ctl = new CHeiXiongJingBulletAction(Data.GetTemplete().PrefabName_+"_Bullet",data,BulletRoot.transform.position,BulletRoot.transform.rotation,attackTarget);
            ISingleton<CObjectDataManager>.Instance().AddAction(ctl);
        }
        public void AttackSkill () {
            StartSkill (1.4f);
            towerAction_.OnSkill1 (1);
            PlayEffect (1, true);
            PlayEffect (2, true);

            ReadSkillToSetLayer ();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }
        void OnHeiXiongSkill1() {
            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            ThinksquirrelSoftware.Utilities.CameraShake.Shake();
            float range = (Data.GetTemplete().SkillList_[0].ValueList[2]*Level_+Data.GetTemplete().SkillList_[0].ValueList[3])*2.13f;
            CBuffData cbuff = new CBuffData();
            cbuff.FromAction_ = this;
            cbuff.Type_ = EBuffType.Normal;
            cbuff.RangeType_ = EBuffRangeType.Group;
            cbuff.BCKind_ = EBuffContinueKind.LifeDec;
            cbuff.IsRate_ = false;
            cbuff.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
            cbuff.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            cbuff.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            cbuff.ContinueTime_ = -1f;
            cbuff.Range_ = range;
            cbuff.IsSKillBuff_ = bIsSkillAttack_;
            cbuff.FromAction_ = this;
            cbuff.NextBuffData_ = new CBuffData ();
            cbuff.NextBuffData_.Type_ = EBuffType.Continue;
            cbuff.NextBuffData_.BCKind_ = EBuffContinueKind.DamageInc;
            cbuff.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            cbuff.NextBuffData_.Range_ = 1f;
            cbuff.NextBuffData_.IsRate_ = true;
            cbuff.NextBuffData_.Rate_ =Data.GetTemplete().SkillList_[0].ValueList[4];
            cbuff.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[5];
            cbuff.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
            cbuff.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;
            List<CObject> list = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list,cbuff,range,Obj.transform.position,this);
        }

    }
}
