using UnityEngine;

namespace Calratec
{
    public class CMiLeFoSkillBulletAction : CBulletAction,BulletRuleInterface
    {
        float MoveDistance_ = 0;
        Vector3 StartPos; 
        bool ISSkill_ = false;
         public CMiLeFoSkillBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,float distance,float angle,bool iskill):
        base(name,data,pos,rotate,target)
        {
            BulletInterface_ = this;
            MoveDistance_ = distance;
            StartPos = pos;
            Obj.transform.Rotate(0,angle,0);
            ISSkill_ = iskill;
        }
        public void BulletUpdate()
        {
            
        }
        public override void Update()
        {
             Obj.transform.Translate(Data_.Speed_*Time.deltaTime*Vector3.forward);
              if (Time.frameCount % 10 == 0 && Vector3.Distance(Obj.transform.position, StartPos) > MoveDistance_)
            {
                Destroy();
            }
        }
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if(col.gameObject.tag=="Enemy")
                {
                    Target_ = col;
                CheckBuff();
                 Destroy();
                }

           
        }
    }
}
