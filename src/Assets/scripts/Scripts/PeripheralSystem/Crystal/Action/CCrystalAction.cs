using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

namespace Calratec
{
    public class CCrystalAction : CObject, ResourceDownLoadInterface
    {
       
        private CTangSengData Data_;
        public ObscuredInt MaxHp_;
        public ObscuredInt CurHp_;
        public CAction CrystalAction_;
        private Transform Root_;
        public int Index_;
        public delegate void SkillDelegateEvent();
        // 技能CD
        private bool[] SkillUnLock = new bool[4];
        private float[] SkillCDTime = new float[4];
        private bool[] ISSkillCDTime = new bool[4];
        private float[] StartCDTime = new float[4];

        private bool startSKillTime1 = false;
        private bool startSKillTime2 = false;

        //技能回调方法
        public SkillDelegateEvent[] skillCallback;

        List<CEnemyAction> list;

        private CTowerParts parts;

        private CEnemyAction attackTarget;
        private bool IsSuper_;
        public CCrystalAction(string resource, int hp,int index, CTangSengData data, Vector3 position)
        {
            Interface_ = this;
            Root_ = GameObject.Find("CrystalRoot").gameObject.transform;
            DownloadType = 2;
            ResourceName = resource;
            SkinName = "prefab_Crystal_1";
            initPosition = position;
            Data_ = data;
            MaxHp_ = hp;
            CurHp_ = hp;
            Index_ = index;
            InitObj();
            InitSKillData();
        }

        public void SetSuper(bool flag)
        {
            IsSuper_ = flag;
        }
        #region  技能初始化相关
        private void InitSKillData()
        {
            List<CTangSengSkill> skillList = Data_.GetSkillList();
            SkillCDTime[0] = skillList[0].ValueList[3];
            SkillCDTime[1] = skillList[1].ValueList[3];
            SkillCDTime[2] = 0;
            SkillCDTime[3] = skillList[3].ValueList[0];
            SkillUnLock = Data_.SkillUnlockList;

            for (int i = 0;i < SkillUnLock.Length;i ++)
            {
                ISSkillCDTime[i] = false;
            }

            skillCallback = new SkillDelegateEvent[4];
            skillCallback[0] = CrystalFristSkillCheck;
            skillCallback[1] = CrystalSecondSkillCheck;
            skillCallback[2] = CrystalThridCheck;
            skillCallback[3] = CrystalFourthSkill;

            list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
            parts = Obj.GetComponent<CTowerParts>();
        }
        #endregion

        public void DownloadCompleteHandleEvent()
        {
            Obj.name = "Crystal";
            CrystalAction_ = Obj.GetComponent<CAction>();
            if (CrystalAction_ == null)
                CrystalAction_ = Obj.AddComponent<CAction>();
            CrystalAction_.OnDeadDelegete_ = OnDeadCompleteHandleEvent;
        
            CrystalAction_.OnSkill2Delegete_ = OnSkill2CompleteHandEvent;
            CrystalAction_.OnIdle(1);

            Obj.layer = LayerMask.NameToLayer("layer_scene");
            Obj.transform.parent = Root_;
            Obj.transform.position = initPosition;
            Messenger.Broadcast<CObject>(ECrystalEventType.EN_CRYSTAL_CREATE_BLOOD, this);

            Messenger.AddListener<int>(GetHurtHandleEvent, ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL);
            Messenger.AddListener<int>(CrystalRecoverBloodEvent, ECrystalEventType.EN_CRYSTAL_RECOVER_BLOOD);
        }

        // 受到敌人攻击   
        public void GetHurtHandleEvent(int hurt)
        {
            if (IsSuper_)
                return;
            ISingleton<CAudioManager>.Instance().PlayAudio(Data_.GetTemplete().hurtEffect_);
            if (OnHurtISCrystalFourthSkillCheck() && hurt > 0)
            {
                hurt = hurt - 1;
            }
            if (CurHp_ > hurt)
            {
                CurHp_ = CurHp_ - hurt;
                CrystalAction_.OnHurt();
            }
            else
            {
                CurHp_ = 0;
                Messenger.Broadcast<CObject>(ECrystalEventType.EN_CRYSTAL_DELETE_ACTION, this);
                CrystalAction_.OnDead(1);

            }
        }

