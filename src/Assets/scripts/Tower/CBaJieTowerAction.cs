using UnityEngine;
using System.Collections.Generic;
using ThinksquirrelSoftware.Utilities;

namespace Calratec
{
	  //猪八戒炮台: 近身钉耙攻击
	  public class CBaJieTowerAction:CTowerAction,AttackRuleInterface {
		    private CBuffData buffData = new CBuffData();
		    public CBaJieTowerAction(CTowerData towerData,Vector3 position,int level=1,int type=2):base(towerData,position,level,type)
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
		    //钉耙打目标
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
			    buffData.NextBuffData_ = null;
			    buffData.FromAction_ = this;

			    CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(attackTarget);
			    if(obj !=null)
			    {
				    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj,buffData,this);
			    }
		    }

		    //八戒绝技: 钉耙砸地, 伤害身边的目标并把敌人定住
		    public void AttackFirstSkill()
		    {
			    ResumeLayer();
			    ISingleton<CObjectDataManager>.Instance().ResumeSkill();
			    CameraShake.Shake();
			    float  range    = (Level_ * Data.GetTemplete().SkillList_[0].ValueList[2]  + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
			    if(null == buffData)
			    {
				    buffData = new CBuffData();
			    }
			    buffData.FromAction_= this;
			    buffData.Type_   = EBuffType.Normal;
			    buffData.BCKind_ = EBuffContinueKind.LifeDec;
			    buffData.RangeType_ = EBuffRangeType.Group;
			    buffData.IsRate_    = false;
			    buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
			    buffData.SkillRate_        = Data.GetTemplete().SkillList_[0].ValueList[1];
			    buffData.ContinueTime_     = -1;
			    buffData.Range_            = range;
			    buffData.SkillHitPrefab_  = Data.GetTemplete().SkillList_[0].SkillHitPrefab_;
			    buffData.NatrueRate_       = Data.GetTemplete().SkillList_[0].NatrueRate_;
                buffData.IsSKillBuff_      = bIsSkillAttack_;

			    //定身
			    buffData.NextBuffData_ = new CBuffData();
			    buffData.NextBuffData_.FromAction_ = this;
			    buffData.NextBuffData_.Type_ = EBuffType.Continue;
			    buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
			    buffData.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedStop_1;
			    buffData.NextBuffData_.IsRate_ = false;
			    buffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[4] * (1 + ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[7]);
			    buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
			    buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;

			    List<CObject> cobjList     = ISingleton<CObjectDataManager>.instance.GetCanAttackList();
			    ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(cobjList,buffData ,range,Obj.transform.position,this);
		    }

		    public void AttackSkill()
		    {
			    StartSkill(1.5f);
			    towerAction_.OnSkill1(1f);
			    OnSkill1Effect(true);
			    PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, Obj.transform.position, new Vector3(0, 0.3f, 0), 3f);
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
