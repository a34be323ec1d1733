using UnityEngine;

namespace Calratec
{
	  //白骨精炮台: 尸毒攻击
	  public class CBaiGuTowerAction:CTowerAction,AttackRuleInterface {
          private GameObject                target;
		    private CBuffData buffData = new CBuffData();
		    public CBaiGuTowerAction(CTowerData towerData,Vector3 position,int level=1,int type=2):base(towerData,position,level,type)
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
             StartAttack(0.3f);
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
		    //打中目标并让它中尸毒, 持续掉血
		    public void AttackNormal()
		    {
			    if(null == buffData)
			    {
				    buffData = new CBuffData();
			    }
			    buffData.FromAction_ = this;
			    buffData.RangeType_ = EBuffRangeType.Single;
			    buffData.Type_   = EBuffType.Normal;
			    buffData.BCKind_ = EBuffContinueKind.LifeDec;
			    buffData.BuffValue_ = AttackValue;
			    buffData.IsRate_     = false;
			    buffData.ContinueTime_ = -1;
			    buffData.Range_    = 0f;
			    buffData.SkillHitPrefab_  = Data.GetTemplete().TowerAttackData_.HurtEffect_;
			    buffData.IsSKillBuff_ = bIsSkillAttack_;

			    //尸毒
			    buffData.NextBuffData_ = new CBuffData();
			    buffData.NextBuffData_.FromAction_ = this;
			    buffData.NextBuffData_.Type_ = EBuffType.Continue;
			    buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
			    buffData.NextBuffData_.BCKind_ = EBuffContinueKind.LifeDec;
			    buffData.NextBuffData_.IsRate_ = false;
			    buffData.NextBuffData_.BuffValue_ = AttackValue * Data.GetTemplete().TowerAttackData_.ValueList_[0];
			    buffData.NextBuffData_.ContinueTime_ = (Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2]) * (1 + ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[4]);
			    buffData.NextBuffData_.IntervalTime_ = 1f;
			    buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;
			    buffData.NextBuffData_.Offset = new Vector3(0,1.5f,0);
			    buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;

			    CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
			    if(obj != null)
			    {
				    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj,buffData,this);
			    }
		    }

		    //白骨精绝技: 在目标处布下白骨阵, 阵中的目标不断掉血
		    public  void AttackFirstSkill ()
		    {
			    ResumeLayer();
			    ISingleton<CObjectDataManager>.Instance().ResumeSkill();

			    CBuffData data = new CBuffData();
			    data.FromAction_   = this;
			    data.Type_         = EBuffType.Continue;
			    data.RangeType_    = EBuffRangeType.Group;
			    data.BCKind_       = EBuffContinueKind.LifeDec;
			    data.IsRate_       = false;
			    data.BuffValue_    = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
			    data.SkillRate_    = Data.GetTemplete().SkillList_[0].ValueList[1];
			    data.NatrueRate_   = Data.GetTemplete().SkillList_[0].NatrueRate_;
			    data.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4] * (1 + ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[7]);
			    data.IntervalTime_ = 1f;
			    data.Range_        = (Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
			    data.SkillHitPrefab_ = Data.GetTemplete().SkillList_[0].SkillHitPrefab_;
			    data.IsSKillBuff_  = bIsSkillAttack_;
			    if(null == target)
			    {
				    target = Obj;
			    }

			    new CBuffAction(Data.GetTemplete().SkillList_[0].SkillContiPrefab_,data,target.transform.position,Vector3.zero,Vector3.zero);
			    target = null;
		    }

		    public  void AttackSkill ()
		    {
			      StartSkill(1.2f);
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