        // 增加血量
        public void AddHp(int hp = 0)
        {
            CurHp_ = CurHp_ + hp;
            if (CurHp_ >= MaxHp_)
            {
                CurHp_ = MaxHp_;
            }
        }

        // 动作播放完毕
        private void OnDeadCompleteHandleEvent()
        {
            Destroy();
   
        }

        // 技能2动作播放完毕
        private void OnSkill2CompleteHandEvent()
        {
            PlayEffect(0,false);
        }

        public override void Destroy()
        {
            if (Obj != null)
            {
                base.Destroy();
                Logger.i(" 移除水晶塔");
                Messenger.RemoveListener<int>(GetHurtHandleEvent, ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL);
                Messenger.RemoveListener<int>(CrystalRecoverBloodEvent, ECrystalEventType.EN_CRYSTAL_RECOVER_BLOOD);
                UnityEngine.Object.Destroy(Obj);
                ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
         
            }
        }

        public override void Update()
        {
            SkillCDTimeUpdata();
            CrystalSkillCheck();
            UpdataFristSkllDamage();
            UpdataSecondSkllDamage();
        }

        #region  技能相关
        /// <summary>
        /// 技能检测
        /// </summary>
        private void CrystalSkillCheck()
        {
            for(int i = 0;i < SkillUnLock.Length; i ++)
            {
                if(SkillUnLock[i] && !ISSkillCDTime[i])
                {
                    skillCallback[i]();
                }
            }
        }

        /// <summary>
        /// 技能CD计时器
        /// </summary>
        private void SkillCDTimeUpdata()
        {
            for (int i = 0; i < ISSkillCDTime.Length; i++)
            {
                if (ISSkillCDTime[i] && Time.time - StartCDTime[i] > SkillCDTime[i])
                {
                    ISSkillCDTime[i] = false;
                }
            }
        }

        /// <summary>
        /// 计时伤害
        /// </summary>
        private void UpdataFristSkllDamage()
        {
            if (startSKillTime1 && Time.time - StartCDTime[0] > 0.5f)
            {
                CrystalFristSkillDamage();
                startSKillTime1 = false;
            }
        }

        private void UpdataSecondSkllDamage()
        {
            if (startSKillTime2 && Time.time - StartCDTime[1] > 0.2f)
            {
                CrystalSecondSkillDamage();
                startSKillTime2 = false;
            }
        }
        #endregion

        #region   技能方法

        private void CrystalFristSkillCheck()
        {
            list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
            for (int i = 0;i < list.Count; i ++)
            {
                if (list[i].RemainDistance < Data_.GetSkillList()[0].ValueList[0] * 2.13f)
                {
                    float hp = list[i].HP;
                    float hpMax = list[i].HPMax;
                    if (list[i] is CBossAction)
                    {
                        if (hp / hpMax < Data_.GetSkillList()[0].ValueList[2])
                        {
                            CrystalAction_.OnSkill1(1);
                            StartCDTime[0] = Time.time;
                            ISSkillCDTime[0] = true;
                            startSKillTime1 = true;
                            attackTarget = list[i];
                            break;
                        }
                        
                    }
                    else
                    {
                        if (hp / hpMax < Data_.GetSkillList()[0].ValueList[1])
                        {
                            CrystalAction_.OnSkill1(1);
                            StartCDTime[0] = Time.time;
                            ISSkillCDTime[0] = true;
                            startSKillTime1 = true;
                            attackTarget = list[i];
                            break;
                        }
                    }
                }
            }
        }

