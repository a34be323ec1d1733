using UnityEngine;
using System.Collections.Generic;
using ThinksquirrelSoftware.Utilities;

namespace Calratec
{
	  public  class CWenShuTowerAction:CTowerAction,AttackRuleInterface {

		    private CBuffData buffData = new CBuffData();
		    public CWenShuTowerAction(CTowerData towerData,Vector3 position,int level=1,int type=2):base(towerData,position,level,type)
		    {
            AttackInterface_ = this;
		    }

		    public override void Start ()
		    {
			      base.Start ();
		    }

		#region AttackRuleInterface implementation

		    public void StartAttackByRule()
		    {
              StartAttack(0.4f);
		    }

		        public void OnKillEnemyHandleEvent ()
		        {
		        }
				
		      public  void AttackDamage (bool is_skill)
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
		    public  void AttackNormal()
		    {
                CBulletData data = new CBulletData();
                data.HurtValue_ = this.AttackValue;
                data.Range_     = 2.13f * (Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2]);
                data.HurtName_  = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                data.Speed_     = Data.GetTemplete().TowerAttackData_.ValueList_[0] * CGlobleConfig.SCENE_ITEM_WIDTH * attackHz;
                data.FromAction_= this;
                CWenShuBulletAction action   = new CWenShuBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",data,BulletRoot.transform.position,BulletRoot.transform.rotation,attackTarget,15f * CGlobleConfig.SCENE_ITEM_WIDTH);
			    ISingleton<CObjectDataManager>.Instance().AddAction(action);
		    }
		
		    public  void AttackFirstSkill ()
		    {
			    ResumeLayer();
			    ISingleton<CObjectDataManager>.Instance().ResumeSkill();
			    CameraShake.Shake();
			
			    if(null == buffData)
			    {
				    buffData = new CBuffData();
			    }
			
			    buffData.FromAction_  = this;
			    buffData.Type_        = EBuffType.Normal;
			    buffData.BCKind_      = EBuffContinueKind.LifeDec;
			    buffData.RangeType_   = EBuffRangeType.Group;
			    buffData.IsRate_      = false;
			    buffData.BuffValue_   = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
			    buffData.SkillRate_   = Data.GetTemplete().SkillList_[0].ValueList[1];
			    buffData.NatrueRate_  = Data.GetTemplete().SkillList_[0].NatrueRate_;
			    buffData.ContinueTime_= -1;
			    buffData.SkillAttackPrefab_ = Data.GetTemplete().TowerAttackData_.AttackEffect_;
			    buffData.IsSKillBuff_ = bIsSkillAttack_;
			     buffData.NextBuffData_               = new CBuffData();
			    buffData.NextBuffData_.Type_         = EBuffType.Continue;
			    buffData.NextBuffData_.BCKind_       = EBuffContinueKind.SpeedStop_2;
			    buffData.NextBuffData_.RangeType_    = EBuffRangeType.Single;
			    buffData.NextBuffData_.IsRate_       = false;
			    buffData.NextBuffData_.ContinueTime_ = (int)(Level_ * Data.GetTemplete().SkillList_[0].ValueList[2] + Data.GetTemplete().SkillList_[0].ValueList[3] + ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[4]);
			    buffData.NextBuffData_.IntervalTime_ = 0f;
			    buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
			    buffData.NextBuffData_.IsSKillBuff_   = bIsSkillAttack_;
			    List<CObject> objList = ISingleton<CObjectDataManager>.instance.GetEnemyAcitonObjList();
			    ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(objList,buffData ,100f,Obj.transform.position,this);
		    }

		    public void AttackSkill()
		    {
			    StartSkill(0.8f);
			    towerAction_.OnSkill1(1f);
			    PlayEffect(0,true);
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
