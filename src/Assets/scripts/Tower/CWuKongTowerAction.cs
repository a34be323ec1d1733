using UnityEngine;
using System.Collections.Generic;
using ThinksquirrelSoftware.Utilities;

namespace Calratec
{
	  public class CWuKongTowerAction:CTowerAction,AttackRuleInterface {
		    private CBuffData buffData = new CBuffData();
		    public CWuKongTowerAction(CTowerData towerData,Vector3 position,int level=1,int type=2):base(towerData,position,level,type)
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
			    if(null == buffData)
			    {
				    buffData   = new CBuffData();
			    }
			    buffData.RangeType_ = EBuffRangeType.Single;
			    buffData.Type_   = EBuffType.Normal;
			    buffData.BCKind_ = EBuffContinueKind.LifeDec;
			    buffData.BuffValue_ = AttackValue;
			    buffData.IsRate_     = false;
			    buffData.ContinueTime_ = -1;
			    buffData.Range_    = 0f;
			    buffData.SkillHitPrefab_  = Data.GetTemplete().TowerAttackData_.HurtEffect_;
			    buffData.IsSKillBuff_ = bIsSkillAttack_;
			    buffData.FromAction_ = this;

			    if(ISingleton<CSkillDataManager>.instance.Ishappen(Data.GetTemplete().TowerAttackData_.ValueList_[0]))
			    {
				      buffData.BuffValue_ = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[1] * buffData.BuffValue_ + Data.GetTemplete().TowerAttackData_.ValueList_[2] * ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data));
				      buffData.SkillHitPrefab_ = "prefab_Effect_WuKong_crit_hit";
			    }
			    CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
			    if(obj !=null)
			    {
				    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj,buffData,this);
			    }
		    
		    }
		
		    public void AttackFirstSkill()
		    {
			    ResumeLayer();
			    ISingleton<CObjectDataManager>.Instance().ResumeSkill();
			    CameraShake.Shake();
			    Vector3 pos     = Obj.transform.position + Obj.transform.forward * Data.GetTemplete().SkillList_[0].ValueList[4] * 2.13f;
			    float  range    = ((Level_ * Data.GetTemplete().SkillList_[0].ValueList[2]  + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f);
			    if(null == buffData)
			    {
				    buffData = new CBuffData();
			    }
			    buffData.FromAction_= this;
			    buffData.Type_   = EBuffType.Normal;
			    buffData.BCKind_ = EBuffContinueKind.LifeDec;
			    buffData.RangeType_ = EBuffRangeType.Single;
			    buffData.IsRate_    = false;
			    buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
			    buffData.SkillRate_        = Data.GetTemplete().SkillList_[0].ValueList[1];
			    buffData.ContinueTime_     = -1;
			    buffData.SkillHitPrefab_  = Data.GetTemplete().TowerAttackData_.HurtEffect_;
			    buffData.NatrueRate_       = Data.GetTemplete().SkillList_[0].NatrueRate_;
                buffData.IsSKillBuff_      =bIsSkillAttack_;
			    List<CObject> cobjList     = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
			    ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(cobjList,buffData ,range,pos,this);
		    }
		
		     public void AttackSkill()
		    {
			    StartSkill(1.9f);
			    towerAction_.OnSkill1(1f);
			    OnSkill1Effect(true);
			    ReadSkillToSetLayer();
			    ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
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
