using UnityEngine;

namespace Calratec
{
    //龙马炮塔子弹
	public class CLongMaBulletAction : CBulletAction,BulletRuleInterface 
	{
		public CLongMaBulletAction(string name, CBulletData data,Vector3 pos, Quaternion rotate, GameObject target)
			:base( name,  data, pos,  rotate, target)
		{
			BulletInterface_ = this;
		}
		
		//子弹更新
		public void BulletUpdate()
		{
            if (Target_ != null)
			{
                Obj.transform.LookAt(Target_.transform.position + new Vector3(0, initPosition.y, 0));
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

            if (Target_ != null && Target_.gameObject == col)
            {
                CheckBuff();
                Destroy();
            }
		}

        
	}
	
}
