using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
	  public  class CTuDiGongTowerAction:CTowerAction,AttackRuleInterface {
          
		    public CTuDiGongTowerAction(CTowerData towerData,Vector3 position,int level=1,int type=2):base(towerData,position,level,type)
		    {
            AttackInterface_ = this;
		    }

		    public override void Start ()
		    {
			      base.Start ();
		    }

		#region AttackRuleInterface implementation

		    public  void StartAttackByRule ()
		    {
               StartAttack(0.2f);
		    }
            public void AttackDamage(bool is_skill)
            {
                 if(is_skill)
                 {
                     TuDiGongFirstAttack();
                 }else
                 {
                     AttackNormal();
                 }
            }

		    private void AttackNormal()
		    {
               CBulletData data = new CBulletData();
               data.HurtValue_ = this.AttackValue;
               data.Range_     = 2.13f * Data.GetTemplete().TowerAttackData_.ValueList_[1];
               data.HurtName_  = Data.GetTemplete().TowerAttackData_.HurtEffect_;
               data.Speed_     = Data.GetTemplete().TowerAttackData_.ValueList_[2] * CGlobleConfig.SCENE_ITEM_WIDTH *  attackHz;        // speed
               data.FromAction_= this;
               data.BuffData_  = this.AttackNormalBuff(this.AttackValue);
               CTuDiGongBulletAction action   = new CTuDiGongBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",data,BulletRoot.transform.position,BulletRoot.transform.rotation,attackTarget,4f * CGlobleConfig.SCENE_ITEM_WIDTH);
			         ISingleton<CObjectDataManager>.Instance().AddAction(action);
		    }

        public void AttackSkill()
		    {	    
			    StartSkill(0.8f);
			    towerAction_.OnSkill1(1f);
			    ReadSkillToSetLayer();
			    ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
			
		    }

		    private void TuDiGongFirstAttack()
		    {
			    ResumeLayer();
			    ISingleton<CObjectDataManager>.Instance().ResumeSkill();
			    CBuffData data = new CBuffData();
			    data.FromAction_ = this;
			    data.Type_       = EBuffType.Continue;
			    data.RangeType_  = EBuffRangeType.Group;
			    data.BCKind_     = EBuffContinueKind.Hide;
			    data.BuffValue_ = 0;
			    data.IsRate_    = false;
			    data.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4];
			    data.Range_ = (Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
			    data.SkillAttackPrefab_ = Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_;
			    data.IsSKillBuff_    = bIsSkillAttack_;
			    data.NextBuffData_ = new CBuffData();
			    data.NextBuffData_.FromAction_  = this;
			    data.NextBuffData_.Type_        = EBuffType.Normal;
			    data.NextBuffData_.RangeType_   = EBuffRangeType.Single;
			    data.NextBuffData_.BCKind_      = EBuffContinueKind.LifeDec;
			    data.NextBuffData_.BuffValue_   = ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
			    data.NextBuffData_.SkillRate_   = Data.GetTemplete().SkillList_[0].ValueList[1];
			    data.NextBuffData_.NatrueRate_  = Data.GetTemplete().SkillList_[0].NatrueRate_;
			    data.NextBuffData_.IsRate_      = false;
			    data.NextBuffData_.ContinueTime_ = 0;
			    data.NextBuffData_.SkillHitPrefab_= Data.GetTemplete().TowerAttackData_.HurtEffect_;
			    data.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;
			    CBuffData buffdata = new CBuffData();
			    buffdata.Type_        = EBuffType.Continue;
			    buffdata.RangeType_   = EBuffRangeType.Single;
			    buffdata.BCKind_      = EBuffContinueKind.SpeedStop_2;
			    buffdata.BuffValue_   = 0;
			    buffdata.IsRate_      = false;
			    buffdata.ContinueTime_        = Data.GetTemplete().SkillList_[0].ValueList[4];
			    buffdata.Range_               = (Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
			    buffdata.IsSKillBuff_         = bIsSkillAttack_;
			    GameObject target;
			    if(null!=attackTarget)
			    {
				      target = attackTarget;
			    }else
			    {
				      target = AttackList.GetAttackObjByIndex(0);
				      if(null == target)
				      {
					       target = Obj;
				      } 
			    }
			
			    List<CObject> cObjList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonObjList();
			    if(null != cObjList)
			    {
				      CBuffData         scenedata = new CBuffData();
				      scenedata.Type_     = EBuffType.Normal;
				      scenedata.RangeType_ = EBuffRangeType.Group;
				      scenedata.Range_    = data.Range_;
				      scenedata.SkillAttackPrefab_ = data.SkillAttackPrefab_; 
				      scenedata.Offset = new Vector3(0, 0.2f, 0);
                  new CBuffAction(scenedata.SkillAttackPrefab_,scenedata,target.transform.position,scenedata.Offset,scenedata.Angle);
                  for(int i=0;i<cObjList.Count;++i)
				     {
                        float            distance =0f;
                        if(null!=cObjList[i]&&null!=cObjList[i].Obj)
                        {                  
                           distance  = Vector3.Distance(cObjList[i].Obj.transform.position,target.transform.position);
                           if(distance < data.Range_)
                           {
                           ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(cObjList[i],data,this);
                           ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(cObjList[i],buffdata,this);
						 }
					  }
                   }
			
			
			    }
		    }

		#endregion
		      private CBuffData AttackNormalBuff(int damage)
		      {
			       float range   = Data.GetTemplete().TowerAttackData_.ValueList_[0] * (1 + ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[3]) * 2.13f;
			       CBuffData data = new CBuffData();
			       data.FromAction_ = this;
			       data.Type_       = EBuffType.Normal;
			       data.RangeType_  = EBuffRangeType.Group;
			       data.BCKind_     = EBuffContinueKind.LifeDec;
			       data.Range_      = range;
			       data.IsRate_     = false;
			       data.BuffValue_  = damage;
			       data.ContinueTime_ = -1;
			       data.SkillHitPrefab_  = Data.GetTemplete().TowerAttackData_.HurtEffect_;
			       return data;
		      }
		
		        public void OnKillEnemyHandleEvent ()
		        {
			
		        }

		       public override void OnCompleteSkill1()
		       {
			            base.OnCompleteSkill1();
		       }

	}
}
