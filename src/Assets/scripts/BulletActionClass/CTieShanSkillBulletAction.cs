using UnityEngine;

namespace Calratec{
	public class CTieShanSkillBulletAction : CBulletAction,BulletRuleInterface
	{
		#region 数据属性
        Vector3 TowerPostion_;
        Vector3 BulletPostion_;
        float StartFrame_;
        float RunFrame_;
        float DelayFrame_;
        float angle_;
        float range_;
        float BulletPosX_;
        float BulletPosY_;
        float BulletPosZ_;
        float FrameTime_ = 0.02f;
        float[] TempValue;
        #endregion
        #region 外部通讯
		#endregion
		#region 重载函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public CTieShanSkillBulletAction(string name,CBulletData data,Vector3 pos,Quaternion rotate,GameObject target,Vector3 towerpos,float[] frame):base(name,data,pos,rotate,target)
		{
            BulletInterface_ = this;
            TempValue = frame;

            DelayFrame_ = TempValue[2] * FrameTime_;

            TowerPostion_ = towerpos;
            BulletPostion_ = pos;
            StartFrame_ = Time.time;

            if (Obj.GetComponent<Collider>() != null)
            {
                BoxCollider Box = Obj.GetComponent<BoxCollider>();
                Box.size = new Vector3(Box.size.z, Box.size.y, Box.size.x);
            }
		}
		public override void Update()
        {
            SkillBulletAI();
		}
        public void BulletUpdate()
        {

        }
        void SkillBulletAI()
        {
            if(RunFrame_ > DelayFrame_)
            {
                Destroy();
                return;
            }
            RunFrame_ =  Time.time - StartFrame_;
            range_ = RunFrame_ / FrameTime_ * TempValue[0];
            angle_ = RunFrame_ / FrameTime_ * TempValue[1];

            BulletPosX_ = TowerPostion_.x + range_ * Mathf.Cos(angle_ * Mathf.Deg2Rad);
            BulletPosZ_ = TowerPostion_.z + range_ * Mathf.Sin(angle_ * Mathf.Deg2Rad);

            if(Obj != null)
            {
                Obj.transform.position = new Vector3(BulletPosX_, Obj.transform.position.y, BulletPosZ_);
                Obj.transform.LookAt(TowerPostion_);
            }
        }
		#endregion
		#region 逻辑属性
		/// <summary>
		/// 击中事件
		/// </summary>
		public void OnBoxColliderHandleEvent(GameObject col)
		{
            if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Nature")
            {
                Target_ = col;
				CheckBuff ();
			}
		}


		#endregion
	}
}
