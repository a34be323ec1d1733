using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 塔的技能管理: 挂在塔的模型上, 计时塔自身的技能效果, 接收敌人技能对塔的buff
    /// </summary>
    public class CTowerSkillManager : MonoBehaviour
    {
        public CTowerAction towerAction;

        //技能特效的关闭时间
        private float EffectEndTime_;
        private int EffectIndex_;
        private bool IsEffectDelay_;

        //攻击模式(重击)的结束时间
        private float AttackModelEndTime_;
        private bool IsChangeAttackModel_;

        //放大的结束时间
        private float ScaleEndTime_;
        private Vector3 StartScale_;
        private bool IsScale_;

        //被敌人技能禁止攻击的结束时间
        private float DisableEndTime_;
        private bool IsDisable_;
        private CBuffAction DisableBuff_;

        void Awake()
        {
            Messenger.AddListener<SBattleDamage>(OnReceiveEnemyBuff, EEnemyEventType.EN_ENEMY_SKILL_TO_TOWER_BUFF);
        }

        void OnDestroy()
        {
            Messenger.RemoveListener<SBattleDamage>(OnReceiveEnemyBuff, EEnemyEventType.EN_ENEMY_SKILL_TO_TOWER_BUFF);
        }

        void Update()
        {
            if (towerAction == null)
            {
                return;
            }
            if (IsEffectDelay_ && Time.time >= EffectEndTime_)
            {
                IsEffectDelay_ = false;
                towerAction.PlayEffect(EffectIndex_, false);
            }
            if (IsChangeAttackModel_ && Time.time >= AttackModelEndTime_)
            {
                IsChangeAttackModel_ = false;
                towerAction.bIsAttackStrike = false;
            }
            if (IsScale_ && Time.time >= ScaleEndTime_)
            {
                IsScale_ = false;
                transform.localScale = StartScale_;
                towerAction.PlayEffect((int)CGameDefine.ETowerPlayEffect.e_state, false);
            }
            if (IsDisable_ && Time.time >= DisableEndTime_)
            {
                IsDisable_ = false;
                towerAction.DisableAttackBuff = false;
                towerAction.towerStatus = CTowerAction.TowerStatusType.IDLE;
                if (DisableBuff_ != null)
                {
                    DisableBuff_.Destroy();
                    DisableBuff_ = null;
                }
            }
        }

        /// <summary>
        /// 塔身上的特效(effectValue 为特效下标)在 delayTime 后关闭
        /// </summary>
        public void OnSkillEffcetDelay(STowerSelfEffect effect)
        {
            EffectIndex_ = (int)effect.effectValue;
            EffectEndTime_ = Time.time + effect.delayTime;
            IsEffectDelay_ = true;
        }

        /// <summary>
        /// 技能期间塔以重击攻击, time 后恢复普通攻击
        /// </summary>
        public void ChangeTowerAttackModelEvent(float time)
        {
            towerAction.bIsAttackStrike = true;
            AttackModelEndTime_ = Time.time + time;
            IsChangeAttackModel_ = true;
        }

        /// <summary>
        /// 塔变大 effectValue 倍(增量), delayTime 后恢复, 同时关闭技能状态特效
        /// </summary>
        public void AddTowerScaleEvent(STowerSelfEffect effect)
        {
            if (!IsScale_)
            {
                StartScale_ = transform.localScale;
            }
            transform.localScale = StartScale_ * (1f + effect.effectValue);
            ScaleEndTime_ = Time.time + effect.delayTime;
            IsScale_ = true;
        }

        /// <summary>
        /// 敌人技能作用到塔: 禁止攻击一段时间
        /// </summary>
        private void OnReceiveEnemyBuff(SBattleDamage battleDamage)
        {
            if (towerAction == null || battleDamage.ToAction != towerAction || battleDamage.Buff == null)
            {
                return;
            }
            if (battleDamage.Buff.BCKind_ == EBuffContinueKind.DestroyTower)
            {
                towerAction.DisableAttackBuff = true;
                towerAction.AimTarget = null;
                towerAction.towerStatus = CTowerAction.TowerStatusType.DISABLE_ATTACK_BUFF;
                DisableEndTime_ = Time.time + battleDamage.Buff.ContinueTime_;
                if (!IsDisable_ && battleDamage.Buff.SkillContiPrefab_ != string.Empty)
                {
                    DisableBuff_ = new CBuffAction(battleDamage.Buff.SkillContiPrefab_, battleDamage.Buff, gameObject, battleDamage.Buff.Offset, battleDamage.Buff.Angle);
                }
                IsDisable_ = true;
                Messenger.Broadcast<EEnemySkillType, CObject>(EEnemyEventType.EN_ENEMY_SKILL_TO_UI, battleDamage.Buff.EnemyBuff_, battleDamage.FromAction);
            }
        }
    }
}
