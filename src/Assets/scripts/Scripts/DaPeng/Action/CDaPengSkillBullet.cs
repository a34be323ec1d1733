using UnityEngine;

namespace Calratec
{
    public class CDaPengSkillBullet : CBulletAction, BulletRuleInterface
    {
        // 目标点
        private Vector3 TragetPostion_;
        private float Distance_;
 
        // 子弹
        public CDaPengSkillBullet(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target,float angle,Vector3 postion)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            Obj.transform.Rotate(0,angle,0);
            TragetPostion_ = postion;
            Distance_ = Vector3.Distance(Obj.transform.position, TragetPostion_);
        }

        // 刷新
        public void BulletUpdate()
        {
      
        }
        public override void Update()
        {

                Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
            if(Time.frameCount % 10 == 0)
            {
                if(Vector3.Distance(Obj.transform.position, TragetPostion_) > Distance_)
                {
                    Destroy();
                }
            }

        }
        // 子弹碰撞器碰撞
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if(col.gameObject.tag == "Enemy" || col.gameObject.tag == "Nature")
            {
                Target_ = col;
                CheckBuff();
            }
        }
    }
}
