using UnityEngine;
using ThinksquirrelSoftware.Utilities;

namespace Calratec
{
	  public class CZhiZhuTowerAction:CTowerAction,AttackRuleInterface {
          private GameObject                target;
		    private CBuffData buffData = new CBuffData();
		    public CZhiZhuTowerAction(CTowerData towerData,Vector3 position,int level=1,int type=2):base(towerData,position,level,type)
		    {
            AttackInterface_ = this;
		    }

		    public override void Start ()
		    {
			      base.Start ();
		    }

		#region AttackRuleInterface implementation

		    public void StartAttackByRule ()
		    {
             StartAttack(0.4f);
		    }

		        public void OnKillEnemyHandleEvent ()
		        {

		        }
				
		        public void AttackDamage (bool is_skill)
		        {
                 if(is_skill)
                 {
                     AttackFirstSkill();
                 }else
                 {
                     AttackNormal();
                 }
		        }

		#endregion
		    public void AttackNormal()
		    {
                  CBulletData data = new CBulletData();
                  data.FromAction_ = this;
                  data.Range_      =  0.05f;
                  data.HurtValue_ = AttackValue;
                  data.Speed_     = Data.GetTemplete().TowerAttackData_.ValueList_[3] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
                  data.HurtName_  = Data.GetTemplete().TowerAttackData_.AttackEffect_;
                  data.IsSkill_  = bIsSkillAttack_;
                  data.BuffData_ = new CBuffData();
                  data.BuffData_.FromAction_= this;
                  data.BuffData_.Type_ = EBuffType.Continue;
                  data.BuffData_.RangeType_ = EBuffRangeType.Group;
                  data.BuffData_.BCKind_    = EBuffContinueKind.LifeDec;
                  data.BuffData_.BuffValue_ = AttackValue * Data.GetTemplete().TowerAttackData_.ValueList_[1];
                  data.BuffData_.Range_     = Data.GetTemplete().TowerAttackData_.ValueList_[0] * 2.13f;
                  data.BuffData_.IsRate_    = false;
                  data.BuffData_.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[2];
                  data.BuffData_.IntervalTime_ = 1f; 
                  data.BuffData_.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
                  data.BuffData_.Offset = new Vector3(0,1.5f,0);
                  data.BuffData_.IsSKillBuff_ = bIsSkillAttack_;
                  CZhiZhuBulletAction action   = new CZhiZhuBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",data,BulletRoot.transform.position,BulletRoot.transform.rotation,attackTarget,this);
                  ISingleton<CObjectDataManager>.Instance().AddAction(action);
		    }

		    public void OnBulletColliderBuff()
		    {
              CBuffData data = new CBuffData();
             data.FromAction_ = this;
             data.Type_     = EBuffType.Continue;
             data.RangeType_ = EBuffRangeType.Group;
             data.BCKind_    = EBuffContinueKind.LifeDec;
             data.BuffValue_ = AttackValue * Data.GetTemplete().TowerAttackData_.ValueList_[1];
             data.Range_     = Data.GetTemplete().TowerAttackData_.ValueList_[0]* (1 + ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[4]) * 2.13f;
             data.IsRate_    = false;
             data.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[2];
             data.IntervalTime_ = 1f;
             data.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
             data.Offset = new Vector3(0,1.5f,0);
		     data.IsSKillBuff_ = bIsSkillAttack_;
             new CBuffAction(string.Empty,data,attackTarget,Vector3.zero,Vector3.zero);
		    }
		
		    public  void AttackFirstSkill ()
		    {
			    ResumeLayer();
			    ISingleton<CObjectDataManager>.Instance().ResumeSkill();
                 
			    if(null == buffData)
			    {
				     buffData = new CBuffData();
			    }
			    buffData.FromAction_   = this;
			    buffData.Type_         = EBuffType.Continue;
			    buffData.RangeType_    = EBuffRangeType.Group;
			    buffData.BCKind_       = EBuffContinueKind.SpeedDec_2;
			    buffData.IsRate_       = true;
			    buffData.IsSKillBuff_  = bIsSkillAttack_;
			    buffData.Rate_         = Data.GetTemplete().SkillList_[0].ValueList[2];
			    buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[3] +  ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[6];
			    buffData.AddContinueTime_  = 0.5f;
			    buffData.IntervalTime_     = 0.5f;
			    buffData.Range_            = (Data.GetTemplete().SkillList_[0].ValueList[4] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[5]) * 2.13f;
			    if(null == target)
			    {
				    target = Obj;
			    }
			
			    new CBuffAction(" ",buffData,target,Vector3.zero,Vector3.zero);
		    }
		    public  void AttackSkill ()
		    {
			      StartSkill(1.5f);
			      towerAction_.OnSkill1(1f);
			      OnSkill1Effect(true);
			      if( null!=attackTarget)
			      {
				      target = attackTarget;
			      }else
			      {
				      target = AttackList.GetAttackObjByIndex(0);
			      }
			      if(null == target)
			      {
				      target = Obj;
			      }
			      PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ +"_" + Level_,target.transform.position,new Vector3(0,0.3f,0),Data.GetTemplete().SkillList_[0].ValueList[3] + 2.5f);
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
			
	}
}
