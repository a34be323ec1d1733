using UnityEngine;

namespace Calratec
{
    public class CGuanYinBulletAction : CBulletAction,BulletRuleInterface
    {
        float MoveDistance_;
        Vector3 StartPos;
        public CGuanYinBulletAction(string name,CBulletData data, Vector3 pos, Quaternion rotate,GameObject target, float distance,float angle):base(name,data,pos,rotate,target)
        {
            BulletInterface_ = this;
            MoveDistance_ = distance;
            StartPos = pos;
            Obj.transform.Rotate(0,angle,0);
        }

        public void BulletUpdate()
        {

        }

        public override void Update()
        {
            Obj.transform.Translate (Data_.Speed_ * Time.deltaTime * Vector3.forward);
            if ((Time.frameCount %10) == 0 && Vector3.Distance (Obj.transform.position, StartPos) > MoveDistance_) {
                    Destroy ();
            }

        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (Target_ != null && col.gameObject.tag == Target_.gameObject.tag) {
                Target_ = col;
                CheckBuff ();
                Destroy ();
            }
        }

    }
}
