using UnityEngine;

namespace Calratec{
	public class CTieShanTowerAction : CTowerAction,AttackRuleInterface
	{
		#region 数据属性
		#endregion
		#region 外部通讯
		#endregion
        #region 重载函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public CTieShanTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2) : base(towerData, position, level, type)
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
		#endregion
		#region 逻辑属性
		/// <summary>
		/// 击杀敌人处理事件
		/// </summary>
		public void OnKillEnemyHandleEvent()
        {
        }
        /// <summary>
        /// 攻击伤害
        /// </summary>
        /// <param name="is_skill">If set to <c>true</c> is_skill.</param>
        public void AttackDamage(bool is_skill)
        {
            if (is_skill)
            {
                FristSkillDamage();
            }
            else
            {
                NormalAttackDamange();
            }
        }
        /// <summary>
        /// 开始攻击,伤害类型：普通
        /// </summary>
        public void StartAttackByRule()
        {
            StartAttack(0f);
            
        }
        /// <summary>
        /// 伤害实现
        /// </summary>
        public void NormalAttackDamange()
        {
            CBulletData bulletAttackData = new CBulletData();
            bulletAttackData.HurtValue_ = AttackValue;
            bulletAttackData.Range_ = Data.GetTemplete().TowerAttackData_.ValueList_[3] * 2.13f;
            bulletAttackData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletAttackData.Speed_ = Data.GetTemplete().TowerAttackData_.ValueList_[6]*2.13f;
            bulletAttackData.FromAction_ = this;
            /*
             BuffData是指由工具产生的特殊效果，
             而不是如攻击对目标造成伤害的基本属性
             */
            CBuffData buffData = new CBuffData();
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Single;
            buffData.BCKind_ = EBuffContinueKind.Shock;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = (Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2])*(1 + ISingleton<CSkillDataManager>.instance.getAttackTowerStar(Data)*Data.GetTemplete().TowerAttackData_.ValueList_[7]);

            buffData.BuffValue_ = Data.GetTemplete().TowerAttackData_.ValueList_[0];
            bulletAttackData.BuffData_ = buffData;

            float maxDis = (Data.GetTemplete().TowerAttackData_.ValueList_[4] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[5]) * 2.13f;
            CTieShanBulletAction BulletAction = new CTieShanBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet",bulletAttackData,BulletRoot.transform.position,BulletRoot.transform.rotation,attackTarget,maxDis);
            ISingleton<CObjectDataManager>.Instance().AddAction(BulletAction);
        }
        public override void OnCompleteSkill1()
        {
			OnSkill1Effect (false);
            base.OnCompleteSkill1();
        }
		/// <summary>
		/// 第一技能伤害计算
		/// </summary>
		void FristSkillDamage()
        {
            ResumeLayer();
			ISingleton<CObjectDataManager>.Instance().ResumeSkill();

            CBulletData bulletAttackData = new CBulletData();
			bulletAttackData.HurtValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
            bulletAttackData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
            bulletAttackData.Range_ = Data.GetTemplete().SkillList_[0].ValueList[4] * 2.13f;
            bulletAttackData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
            bulletAttackData.Speed_ = 0f;
            bulletAttackData.FromAction_ = this;
            bulletAttackData.IsSkill_ = bIsSkillAttack_;
            /*
             BuffData是指由工具产生的特殊效果，
             而不是如攻击对目标造成伤害的基本属性
             */
            CBuffData buffData = new CBuffData();
            buffData.FromAction_ = this;
            buffData.Type_ = EBuffType.Continue;
            buffData.RangeType_ = EBuffRangeType.Single;
            buffData.BCKind_ = EBuffContinueKind.Shock;
            buffData.IsRate_ = false;
            buffData.ContinueTime_ = Data.GetTemplete().SkillList_[0].ValueList[3];
            buffData.BuffValue_ = Data.GetTemplete().SkillList_[0].ValueList[2]*2.13f;
            buffData.IsSKillBuff_ = bIsSkillAttack_;
            bulletAttackData.BuffData_ = buffData;

            float[] FrameValueList = new float[3];
            FrameValueList[0] = Data.GetTemplete().SkillList_[0].ValueList[5];
            FrameValueList[1] = Data.GetTemplete().SkillList_[0].ValueList[6];
            FrameValueList[2] = Data.GetTemplete().SkillList_[0].ValueList[7] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[8];


            CTieShanSkillBulletAction BulletAction = new CTieShanSkillBulletAction("prefab_Effect_TieShan_Skill1_Bullet", bulletAttackData, BulletRoot.transform.position, BulletRoot.transform.rotation, attackTarget, Obj.transform.position, FrameValueList);
            ISingleton<CObjectDataManager>.Instance().AddAction(BulletAction);
        }
        /// <summary>
        /// 技能攻击1.
        /// </summary>
        public void AttackSkill()
        {
            StartSkill(0.5f);
            ReadSkillToSetLayer();
			ISingleton<CObjectDataManager>.Instance().SetSkillObj(this);
			OnSkill1Effect (true);
            PlayTowerAttackEffect(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_ + "_" + Level_, Obj.transform.position, new Vector3(0f, 0.5f, 0f), 8f);
            towerAction_.OnSkill1(1.0f);
        }
#endregion
	}
}
