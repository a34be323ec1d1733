using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 子弹: 从预设生成, 由子类(BulletRuleInterface)决定飞行, 碰到目标时 CheckBuff 把伤害和buff作用到目标
    /// </summary>
    public class CBulletAction : CObject, BoxColliderInterface
    {
        public CBulletData Data_;
        //目标
        public GameObject Target_;
        //子弹规则(飞行与碰撞)
        public BulletRuleInterface BulletInterface_;

        public CBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target)
        {
            Data_ = data;
            Target_ = target;
            ResourceName = name;
            DownloadType = (int)CGameDefine.ResourceType.Prefab;
            initPosition = pos;
            initRotation = rotate;

            Object res = ISingleton<CSceneResourceDataManager>.Instance().GetAssetBundleObj(name);
            if (res != null)
            {
                Obj = Object.Instantiate(res) as GameObject;
            }
            else
            {
                Obj = new GameObject(name);
            }
            Obj.transform.position = pos;
            Obj.transform.rotation = rotate;
            ObjLayer_ = Obj.layer;

            //碰撞: 子弹的触发器和回调
            if (Obj.GetComponent<Collider>() == null)
            {
                BoxCollider box = Obj.AddComponent<BoxCollider>();
                float size = Data_ != null && Data_.Range_ > 0 ? Data_.Range_ : 0.05f;
                box.size = new Vector3(size, size, size);
                box.isTrigger = true;
            }
            if (Obj.GetComponent<Rigidbody>() == null)
            {
                Rigidbody rigidbody = Obj.AddComponent<Rigidbody>();
                rigidbody.isKinematic = true;
            }
            CBoxCollider boxCollider = Obj.GetComponent<CBoxCollider>();
            if (boxCollider == null)
            {
                boxCollider = Obj.AddComponent<CBoxCollider>();
            }
            boxCollider.Interface_ = this;
        }

        public override void Update()
        {
            if (IsDelete_ || Obj == null)
            {
                return;
            }
            if (BulletInterface_ != null)
            {
                BulletInterface_.BulletUpdate();
            }
        }

        public void BoxEnterCollider(GameObject obj)
        {
            if (IsDelete_ || BulletInterface_ == null)
            {
                return;
            }
            BulletInterface_.OnBoxColliderHandleEvent(obj);
        }

        public void BoxStayCollider(GameObject obj)
        {
        }

        public void BoxExitCollider(GameObject obj)
        {
        }

        /// <summary>
        /// 击中 Target_: 造成子弹伤害, 并作用子弹携带的buff
        /// </summary>
        public void CheckBuff()
        {
            if (Target_ == null || Data_ == null)
            {
                return;
            }
            CObject target = ISingleton<CObjectDataManager>.Instance().GetActionByObj(Target_);
            if (target == null)
            {
                return;
            }
            CObject from = Data_.FromAction_ != null ? Data_.FromAction_ : this;

            //子弹本身的伤害
            if (Data_.HurtValue_ > 0)
            {
                CBuffData hurt = new CBuffData();
                hurt.FromAction_ = from;
                hurt.Type_ = EBuffType.Normal;
                hurt.RangeType_ = EBuffRangeType.Single;
                hurt.BCKind_ = EBuffContinueKind.LifeDec;
                hurt.IsRate_ = false;
                hurt.BuffValue_ = Data_.HurtValue_;
                hurt.ContinueTime_ = -1;
                hurt.OnceTime_ = Data_.OnceTime_;
                hurt.SkillHitPrefab_ = Data_.HurtName_;
                hurt.Offset = Data_.Offset;
                hurt.SkillRate_ = Data_.SkillRate_;
                hurt.NatrueRate_ = Data_.NatrueRate_;
                hurt.IsSKillBuff_ = Data_.IsSkill_;
                ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(target, hurt, from);
            }

            //子弹携带的buff
            CBuffData buff = Data_.BuffData_;
            if (buff != null)
            {
                if (buff.FromAction_ == null)
                {
                    buff.FromAction_ = from;
                }
                if (buff.RangeType_ == EBuffRangeType.Group && buff.Type_ == EBuffType.Normal)
                {
                    //以击中的位置为中心的范围伤害
                    Vector3 pos = Target_.transform.position;
                    if (buff.SkillAttackPrefab_ != string.Empty)
                    {
                        new CBuffAction(buff.SkillAttackPrefab_, buff, pos, buff.Offset, buff.Angle);
                    }
                    List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeGroup(list, buff, buff.Range_, pos, from);
                }
                else
                {
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(target, buff, from);
                }
            }
        }

        /// <summary>
        /// 删除子弹
        /// </summary>
        public override void Destroy()
        {
            if (IsDelete_)
            {
                return;
            }
            IsDelete_ = true;
            if (Obj != null)
            {
                Object.Destroy(Obj);
            }
            ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
        }
    }
}
