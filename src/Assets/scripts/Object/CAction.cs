using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 模型的动作: 挂在塔、敌人、唐僧的模型上, 播放动画并在一次性动作播放完时回调
    /// 动画在模型的 "Model" 子节点上: idle, run, attack, attack2, skill1, skill2, hurt, dead, win, vertigo
    /// </summary>
    public class CAction : MonoBehaviour
    {
        public Animation Animation_;

        //当前动作
        public EStatusType CurStatusType_ = EStatusType.Idle;

        //一次性动作播放完毕的回调
        public OnCompleteStatusHandleEvent OnAttackDelegete_;
        public OnCompleteStatusHandleEvent OnAttackStrikeDelegete_;
        public OnCompleteStatusHandleEvent OnSkill1Delegete_;
        public OnCompleteStatusHandleEvent OnSkill2Delegete_;
        public OnCompleteStatusHandleEvent OnDeadDelegete_;

        //一次性动作结束后回到的循环动作
        private EStatusType LoopStatusType_ = EStatusType.Idle;
        //当前动作的动画名
        private string CurName_ = string.Empty;
        //死亡回调是否已执行
        private bool IsDeadComplete_;

        void Awake()
        {
            Transform model = transform.FindChild("Model");
            if (model != null && model.GetComponent<Animation>() != null)
            {
                Animation_ = model.GetComponent<Animation>();
            }
            else if (GetComponent<Animation>() != null)
            {
                Animation_ = GetComponent<Animation>();
            }
        }

        void Update()
        {
            switch (CurStatusType_)
            {
                case EStatusType.Attack:
                    CheckComplete(OnAttackDelegete_);
                    break;
                case EStatusType.Attack2:
                    CheckComplete(OnAttackStrikeDelegete_);
                    break;
                case EStatusType.Skill1:
                    CheckComplete(OnSkill1Delegete_);
                    break;
                case EStatusType.Skill2:
                    CheckComplete(OnSkill2Delegete_);
                    break;
                case EStatusType.Hurt:
                    CheckComplete(null);
                    break;
                case EStatusType.Dead:
                    if (!IsDeadComplete_ && !IsPlaying())
                    {
                        IsDeadComplete_ = true;
                        if (OnDeadDelegete_ != null)
                        {
                            OnDeadDelegete_();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 待机
        /// </summary>
        public void OnIdle(float speed)
        {
            PlayLoop(EStatusType.Idle, "idle", speed);
        }

        /// <summary>
        /// 移动
        /// </summary>
        public void OnMove()
        {
            PlayLoop(EStatusType.Move, "run", 1f);
        }

        /// <summary>
        /// 胜利
        /// </summary>
        public void OnWin()
        {
            PlayLoop(EStatusType.Win, "win", 1f);
        }

        /// <summary>
        /// 眩晕
        /// </summary>
        public void OnVertigo(float speed)
        {
            PlayLoop(EStatusType.Vertigo, "vertigo", speed);
        }

        /// <summary>
        /// 攻击, 播放完回调 OnAttackDelegete_
        /// </summary>
        public void OnAttack(float speed)
        {
            PlayOnce(EStatusType.Attack, "attack", speed);
        }

        /// <summary>
        /// 重击, 播放完回调 OnAttackStrikeDelegete_
        /// </summary>
        public void OnAttackStrike(float speed)
        {
            PlayOnce(EStatusType.Attack2, "attack2", speed);
        }

        /// <summary>
        /// 技能1, 播放完回调 OnSkill1Delegete_
        /// </summary>
        public void OnSkill1(float speed)
        {
            PlayOnce(EStatusType.Skill1, "skill1", speed);
        }

        /// <summary>
        /// 技能2, 播放完回调 OnSkill2Delegete_
        /// </summary>
        public void OnSkill2(float speed)
        {
            PlayOnce(EStatusType.Skill2, "skill2", speed);
        }

        /// <summary>
        /// 受伤, 播放完回到之前的循环动作
        /// </summary>
        public void OnHurt()
        {
            if (CurStatusType_ == EStatusType.Dead)
            {
                return;
            }
            PlayOnce(EStatusType.Hurt, "hurt", 1f);
        }

        /// <summary>
        /// 死亡, 播放完回调 OnDeadDelegete_
        /// </summary>
        public void OnDead(float speed)
        {
            IsDeadComplete_ = false;
            PlayOnce(EStatusType.Dead, "dead", speed);
        }

        private void PlayLoop(EStatusType type, string name, float speed)
        {
            LoopStatusType_ = type;
            if (CurStatusType_ == type && CurName_ == name && IsPlaying())
            {
                return;
            }
            CurStatusType_ = type;
            Play(name, WrapMode.Loop);
        }

        private void PlayOnce(EStatusType type, string name, float speed)
        {
            CurStatusType_ = type;
            Play(name, WrapMode.Once);
            if (Animation_ != null && Animation_[name] != null)
            {
                Animation_[name].speed = speed;
            }
        }

        private void Play(string name, WrapMode mode)
        {
            CurName_ = name;
            if (Animation_ != null && Animation_[name] != null)
            {
                Animation_[name].wrapMode = mode;
                Animation_.CrossFade(name);
            }
        }

        private bool IsPlaying()
        {
            if (Animation_ != null && Animation_[CurName_] != null)
            {
                return Animation_.IsPlaying(CurName_);
            }
            return false;
        }

        //一次性动作播放完: 回到循环动作, 再回调
        private void CheckComplete(OnCompleteStatusHandleEvent callback)
        {
            if (IsPlaying())
            {
                return;
            }
            switch (LoopStatusType_)
            {
                case EStatusType.Move:
                    OnMove();
                    break;
                case EStatusType.Win:
                    OnWin();
                    break;
                case EStatusType.Vertigo:
                    OnVertigo(1f);
                    break;
                default:
                    OnIdle(1f);
                    break;
            }
            if (callback != null)
            {
                callback();
            }
        }
    }
}
