using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Calratec
{
    public class CLeiZhenZiSKillBullet : CBulletAction,BulletRuleInterface 
    {
        private Vector3 tempTargetPostion;

        private float distance;

        private float DelayTime_;

        private float StartTime_;
        private GameObject BulletObj_;
        public CLeiZhenZiSKillBullet(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,float delayTime,GameObject parent)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            DelayTime_ = delayTime;
            StartTime_ = Time.time;
            Obj.transform.position = pos;
            Obj.transform.rotation = rotate;
           BulletObj_ = parent;

           var mangager = Obj.GetComponent<CLeiZhenZiBulletManager>();
           List<GameObject> list = mangager.bulletEffect;
           for (int i = 0; i < list.Count; i++) {
               ParticleSystemRenderer  temp  = list[i].GetComponent<ParticleSystemRenderer>();
               listEffet.Add(temp);
           }
        }

        private List<ParticleSystemRenderer>  listEffet = new List<ParticleSystemRenderer>();
        
        private void  SetBulletParticEffect()
        {
            tempTargetPostion = Target_.transform.position + new Vector3(0, 0.5f, 0);
            distance = Vector3.Distance(tempTargetPostion, initPosition);
            for (int i = 0; i < listEffet.Count; i++)
            {
                listEffet[i].lengthScale = -distance;
            }
        }
        //子弹更新
        public void BulletUpdate()
        {
            if (Target_ != null)
            {
                Obj.transform.LookAt(Target_.transform.position + new Vector3(0, 0.5f, 0));
                Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
                SetBulletParticEffect();
            }
            else
            {
                Destroy();
            }
            if (Time.time - StartTime_ > DelayTime_)
            {
                Destroy();
            }
            if (BulletObj_ == null)
            {
                Destroy();
            }
        }

        //碰撞器事件
        public void OnBoxColliderHandleEvent(GameObject col)
        {
           
        }
    }
}
