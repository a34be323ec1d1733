using UnityEngine;
namespace Calratec
{
	  public class CTuDiGongBulletAction:CBulletAction,BulletRuleInterface {

        private float                  MoveDistance_;
        private Vector3                StartPos;
		    public CTuDiGongBulletAction(string name,CBulletData data,Vector3 pos,Quaternion rotate,GameObject target,float distance):base(name,data,pos,rotate,target)
		    {
           BulletInterface_ = this;
           MoveDistance_    = distance;
           StartPos         = pos;
		    }



    #region BulletRuleInterface implementation

			  public void BulletUpdate ()
			  {

              Obj.transform.Translate(Data_.Speed_*Time.deltaTime*Vector3.forward);
              if(Time.frameCount%10==0 && Vector3.Distance(Obj.transform.position,StartPos) > MoveDistance_)
              {
                  Destroy();
              }	  
			}

			public void OnBoxColliderHandleEvent (GameObject col)
			{
               if(null!=Target_&&col.gameObject.tag == Target_.gameObject.tag)
               {
				      Target_ = col;
                 CheckBuff();
				      Destroy();
               }
			}
		#endregion
	  }
}
