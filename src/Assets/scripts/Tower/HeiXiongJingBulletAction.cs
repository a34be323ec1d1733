using UnityEngine;
using Calratec;

namespace Calratec
{
    public class CHeiXiongJingBulletAction : CBulletAction,BulletRuleInterface
    {
        public CHeiXiongJingBulletAction(string name,CBulletData data, Vector3 pos, Quaternion rotate,GameObject target):base(name,data,pos,rotate,target)
        {
            BulletInterface_ = this;
        }
        public void BulletUpdate()
        {
            if (Target_ != null ) {

                if (Mathf.Abs (Vector3.Distance (Obj.transform.position, Target_.transform.position)) > 0.5f) {
                    Obj.transform.LookAt (Target_.transform.position);
                    Obj.transform.Translate (Data_.Speed_ * Time.deltaTime * Vector3.forward);
                } else {
                    CheckBuff ();
                    Destroy ();
                }
            } else {
                Destroy ();
            }
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if(Target_ != null && Target_.gameObject == col)
            {
                CheckBuff ();
                Destroy ();
            }
        }


    }
}
