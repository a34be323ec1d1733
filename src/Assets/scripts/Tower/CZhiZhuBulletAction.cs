using UnityEngine;

namespace Calratec
{
	  public class CZhiZhuBulletAction:CBulletAction,BulletRuleInterface {
		    private CZhiZhuTowerAction   zhihzuTowerAction;  
		    public CZhiZhuBulletAction(string name,CBulletData data,Vector3 pos,Quaternion rotate,GameObject target,CZhiZhuTowerAction action):
		    base(name,data,pos,rotate,target)
		    {
           BulletInterface_ = this;
            zhihzuTowerAction = action;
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
                   if(null != zhihzuTowerAction)
				   {
					   zhihzuTowerAction.OnBulletColliderBuff();
				   }
                   Destroy();
                }
			  }
		#endregion
	  }
}
