using UnityEngine;

namespace Calratec
{
    public class CMiLeFoBulletAction : CBulletAction,BulletRuleInterface
    {
        public CMiLeFoBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target):
        base(name,data,pos,rotate,target)
        {
            BulletInterface_ = this;       
        }
        public void BulletUpdate()
        {
            if(Target_!=null)
            {
             Obj.transform.LookAt(Target_.transform.position + new Vector3(0,initPosition.y,0));
             Obj.transform.Translate(Data_.Speed_*Time.deltaTime*Vector3.forward);
            }
            else
            {
                Destroy();
            }

        }


         public void OnBoxColliderHandleEvent(GameObject col)
        {
             if(Target_!=null&&Target_.gameObject==col)
            {
                CheckBuff();
                Destroy();

            }
        }
    }
}
