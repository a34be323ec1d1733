using UnityEngine;
using System.Collections.Generic;

namespace Calratec{
	public class CTaiBaiTowerAction : CTowerAction,AttackRuleInterface
    {
		#region 数据属性
        CBuffData buffData = new CBuffData();
        #endregion
        #region 外部通讯
		#endregion
		#region 重载函数
        /// <summary>
		/// 构造函数
		/// </summary>
		public CTaiBaiTowerAction(CTowerData towerData,Vector3 position,int type = 2):base(towerData,position,type,2)
        {
            AttackInterface_ = this;
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		public override void Start()
		{
			base.Start ();
		}
        /// <summary>
        /// 开始攻击,传递伤害类型:普通
        /// </summary>
        public void StartAttackByRule()
        {
            StartAttack(0.4f);
            PlayEffect(0, true);
        }
		#endregion
		#region 逻辑属性
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                TaiBaiFristSkillEvent();
            }
            else
            {
                AttackNormal();
            }
        }
		/// <summary>
		/// 塔攻击伤害
		/// </summary>
		void AttackNormal()
        {
            if(buffData == null)
            {
                buffData = new CBuffData();
            }

            buffData.FromAction_ = this;
            buffData.Type_ =  EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            buffData.BuffValue_ = AttackValue;
            buffData.Range_ = AttackRange_ * 2.13f;
            buffData.IsRate_ = false;
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;

           
            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;
            buffData.NextBuffData_.Type_ = EBuffType.Continue;
            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.SpeedDec_1;
            buffData.NextBuffData_.IsRate_ = true;
            buffData.NextBuffData_.Rate_ = (Data.GetTemplete().TowerAttackData_.ValueList_[0] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[1])*(1 + ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data) * Data.GetTemplete().TowerAttackData_.ValueList_[5]);
            buffData.NextBuffData_.ContinueTime_ = Data.GetTemplete().TowerAttackData_.ValueList_[2];
            buffData.NextBuffData_.SkillContiPrefab_ = Data.GetTemplete().TowerAttackData_.ContiEffect_;

            List<GameObject> MonsterList = new List<GameObject>();
            List<GameObject> NatureList = new List<GameObject>();

            int MonsterCount = AttackList.AttackListCount();
            int NatureCount = AttackNatureList.AttackListCount();
            for (int i = 0; i < MonsterCount; i++)
            {
                MonsterList.Add(AttackList.GetAttackObjByIndex(i));
            }
            for (int i = 0; i < NatureCount; i++)
            {
                NatureList.Add(AttackNatureList.GetAttackObjByIndex(i));
            }
            for(int i = 0;i<MonsterCount;i++)
            {
                CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(MonsterList[i]);
                if (obj != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj, buffData, this);
                }
            }
            for (int i = 0; i < NatureCount; i++)
            {
                CObject obj = ISingleton<CObjectDataManager>.Instance().GetActionByObj(NatureList[i]);
                if (obj != null)
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(obj, buffData, this);
                }
            }
        }
		/// <summary>
		/// 第1技能伤害
		/// </summary>
		void TaiBaiFristSkillEvent()
        {
            ResumeLayer();
			// 解锁技能
			ISingleton<CObjectDataManager>.Instance().ResumeSkill ();
			List<CObject> TempList =ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonObjList ();
            PlayTeleportBackEffect(TempList);

            CBuffData buffData = new CBuffData();
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Normal;
            buffData.RangeType_ = EBuffRangeType.Group;
            buffData.BCKind_ = EBuffContinueKind.LifeDec;
            
            buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
            buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            buffData.NatrueRate_ = Data.GetTemplete().SkillList_[0].NatrueRate_;
            buffData.IsRate_ = false;
            buffData.Range_ = 2.13f * (Level_ * Data.GetTemplete().SkillList_[0].ValueList[2] + Data.GetTemplete().SkillList_[0].ValueList[3]);
            buffData.SkillHitPrefab_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            buffData.IsSKillBuff_ = bIsSkillAttack_;

            buffData.NextBuffData_ = new CBuffData();
            buffData.NextBuffData_.FromAction_ = this;
            buffData.NextBuffData_.Type_ = EBuffType.Normal;
            buffData.NextBuffData_.RangeType_ = EBuffRangeType.Single;

            buffData.NextBuffData_.BCKind_ = EBuffContinueKind.TeleportBack;

            buffData.NextBuffData_.BuffValue_ = (Level_ * Data.GetTemplete().SkillList_[0].ValueList[4] + Data.GetTemplete().SkillList_[0].ValueList[5]) * (1 + ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[6]);


            buffData.NextBuffData_.IsRate_ = false;
            buffData.NextBuffData_.IsSKillBuff_ = bIsSkillAttack_;

            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(TempList, buffData, buffData.Range_, Obj.transform.position, this);
            PlayTeleportBackEffect(TempList);
		}
        void PlayTeleportBackEffect(List<CObject> list)
        {
            float dis = 0;
            float range = 2.13f *(Level_ * Data.GetTemplete().SkillList_[0].ValueList[4] + Data.GetTemplete().SkillList_[0].ValueList[5]);
            for(int i = 0;i<list.Count;i++)
            {
                if(list[i] != null)
                {
                    dis = Vector3.Distance(list[i].Obj.transform.position, Obj.transform.position);
                }
                if(list[i] != null && dis < range)
                {
                    CBuffData buffData = new CBuffData();
                    buffData.Type_ = EBuffType.Normal;
                    buffData.RangeType_ = EBuffRangeType.Group;
                    buffData.BCKind_ = EBuffContinueKind.None;
                    buffData.Offset = new Vector3(0.0f, -1.0f, 0.0f);
                    CBuffAction buffAction = new CBuffAction(Data.GetTemplete().SkillList_[0].SkillHitPrefab_, buffData,list[i].Obj.transform.position,buffData.Offset,buffData.Angle);
                }
            }
        }
        /// <summary>
        /// 技能攻击1.
        /// </summary>
        public void AttackSkill()
        {
			StartSkill (2.0f);
			towerAction_.OnSkill1 (1.0f);
			PlayEffect (1, true);
            ReadSkillToSetLayer();
			ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);

		}
		/// <summary>
		/// 技能1攻击完成事件.
		/// </summary>
		public override void OnCompleteSkill1()
        {
            PlayEffect(1, false);

            base.OnCompleteSkill1();
		}
		/// <summary>
		/// 攻击攻速中断事件.
		/// </summary>
		public override void OnCompleteAttack()
        {
			base.OnCompleteAttack ();
		}
		/// <summary>
		/// 攻击判定点事件.
		/// </summary>
		public override void OnCompleteAttackStrike()
        {
			base.OnCompleteAttackStrike ();
           
        }
        /// <summary>
        /// 击杀怪物处理事件
        /// </summary>
        public void OnKillEnemyHandleEvent()
        {
        }
#endregion
	}
}
