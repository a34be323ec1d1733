using UnityEngine;

namespace Calratec
{
	  public class CWuKongBulletAction:CBulletAction,BulletRuleInterface {

		    public CWuKongBulletAction(string name,CBulletData data,Vector3 pos,Quaternion rotate,GameObject target):base(name,data,pos,rotate,target)
		    {
           BulletInterface_ = this;
		    }
		 #region BulletRuleInterface implementation

			  public void BulletUpdate ()
			  {
				 if(null!=Target_)
				 {
                Obj.transform.LookAt(Target_.transform.position);
                Obj.transform.Translate(Data_.Speed_*Time.deltaTime*Vector3.forward);
				 }else
                 {
					Destroy();
				 }
             }

			  public void OnBoxColliderHandleEvent (GameObject col)
			  {
                if(null!=Target_&&Target_.gameObject == col)
                {
                  CheckBuff();
                  Destroy();
                }
			  }
		#endregion
	  }
}