        private void CrystalFristSkillDamage()
        {
            ISingleton<CAudioManager>.Instance().PlayAudio(Data_.GetTemplete().LightEffect_);
            CBuffData data = new CBuffData();
            data.FromAction_ = this;
            data.Type_ = EBuffType.Normal;
            data.RangeType_ = EBuffRangeType.Single;
            data.BCKind_ = EBuffContinueKind.LifeDec;
            data.BuffValue_ = 100000;
            data.IsRate_ = false;
            data.ContinueTime_ = -1;
            data.Range_ = 1;
            data.SkillHitPrefab_ = Data_.GetSkillList()[0].SkillHitPrefab_;
            data.OnceTime_ = 0.35f;
            if (attackTarget != null)
            {
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(attackTarget, data, this);
            }

        }

        private void CrystalSecondSkillCheck()
        {
            list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
            for (int i = 0;i < list.Count; i ++)
            {
                if(list[i].RemainDistance < Data_.GetSkillList()[0].ValueList[0] * 2.13f)
                {
                    CrystalAction_.OnSkill2(1);
                    PlayEffect(0, true);
                    StartCDTime[1] = Time.time;
                    ISSkillCDTime[1] = true;
                    startSKillTime2 = true;
                    break;
                }
            }
        }

        private void CrystalSecondSkillDamage()
        {
            ISingleton<CAudioManager>.Instance().PlayAudio(Data_.GetTemplete().TalkEffect_);
            CBuffData data = new CBuffData();
            data.FromAction_ = this;
            data.Type_ = EBuffType.Continue;
            data.RangeType_ = EBuffRangeType.Group;
            data.BCKind_ = EBuffContinueKind.SpeedStop_2;
            data.BuffValue_ = 0;
            data.IsRate_ = false;
            data.ContinueTime_ = Data_.GetSkillList()[1].ValueList[2];
            data.IntervalTime_ = 0;
            data.Range_ = Data_.GetSkillList()[1].ValueList[1] * 2.13f;
            data.SkillContiPrefab_ = Data_.GetSkillList()[1].SkillContiPrefab_;
            data.Offset = new Vector3(0,1.2f,0);
            List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonObjList();
            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list, data, data.Range_, Obj.transform.position, this);
        }

        private void CrystalThridCheck()
        {
            list = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList();
            for (int i = 0;i < list.Count; i ++)
            {
                if(list[i].RemainDistance < Data_.GetSkillList()[2].ValueList[0] * 2.13f)
                {
                    StartCDTime[2] = Time.time;
                    ISSkillCDTime[2] = true;
                    CrystalThridSkillDamage(list[i]);
                }
            }
        }

        private void CrystalThridSkillDamage(CEnemyAction action)
        {
            CBuffData data = new CBuffData();
            data.FromAction_ = this;
            data.Type_ = EBuffType.Continue;
            data.RangeType_ = EBuffRangeType.Single;
            data.BCKind_ = EBuffContinueKind.DamageInc;
            data.IsRate_ = true;
            data.Rate_ = Data_.GetSkillList()[2].ValueList[1];
            data.Range_ = Data_.GetSkillList()[2].ValueList[0];
            data.ContinueTime_ = 1000;
            data.FromAction_ = this;
            data.SkillContiPrefab_ = Data_.GetSkillList()[2].SkillContiPrefab_;
            data.Offset = new Vector3(0,0.1f,0);
            if(action != null)
            {
            ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(action, data, this);
            }
        }

        private void CrystalFourthSkill()
        {
            PlayEffect(1, true);
        }

        private bool OnHurtISCrystalFourthSkillCheck()
        {
            if(SkillUnLock[3] && !ISSkillCDTime[3])
            {
               PlayEffect(1, false);
               ISSkillCDTime[3] = true;
               StartCDTime[3] = Time.time;
               return true;
            }

            return false;
        }

        #endregion
        
        /// <summary>
        /// 播放特效
        /// </summary>
        private void PlayEffect(int index, bool action = false)
        {
            if(parts != null)
            {
                if (parts.Effect_[index].activeSelf != action)
                {
                    parts.Effect_[index].SetActive(action);
                }
            }
        }
        /// <summary>
        /// 加血
        /// </summary>
        private void CrystalRecoverBloodEvent(int blood)
        {
            CurHp_ = CurHp_ + blood;
            if (CurHp_ > MaxHp_)
            {
                CurHp_ = MaxHp_;
            }
        }


    }
}
