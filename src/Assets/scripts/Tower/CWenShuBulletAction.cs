using UnityEngine;

namespace Calratec
{
	  public class CWenShuBulletAction:CBulletAction,BulletRuleInterface {

        private float              MoveDistance_;
        private Vector3            StartPos;
		    public CWenShuBulletAction(string name,CBulletData data,Vector3 pos,Quaternion rotate,GameObject target,float distance):base(name,data,pos,rotate,target)
		    {
           BulletInterface_ = this;
           StartPos         = pos;
           MoveDistance_    = distance;
		    }

    #region BulletRuleInterface implementation

			  public void BulletUpdate ()
			  {   

			  }

			  public override void Update ()
			  {
              Obj.transform.Translate(Data_.Speed_*Time.deltaTime*Vector3.forward);
              if(Time.frameCount%10==0 && Vector3.Distance(Obj.transform.position,StartPos) > MoveDistance_)
              {
                  Destroy();
              }
			  }

			  public void OnBoxColliderHandleEvent (GameObject col)
			  {
                  if(col.gameObject.tag == "Enemy" || col.gameObject.tag=="Nature")
                  {
						Target_ = col;
						CheckBuff();
				  }
			  }
		#endregion
	  }
}
