using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// Buff的表现和计时: 在目标身上或某个位置播放特效(CEffect 计时)
    /// 瞬时(Normal)buff 播放 OnceTime_ 秒; 持续(Continue)buff 播放 ContinueTime_ 秒(0 或负数为一直存在, 直到被移除)
    /// 群体持续buff(如黄袍怪、沙和尚、蜘蛛精的技能范围)每隔 IntervalTime_ 对 Range_ 内的目标作用一次
    /// </summary>
    public class CBuffAction : CObject, EffectPlayInterface
    {
        //一直存在的buff的播放时间
        private const float FOREVER_TIME = 99999f;

        public CBuffData Data_;
        //buff所在的对象(挂在位置上时为空)
        public GameObject Target_;

        private CEffect Effect_;
        private string PrefabName_;

        /// <summary>
        /// 挂在目标身上的buff
        /// </summary>
        public CBuffAction(string prefab, CBuffData data, GameObject target, Vector3 offset, Vector3 angle)
        {
            Data_ = data;
            Target_ = target;
            Vector3 position = target != null ? target.transform.position + offset : offset;
            CreateObj(prefab, position, angle);
            if (target != null)
            {
                Obj.transform.parent = target.transform;
                Obj.transform.localPosition = offset;
                Obj.transform.localRotation = Quaternion.Euler(angle);
            }
            PlayEffect();
        }

        /// <summary>
        /// 放在某个位置的buff
        /// </summary>
        public CBuffAction(string prefab, CBuffData data, Vector3 position, Vector3 offset, Vector3 angle)
        {
            Data_ = data;
            Target_ = null;
            CreateObj(prefab, position + offset, angle);
            PlayEffect();
        }

        private void CreateObj(string prefab, Vector3 position, Vector3 angle)
        {
            PrefabName_ = prefab == null ? string.Empty : prefab;
            ResourceName = PrefabName_;
            initPosition = position;
            Object res = null;
            if (PrefabName_.Trim() != string.Empty)
            {
                res = ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(PrefabName_);
            }
            if (res != null)
            {
                Obj = Object.Instantiate(res) as GameObject;
            }
            else
            {
                Obj = new GameObject(PrefabName_.Trim() == string.Empty ? "Buff" : PrefabName_);
            }
            Obj.transform.position = position;
            Obj.transform.rotation = Quaternion.Euler(angle);
            ObjLayer_ = Obj.layer;
        }

        private void PlayEffect()
        {
            Effect_ = Obj.GetComponent<CEffect>();
            if (Effect_ == null)
            {
                Effect_ = Obj.AddComponent<CEffect>();
            }
            Effect_.EffectInterface_ = this;
            if (Data_ != null && Data_.Type_ == EBuffType.Continue)
            {
                float time = Data_.ContinueTime_ > 0 ? Data_.ContinueTime_ : FOREVER_TIME;
                Effect_.PlayLoop(Obj.transform.position, time, Data_.IntervalTime_);
            }
            else
            {
                float time = Data_ != null && Data_.OnceTime_ > 0 ? Data_.OnceTime_ : 1f;
                Effect_.PlayOnce(Obj.transform.position, time);
            }
        }

        /// <summary>
        /// 持续buff每个间隔: 群体buff作用到范围内的目标
        /// </summary>
        public void EffectPlayCompleteHandleEvent()
        {
            if (IsDelete_ || Data_ == null)
            {
                return;
            }
            if (Data_.Type_ != EBuffType.Continue || Data_.RangeType_ != EBuffRangeType.Group || Data_.BCKind_ == EBuffContinueKind.None)
            {
                return;
            }
            CBuffData data = new CBuffData();
            data.FromAction_ = Data_.FromAction_;
            data.BCKind_ = Data_.BCKind_;
            data.RangeType_ = EBuffRangeType.Single;
            data.IsRate_ = Data_.IsRate_;
            data.Rate_ = Data_.Rate_;
            data.BuffValue_ = Data_.BuffValue_;
            data.SkillRate_ = Data_.SkillRate_;
            data.NatrueRate_ = Data_.NatrueRate_;
            data.IsSKillBuff_ = Data_.IsSKillBuff_;
            data.SkillHitPrefab_ = Data_.SkillHitPrefab_;
            data.SkillContiPrefab_ = Data_.SkillContiPrefab_;
            data.EnemyBuff_ = Data_.EnemyBuff_;
            data.Offset = Data_.Offset;
            data.Angle = Data_.Angle;
            if (Data_.BCKind_ == EBuffContinueKind.LifeDec)
            {
                //每次间隔造成一次伤害
                data.Type_ = EBuffType.Normal;
                data.ContinueTime_ = -1;
            }
            else
            {
                //范围内的目标得到一段持续时间的buff
                data.Type_ = EBuffType.Continue;
                data.ContinueTime_ = Data_.AddContinueTime_ > 0 ? Data_.AddContinueTime_ : Data_.IntervalTime_;
            }
            List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
            CObject from = Data_.FromAction_ != null ? Data_.FromAction_ : this;
            ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list, data, Data_.Range_, Obj.transform.position, from);
        }

        /// <summary>
        /// buff结束
        /// </summary>
        public void EndBuffCompleteHandleEvent()
        {
            Destroy();
        }

        public override void Destroy()
        {
            if (IsDelete_)
            {
                return;
            }
            IsDelete_ = true;
            if (Target_ != null)
            {
                CObject target = ISingleton<CObjectDataManager>.Instance().GetActionByObj(Target_);
                if (target != null)
                {
                    target.ExistEffect_.RemoveEffect(PrefabName_);
                }
            }
            if (Obj != null)
            {
                Object.Destroy(Obj);
            }
        }
    }
}
