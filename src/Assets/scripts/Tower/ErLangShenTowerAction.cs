using UnityEngine;
using System.Collections.Generic;
using Calratec;

namespace Calratec
{
    public class CErLangShenTowerAction : CTowerAction,AttackRuleInterface
    {
        Dictionary<int,List<CScenePath>> bulletPath = new Dictionary<int,List<CScenePath>>();
        List<int> bulletTransmitPoints_ = new List<int>();
        public CErLangShenTowerAction (CTowerData towerData ,Vector3 position,int level = 1, int type = 2):base(towerData,position,level,type)
        {
            AttackInterface_ = this;
            Messenger.AddListener<GameObject,GameObject>( ErLangShenAttackDamageEvent,ESystemEventType.EN_ERLANGSHEN_BULLET );
        }

        public override void Start ()
        {
            base.Start ();
            bulletPath = ISingleton<CGameSceneControl>.Instance ().AllPathDic;
            bulletTransmitPoints_ = GetBulletTransmitPoints(ISingleton<CGameSceneControl>.Instance().SceneData_.TransmitPoints_);
        }

        public void OnKillEnemyHandleEvent()//enemy dead
        {

        }

        public void AttackDamage(bool is_skill)
        {
            if (is_skill) {
                FristSkillDamage ();
            } else {
                NormalAttackDamange();
            }
        }

        public void StartAttackByRule()
        {
            PlayEffect (0, false);

            StartAttack (0.4f);
        }

        public void NormalAttackDamange()
        {

            PlayEffect (0, true);
            STowerSelfEffect effect = new STowerSelfEffect ();
            effect.delayTime = 0.4f;
            effect.effectValue = 0;
            TowerSkillManager_.OnSkillEffcetDelay(effect);
        }

        public override void OnCompleteSkill1 ()
        {
            base.OnCompleteSkill1 ();

        }

        public override void OnCompleteAttack ()
        {
            PlayEffect (0, false);

            base.OnCompleteAttack ();
        }

        void FristSkillDamage()
        {
            ResumeLayer ();
            ISingleton<CObjectDataManager>.Instance ().ResumeSkill ();
            for(int i = 0;i < bulletPath.Count; i++)
            {
                CBulletData data = new CBulletData ();
                data.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage (Level_,Data)/(i+1);
                data.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
                data.Range_ = 2.13f;
                data.HurtName_ =  Data.GetTemplete().SkillList_[0].SkillHitPrefab_;
                data.Speed_ = Data.GetTemplete().SkillList_[0].ValueList[5] *2.13f;
                data.IsSkill_ = bIsSkillAttack_;
                data.FromAction_ = this;
                CBuffData cbuff = new CBuffData();
                cbuff.Type_ = EBuffType.Continue;
                cbuff.BCKind_ = EBuffContinueKind.Repel;
                cbuff.RangeType_ = EBuffRangeType.Single;
                cbuff.ContinueTime_ =Data.GetTemplete().SkillList_[0].ValueList[3];
                cbuff.BuffValue_ = -Data.GetTemplete().SkillList_[0].ValueList[4]*2.13f;
                cbuff.IsSKillBuff_ = bIsSkillAttack_;
                data.BuffData_ = cbuff;
                CErLangShenSkillBulletAction ctl = new CErLangShenSkillBulletAction(Data.GetTemplete().PrefabName_+"_Bullet",data,BulletRoot.transform.position,BulletRoot.transform.rotation,attackTarget,GetBulletPath(bulletPath[i]),bulletTransmitPoints_);
                ISingleton<CObjectDataManager>.Instance().AddAction(ctl);
            }
        }
        private List<CScenePath> GetBulletPath(List<CScenePath> path)
        {
            List<CScenePath> newpath = new List<CScenePath>();
            for(int i = path.Count-1;i>=0;i--)
            {
                CScenePath spath = new CScenePath();
                spath.bIsHorizontal_ = !path[i].bIsHorizontal_;   
                spath.pos = path[i].pos;
                newpath.Add(spath);
        
            }
            return newpath;

        }
        private List<int> GetBulletTransmitPoints(List<int> translist)
        {
            List<int> newtranslist = new List<int>(); 
            if (translist.Count > 0)
            {
                for(int i = translist.Count-1;i>=0;i--)
                {
                    int transnum = translist[i];
                    newtranslist.Add(transnum);

                }    
            }
            return newtranslist;
        }

        public void AttackSkill()
        {
            StartSkill (1.2f);
            ReadSkillToSetLayer ();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
            towerAction_.OnSkill1 (1);

        }

        public void ErLangShenAttackDamageEvent(GameObject target,GameObject parent)
        {
            if(target == null ||parent != Obj)
                return;
            CBuffData cbuff = new CBuffData();
            cbuff.RangeType_ = EBuffRangeType.Single;
            cbuff.Type_ = EBuffType.Normal;
            cbuff.BCKind_ = EBuffContinueKind.LifeDec;
            cbuff.BuffValue_ = AttackValue;
            cbuff.IsRate_ = false;
            cbuff.ContinueTime_ = -1;
            cbuff.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            cbuff.FromAction_ = this;
            cbuff.IsSKillBuff_ = bIsSkillAttack_;
            CObject action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(target);
            if(action != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action,cbuff,this);
            }
        }

        public override void Destroy ()
        {
            Messenger.RemoveListener<GameObject,GameObject>( ErLangShenAttackDamageEvent,ESystemEventType.EN_ERLANGSHEN_BULLET );
            base.Destroy ();
        }
    }
}
