using UnityEngine;
using Calratec;

namespace Calratec
{
    public class CGuanYinTowerAction : CTowerAction,AttackRuleInterface
    {
        public CGuanYinTowerAction(CTowerData towerData ,Vector3 position,int level = 1, int type = 2):base(towerData,position,level,type)
        {
            AttackInterface_ = this;
        }

        public override void Start ()
        {
            base.Start ();
        }


        public void StartAttackByRule()
        {
            StartAttack (0.4f);
        }


        public void OnKillEnemyHandleEvent()//enemy dead
        {

        }




        public void AttackDamage(bool is_skill)
        {
            if (is_skill) {
                AttackFirstSkill ();
            } else {
                AttackNormal ();
            }
        }
        public void AttackNormal()
        {
            int count = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[0]*Level_+Data.GetTemplete().TowerAttackData_.ValueList_[1]);
            float angle = 0f;
            for(int i = 0;i < count;i++)
            {
                CBulletData data = new CBulletData ();
                data.FromAction_ = this;
                data.HurtValue_ =  AttackValue;
                data.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[5]*2.13f;
                data.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                data.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[6] *CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
                 data.FromAction_ = this;
                CBuffData cbuff = new CBuffData();
                cbuff.FromAction_ = this;
                cbuff.Type_ = EBuffType.Continue;
                cbuff.BCKind_ = EBuffContinueKind.SpeedDec_1;
                cbuff.RangeType_ = EBuffRangeType.Single;
                cbuff.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[4];//多少秒
                cbuff.IsRate_ = true;
                cbuff.Rate_ = Data.GetTemplete().TowerAttackData_.ValueList_[3]*(1+ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data)*Data.GetTemplete().TowerAttackData_.ValueList_[8]);
                data.BuffData_ = cbuff;
                angle = (i-(count-1)/2)*Data.GetTemplete().TowerAttackData_.ValueList_[2];
                CGuanYinBulletAction ctl = new CGuanYinBulletAction(Data.GetTemplete().PrefabName_+"_Bullet",data,BulletRoot.transform.position,BulletRoot.transform.rotation,attackTarget,Data.GetTemplete().TowerAttackData_.ValueList_[7]*CGlobleConfig.SCENE_ITEM_WIDTH,angle);
                ISingleton<CObjectDataManager>.Instance().AddAction(ctl);
            }
        }
        public void AttackFirstSkill()
        {
                ResumeLayer ();
                ISingleton<CObjectDataManager>.Instance().ResumeSkill ();
                if (ISingleton<CGameSceneControl>.instance.SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
                {
                    Messenger.Broadcast<int,Vector3>(ENatureEventType.EN_TIME_DROPOUT,1,Obj.transform.position);
                }
                else
                {
                CCrystalAction crystalAction = ISingleton<CSceneDataManager>.Instance().CrystalAction_;
                    PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_,crystalAction.Obj.transform.position,Vector3.zero,8);
                    Messenger.Broadcast<int> (ECrystalEventType.EN_CRYSTAL_RECOVER_BLOOD,(int)Data.GetTemplete().SkillList_[0].ValueList[2]);

                }
        }


        public void AttackSkill()
        {
            StartSkill (1.9f);
            towerAction_.OnSkill1 (1);
            PlayEffect (0, true);
            ReadSkillToSetLayer ();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
        }

        public override void OnCompleteSkill1 ()
        {
            base.OnCompleteSkill1 ();
        }

        public override void OnCompleteAttack ()
        {
            base.OnCompleteAttack ();
        }
    }
}
