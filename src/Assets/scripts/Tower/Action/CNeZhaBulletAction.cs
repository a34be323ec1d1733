using UnityEngine;

namespace Calratec
{
    public class CNeZhaBulletAction : CBulletAction, BulletRuleInterface
    {
        float StartFrame_;
        float RunFrame_;
        Vector3 TowerPostion_;
        float[] TempValue;
        float Radius_;
        float Angle_;
        float StartAngle_;
        float BulletPosX_;
        float BulletPosY_;
        float BulletPosZ_;
        bool IsResetCollider = false;
        float TotalTime_ = 0;
        float StartTime_ = 0;
        float FrameTime_ = 0.02F;
        public CNeZhaBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, Vector3 targetPos,Vector3 towerPos, float[] value,float angle = 0) :
        base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            StartFrame_ = Time.time;
            TempValue = value;
            TotalTime_ = TempValue[1] * FrameTime_;
            TowerPostion_ = towerPos;
            StartAngle_ = angle;
            if (!this.Data_.IsSkill_)
            {
                Angle_ = Vector3.Angle(new Vector3(1f, 0f, 0f), targetPos - TowerPostion_);
                if (towerPos.z > targetPos.z)
                {
                    Angle_ = -Angle_;
                }
            }
            else
            {
                if (this.Obj.GetComponent<Collider>() != null)
                {
                    BoxCollider boxCollider = this.Obj.GetComponent<BoxCollider>();
                    boxCollider.size = new Vector3(boxCollider.size.z, boxCollider.size.y, boxCollider.size.x);
                }
            }

        }


        public void BulletUpdate()
        {
            
        }
        public override void Update()
        {
            AttackBulletAI();
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            Target_ = col;
            CheckBuff();
            Data_.BuffData_ = null;
        }

        void AttackBulletAI()
        {
            if (RunFrame_ >= TotalTime_)
            {
                Destroy();
                return;
            }
            RunFrame_ = Time.time - StartFrame_;
            Radius_ = (TempValue[0] + TempValue[3]) * RunFrame_ / FrameTime_ * (TempValue[1] - RunFrame_ / FrameTime_) * TempValue[2];
            if(Data_.IsSkill_)
            {
                
            Radius_ = (TempValue[0] + TempValue[3]) * RunFrame_ / FrameTime_ * (TempValue[1] - RunFrame_ / FrameTime_);
            Angle_ = StartAngle_+TempValue[2] * RunFrame_ / FrameTime_ * (TempValue[1] - RunFrame_ / FrameTime_) ;
            }
            BulletPosX_ = TowerPostion_.x + Radius_ * Mathf.Cos(Angle_ * Mathf.Deg2Rad) * CGlobleConfig.SCENE_ITEM_WIDTH;
            BulletPosY_ = TowerPostion_.y + 0.6f;
            BulletPosZ_ = TowerPostion_.z + Radius_ * Mathf.Sin(Angle_ * Mathf.Deg2Rad) * CGlobleConfig.SCENE_ITEM_WIDTH;
            Obj.transform.position = new Vector3(BulletPosX_,BulletPosY_, BulletPosZ_);
            Obj.transform.LookAt(TowerPostion_ + new Vector3(0, 0.6f, 0));
            
        }
    }
}
