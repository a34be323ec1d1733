using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 敌人的技能和buff管理: 挂在敌人模型上
    /// 接收塔和敌人技能发来的 SBattleDamage, 按攻击属性和防御属性计算伤害, 管理持续buff的时间、叠加和结束, 处理死亡、掉落和复活
    /// </summary>
    public class CEnemySkillManager : MonoBehaviour
    {
        /// <summary>
        /// 身上的一个持续buff
        /// </summary>
        private class CEnemyBuff
        {
            public CBuffData Data;
            public CObject From;
            public float EndTime;       //结束时间
            public bool IsForever;      //一直存在(直到光环移除或死亡)
            public float NextTime;      //下次间隔作用的时间
            public CBuffAction Effect;  //持续特效
        }

        public CEnemyAction enemyAction;

        private List<CEnemyBuff> BuffList_ = new List<CEnemyBuff>();
        //是否已死亡
        private bool IsDead_;

        void Awake()
        {
            Messenger.AddListener<SBattleDamage>(OnReceiveBuff, ETowerEventType.EN_TOWER_SKILL_BUFF, EEnemyEventType.EN_ENEMY_SKILL_BUFF);
            Messenger.AddListener<EEnemySkillType, CEnemyAction>(OnDeleteHaloSkill, EEnemyEventType.EN_ENEMY_DELETE_HALOSKILL);
        }

        void Start()
        {
            if (enemyAction == null)
            {
                return;
            }
            //光环技能: 自己的光环作用到同伴, 同伴的光环作用到自己
            if (ISingleton<CEnemySkillInit>.Instance().HaloInit(enemyAction))
            {
                enemyAction.CurSkillUseNum_++;
            }
            ISingleton<CEnemySkillInit>.Instance().FindHalo(enemyAction);
        }

        void OnDestroy()
        {
            Messenger.RemoveListener<SBattleDamage>(OnReceiveBuff, ETowerEventType.EN_TOWER_SKILL_BUFF, EEnemyEventType.EN_ENEMY_SKILL_BUFF);
            Messenger.RemoveListener<EEnemySkillType, CEnemyAction>(OnDeleteHaloSkill, EEnemyEventType.EN_ENEMY_DELETE_HALOSKILL);
        }

        void Update()
        {
            if (enemyAction == null || BuffList_.Count == 0)
            {
                return;
            }
            float now = Time.time;
            List<CEnemyBuff> list = new List<CEnemyBuff>(BuffList_);
            for (int i = 0; i < list.Count; i++)
            {
                CEnemyBuff buff = list[i];
                if (!BuffList_.Contains(buff))
                {
                    continue;
                }
                //间隔作用
                if (buff.Data.IntervalTime_ > 0 && now >= buff.NextTime)
                {
                    buff.NextTime += buff.Data.IntervalTime_;
                    OnBuffInterval(buff);
                }
                //持续时间结束
                if (!buff.IsForever && now >= buff.EndTime && BuffList_.Contains(buff))
                {
                    RemoveBuff(buff, true);
                }
            }
        }

        #region 接收buff

        private void OnReceiveBuff(SBattleDamage battleDamage)
        {
            if (enemyAction == null || battleDamage.ToAction != enemyAction || battleDamage.Buff == null)
            {
                return;
            }
            ApplyBuff(battleDamage.Buff, battleDamage.FromAction, battleDamage);
        }

        private void ApplyBuff(CBuffData data, CObject from, SBattleDamage battleDamage)
        {
            if (enemyAction.Obj == null)
            {
                return;
            }
            //死亡后只接受自己技能(复活、窃宝)的buff
            if (IsDead_ && from != enemyAction)
            {
                return;
            }
            if (data.Type_ == EBuffType.Continue)
            {
                AddContinueBuff(data, from, battleDamage);
            }
            else
            {
                OnNormalBuff(data, from, battleDamage);
                if (data.NextBuffData_ != null && enemyAction.Obj != null)
                {
                    ApplyBuff(data.NextBuffData_, from, battleDamage);
                }
            }
        }

        /// <summary>
        /// 瞬时buff
        /// </summary>
        private void OnNormalBuff(CBuffData data, CObject from, SBattleDamage battleDamage)
        {
            PlayHitEffect(data);
            switch (data.BCKind_)
            {
                case EBuffContinueKind.LifeDec:
                    OnHurt(data, from, battleDamage);
                    break;
                case EBuffContinueKind.LifeInc:
                    OnCure(data);
                    break;
                case EBuffContinueKind.TeleportForward:
                    enemyAction.OnTelePort(true, data.BuffValue_);
                    break;
                case EBuffContinueKind.TeleportBack:
                    enemyAction.OnTelePort(false, data.BuffValue_);
                    break;
                case EBuffContinueKind.TeleportStart:
                    enemyAction.OnChangeReback();
                    break;
                case EBuffContinueKind.AddGold:
                    Messenger.Broadcast<int, GameObject, int>(EEnemyEventType.EN_ENEMY_DROPOUT, (int)data.BuffValue_, enemyAction.Obj, 1);
                    break;
                case EBuffContinueKind.Resurrection:
                    Revive();
                    break;
                case EBuffContinueKind.Ingulf:
                    if (data.Obj != null)
                    {
                        enemyAction.IngulfCall(data.Obj);
                    }
                    break;
            }
        }

        /// <summary>
        /// 持续buff: 按buff共存表替换同类buff, 开始作用, 到时结束
        /// </summary>
        private void AddContinueBuff(CBuffData data, CObject from, SBattleDamage battleDamage)
        {
            //后退免疫期间不能再被魅惑后退
            if (data.BCKind_ == EBuffContinueKind.MoveBack_1 && HasBuff(EBuffContinueKind.Immune_MoveBack_1))
            {
                return;
            }
            List<CEnemyBuff> list = new List<CEnemyBuff>(BuffList_);
            for (int i = 0; i < list.Count; i++)
            {
                if (ISingleton<CBuffExistConfig>.Instance().GetBuffIsExist((int)list[i].Data.BCKind_, (int)data.BCKind_) == 0)
                {
                    RemoveBuff(list[i], false);
                }
            }

            CEnemyBuff buff = new CEnemyBuff();
            buff.Data = data;
            buff.From = from;
            buff.IsForever = data.ContinueTime_ <= 0;
            buff.EndTime = Time.time + data.ContinueTime_;
            buff.NextTime = Time.time + data.IntervalTime_;
            if (data.SkillContiPrefab_ != string.Empty && enemyAction.Obj != null)
            {
                buff.Effect = new CBuffAction(data.SkillContiPrefab_, data, enemyAction.Obj, data.Offset, data.Angle);
            }
            BuffList_.Add(buff);
            OnBuffStart(buff, battleDamage);
        }

        /// <summary>
        /// 持续buff开始作用
        /// </summary>
        private void OnBuffStart(CEnemyBuff buff, SBattleDamage battleDamage)
        {
            CBuffData data = buff.Data;
            switch (data.BCKind_)
            {
                case EBuffContinueKind.LifeDec:
                    if (data.IntervalTime_ <= 0)
                    {
                        OnHurt(data, buff.From, battleDamage);
                    }
                    break;
                case EBuffContinueKind.LifeInc:
                    if (data.IntervalTime_ <= 0)
                    {
                        OnCure(data);
                    }
                    break;
                case EBuffContinueKind.Shock:
                    //击退并眩晕
                    if (data.BuffValue_ > 0)
                    {
                        enemyAction.OnTelePort(false, data.BuffValue_);
                    }
                    break;
                case EBuffContinueKind.MoveBack_1:
                case EBuffContinueKind.MoveBack_2:
                    enemyAction.OnChangeRoadToward(false);
                    break;
                case EBuffContinueKind.Hide:
                    //隐藏: 塔不能再选中
                    if (enemyAction.Collider_ != null)
                    {
                        enemyAction.Collider_.enabled = false;
                    }
                    Messenger.Broadcast<CObject>(EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER, enemyAction);
                    break;
            }
            RecountSpeed();
        }

        /// <summary>
        /// 持续buff的间隔作用
        /// </summary>
        private void OnBuffInterval(CEnemyBuff buff)
        {
            if (IsDead_)
            {
                return;
            }
            switch (buff.Data.BCKind_)
            {
                case EBuffContinueKind.LifeDec:
                    OnHurt(buff.Data, buff.From, null);
                    break;
                case EBuffContinueKind.LifeInc:
                    OnCure(buff.Data);
                    break;
            }
        }

        /// <summary>
        /// 移除持续buff, isEnd 为到时结束(接着作用下一个buff)
        /// </summary>
        private void RemoveBuff(CEnemyBuff buff, bool isEnd)
        {
            BuffList_.Remove(buff);
            if (buff.Effect != null)
            {
                buff.Effect.Destroy();
                buff.Effect = null;
            }
            if (enemyAction.Obj == null)
            {
                return;
            }
            switch (buff.Data.BCKind_)
            {
                case EBuffContinueKind.MoveBack_1:
                case EBuffContinueKind.MoveBack_2:
                    if (!HasBuff(EBuffContinueKind.MoveBack_1) && !HasBuff(EBuffContinueKind.MoveBack_2))
                    {
                        enemyAction.OnChangeRoadToward(true);
                    }
                    break;
                case EBuffContinueKind.Hide:
                    if (!HasBuff(EBuffContinueKind.Hide) && enemyAction.Collider_ != null)
                    {
                        enemyAction.Collider_.enabled = true;
                    }
                    break;
                case EBuffContinueKind.Resurrection:
                    if (isEnd)
                    {
                        Revive();
                    }
                    break;
            }
            RecountSpeed();
            if (isEnd && buff.Data.NextBuffData_ != null)
            {
                ApplyBuff(buff.Data.NextBuffData_, buff.From, null);
            }
        }

        /// <summary>
        /// 光环技能结束: 移除该技能给自己的buff
        /// </summary>
        private void OnDeleteHaloSkill(EEnemySkillType skillType, CEnemyAction action)
        {
            if (action != enemyAction)
            {
                return;
            }
            List<CEnemyBuff> list = new List<CEnemyBuff>(BuffList_);
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Data.EnemyBuff_ == skillType && list[i].From != enemyAction)
                {
                    RemoveBuff(list[i], false);
                }
            }
        }

        private bool HasBuff(EBuffContinueKind kind)
        {
            for (int i = 0; i < BuffList_.Count; i++)
            {
                if (BuffList_[i].Data.BCKind_ == kind)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 移动速度

        /// <summary>
        /// 按身上的buff重算移动速度: 加速、减速相加, 定身、眩晕、隐藏时停止, 击飞时后退
        /// </summary>
        private void RecountSpeed()
        {
            //被吞食时按吞食的速度走
            if (IsDead_ || enemyAction.Obj == null || enemyAction.IsClosedIn)
            {
                return;
            }
            float start = enemyAction.StartSpeed;
            float speed = start;
            bool isStop = false;
            bool isShock = false;
            bool isRepel = false;
            float repel = 0;
            for (int i = 0; i < BuffList_.Count; i++)
            {
                CBuffData data = BuffList_[i].Data;
                switch (data.BCKind_)
                {
                    case EBuffContinueKind.SpeedInc:
                        speed += data.IsRate_ ? start * data.Rate_ : data.BuffValue_;
                        break;
                    case EBuffContinueKind.SpeedDec_1:
                    case EBuffContinueKind.SpeedDec_2:
                        speed -= data.IsRate_ ? start * data.Rate_ : data.BuffValue_;
                        break;
                    case EBuffContinueKind.SpeedStop_1:
                    case EBuffContinueKind.SpeedStop_2:
                    case EBuffContinueKind.Hide:
                        isStop = true;
                        break;
                    case EBuffContinueKind.Shock:
                        isShock = true;
                        break;
                    case EBuffContinueKind.Repel:
                        isRepel = true;
                        repel = data.BuffValue_;
                        break;
                }
            }
            if (speed < 0)
            {
                speed = 0;
            }
            if (isStop || isShock)
            {
                speed = 0;
            }
            else if (isRepel)
            {
                speed = repel;
            }
            enemyAction.Speed_ = speed;

            if (enemyAction.Action != null && enemyAction.Action.CurStatusType_ != EStatusType.Dead)
            {
                if (isShock)
                {
                    enemyAction.Action.OnVertigo(1f);
                }
                else if (isStop)
                {
                    enemyAction.Action.OnIdle(1f);
                }
                else
                {
                    enemyAction.Action.OnMove();
                }
            }
        }

        #endregion

        #region 伤害和治疗

        /// <summary>
        /// 受到伤害: 属性克制, 技能倍率, 增伤减伤, 无敌、不死、伤害转生命, 敌人技能
        /// </summary>
        private void OnHurt(CBuffData data, CObject from, SBattleDamage battleDamage)
        {
            if (IsDead_ || enemyAction.HP <= 0)
            {
                return;
            }
            if (HasBuff(EBuffContinueKind.Invincible) || HasBuff(EBuffContinueKind.Hide))
            {
                return;
            }
            if (battleDamage == null)
            {
                battleDamage = new SBattleDamage();
                battleDamage.FromAction = from;
                battleDamage.ToAction = enemyAction;
                battleDamage.Buff = data;
            }
            //受伤前的技能(法罩、五行免疫、闪避)抵挡这次伤害
            if (ISingleton<CEnemySkillInit>.Instance().BeforeInjuryInit(enemyAction, battleDamage))
            {
                OnSkillTrigger();
                return;
            }

            float value = data.IsRate_ ? enemyAction.HP * data.Rate_ : data.BuffValue_;
            //攻击属性对防御属性
            CTowerAction tower = GetTower(from, data);
            if (tower != null)
            {
                value *= ISingleton<CAttributeValueConfig>.Instance().GetMapByItemID(tower.Data.GetTemplete().Attribute_, enemyAction.Data_.templete_.Attribute_);
            }
            //技能伤害倍率
            if (data.IsSKillBuff_ && data.SkillRate_ > 0)
            {
                value *= data.SkillRate_;
            }
            //增伤、减伤
            float baseValue = value;
            for (int i = 0; i < BuffList_.Count; i++)
            {
                CBuffData buff = BuffList_[i].Data;
                if (buff.BCKind_ == EBuffContinueKind.DamageInc)
                {
                    value += buff.IsRate_ ? baseValue * buff.Rate_ : buff.BuffValue_;
                }
                else if (buff.BCKind_ == EBuffContinueKind.DamageDec)
                {
                    value -= buff.IsRate_ ? baseValue * buff.Rate_ : buff.BuffValue_;
                }
            }
            if (value < 0)
            {
                value = 0;
            }
            int hurt = (int)value;

            //伤害转为生命
            if (HasBuff(EBuffContinueKind.DamageToLife))
            {
                enemyAction.OnChangeLife(false, hurt);
                return;
            }
            //致命伤害: 不死, 或死前的技能(回天、亡命)
            if (hurt >= enemyAction.HP)
            {
                if (HasBuff(EBuffContinueKind.Undead))
                {
                    hurt = enemyAction.HP - 1;
                }
                else if (ISingleton<CEnemySkillInit>.Instance().BeforeDeadInit(enemyAction, battleDamage))
                {
                    OnSkillTrigger();
                    hurt = enemyAction.HP - 1;
                }
            }

            enemyAction.OnChangeLife(true, hurt);
            if (enemyAction.HP <= 0)
            {
                OnKill(tower);
            }
            else if (ISingleton<CEnemySkillInit>.Instance().AfterInjuryInit(enemyAction, battleDamage))
            {
                //受伤后的技能(狂攻、忤逆、蝎毒、潜水、传送)
                OnSkillTrigger();
            }
        }

        /// <summary>
        /// 治疗
        /// </summary>
        private void OnCure(CBuffData data)
        {
            int value = (int)(data.IsRate_ ? enemyAction.HPMax * data.Rate_ : data.BuffValue_);
            if (value > 0)
            {
                enemyAction.OnChangeLife(false, value);
            }
        }

        private CTowerAction GetTower(CObject from, CBuffData data)
        {
            if (from is CTowerAction)
            {
                return (CTowerAction)from;
            }
            if (data.FromAction_ is CTowerAction)
            {
                return (CTowerAction)data.FromAction_;
            }
            return null;
        }

        /// <summary>
        /// 敌人技能触发: 计次并显示技能名
        /// </summary>
        private void OnSkillTrigger()
        {
            enemyAction.CurSkillUseNum_++;
            Messenger.Broadcast<EEnemySkillType, CObject>(EEnemyEventType.EN_ENEMY_SKILL_TO_UI, enemyAction.SkillType_, enemyAction);
        }

        private void PlayHitEffect(CBuffData data)
        {
            if (data.SkillHitPrefab_ == null || data.SkillHitPrefab_.Trim() == string.Empty || enemyAction.Obj == null)
            {
                return;
            }
            if (!enemyAction.ExistEffect_.isExist(data.SkillHitPrefab_))
            {
                new CBuffAction(data.SkillHitPrefab_, data, enemyAction.Obj, data.Offset, data.Angle);
                enemyAction.ExistEffect_.AddEffect(data.SkillHitPrefab_);
            }
        }

        #endregion

        #region 死亡

        /// <summary>
        /// 被击杀: 击杀奖励和掉落, 播放死亡动作
        /// </summary>
        private void OnKill(CTowerAction tower)
        {
            IsDead_ = true;
            //死后还会复活的不算击杀
            if (!ISingleton<CEnemySkillInit>.Instance().IsExistInDeadInit(enemyAction))
            {
                OnKillReward(tower);
            }
            List<CEnemyBuff> list = new List<CEnemyBuff>(BuffList_);
            for (int i = 0; i < list.Count; i++)
            {
                RemoveBuff(list[i], false);
            }
            enemyAction.Dead();
        }

        private void OnKillReward(CTowerAction tower)
        {
            if (tower != null)
            {
                Messenger.Broadcast<CTowerAction, int>(ETowerEventType.EN_TOWER_KILL_ENEMY, tower, 1);
                ISingleton<CGameSceneControl>.Instance().AddTowerKillNumber(tower.Data.GetTemplete().ID_);
            }
            int gold = enemyAction.Data_.SilverCoin_;
            int addGold = 0;
            for (int i = 0; i < BuffList_.Count; i++)
            {
                CBuffData data = BuffList_[i].Data;
                if (data.BCKind_ == EBuffContinueKind.AddGold)
                {
                    addGold += (int)(data.IsRate_ ? gold * data.Rate_ : data.BuffValue_);
                }
            }
            EnemyType type = enemyAction.Data_.templete_.EnemyType_;
            if (enemyAction is CBossAction)
            {
                ISingleton<CGameSceneControl>.Instance().BattleData.KillBoss();
                if (type == EnemyType.RandomBoss)
                {
                    Messenger.Broadcast<int, GameObject, int>(EBossEventType.EN_RANDOMBOSS_DROPOUT, gold, enemyAction.Obj, 0);
                }
                else
                {
                    Messenger.Broadcast<int, GameObject, int>(EBossEventType.EN_BOSS_DROPOUT, gold, enemyAction.Obj, 0);
                }
            }
            else
            {
                ISingleton<CGameSceneControl>.Instance().BattleData.KillEnemy();
                Messenger.Broadcast<int, GameObject, int>(EEnemyEventType.EN_ENEMY_DROPOUT, gold, enemyAction.Obj, 0);
            }
            if (addGold > 0)
            {
                Messenger.Broadcast<int, GameObject, int>(EEnemyEventType.EN_ENEMY_DROPOUT, addGold, enemyAction.Obj, 1);
            }
            if (enemyAction.IsGetEnergy_)
            {
                Messenger.Broadcast<int, Vector3>(EEnemyEventType.EN_ENEMY_DROPOUT_ENERGY, 1, enemyAction.Obj.transform.position);
            }
        }

        /// <summary>
        /// 死亡动作播放完毕: 死时的技能(复活), 死后的技能(窃宝、祈祷), 然后删除
        /// </summary>
        public void OnDeadCompleteHandleEvent()
        {
            if (enemyAction == null)
            {
                return;
            }
            if (ISingleton<CEnemySkillInit>.Instance().InDeadInit(enemyAction))
            {
                OnSkillTrigger();
                if (!IsDead_)
                {
                    return;
                }
                //持续复活: 等待复活
                if (HasBuff(EBuffContinueKind.Resurrection))
                {
                    return;
                }
            }
            else if (ISingleton<CEnemySkillInit>.Instance().AfterDeadInit(enemyAction))
            {
                OnSkillTrigger();
            }
            if (enemyAction is CBossAction)
            {
                ((CBossAction)enemyAction).DestroyBoss();
            }
            else
            {
                enemyAction.DestroyEnemy();
            }
        }

        /// <summary>
        /// 复活: 恢复碰撞体和移动, 生命由后续的buff恢复
        /// </summary>
        private void Revive()
        {
            if (!IsDead_ || enemyAction.Obj == null)
            {
                return;
            }
            IsDead_ = false;
            if (enemyAction.Collider_ == null)
            {
                enemyAction.Collider_ = enemyAction.Obj.AddComponent<CapsuleCollider>();
                enemyAction.Collider_.center = new Vector3(0f, 0.5f, 0f);
                enemyAction.Collider_.height = 2f;
                enemyAction.Collider_.radius = 0.5f;
                enemyAction.Collider_.isTrigger = true;
            }
            enemyAction.Action.OnMove();
            RecountSpeed();
        }

        #endregion
    }
}
