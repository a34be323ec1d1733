using UnityEngine;

namespace Calratec
{
	//雷震子子弹
	public class CLeiZhenZiBulletAction : CBulletAction,BulletRuleInterface 
	{
		public CLeiZhenZiBulletAction(string name, CBulletData data,Vector3 pos, Quaternion rotate, GameObject target,float distance)
			:base( name,  data, pos,  rotate, target)
		{
			BulletInterface_ = this;
            StratPostion_ = pos;
            MoveDistance_ = distance;
		}
        private Vector3 StratPostion_;
        //子弹走的距离
        private float MoveDistance_;
		//子弹更新
		public void BulletUpdate()
		{			
			if(Target_ != null)
            {
                Obj.transform.LookAt(Target_.transform.position);
                Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.forward);
			}
			else
			{
				Destroy();
			}
		}

		//碰撞器事件
		public void OnBoxColliderHandleEvent(GameObject col)
		{
			if(Target_ != null&&Target_.gameObject == col)
			{
				CheckBuff();
				Destroy();
			}
		}
	}

}
