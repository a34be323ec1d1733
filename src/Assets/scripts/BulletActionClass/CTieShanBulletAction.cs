using UnityEngine;

namespace Calratec{
	public class CTieShanBulletAction : CBulletAction,BulletRuleInterface
    {
        private float MoveDistance_;
        private Vector3 StartPos;
        public CTieShanBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, float distance) : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            MoveDistance_ = distance;
            StartPos = pos;
        }
        public void BulletUpdate()
        {

        }
		/// <summary>
		/// 更新.
		/// </summary>
		public override void Update()
		{
			Obj.transform.Translate (Data_.Speed_ * Time.deltaTime * Vector3.forward);
            if((Time.frameCount % 10 == 0) && (Vector3.Distance(Obj.transform.position, StartPos) > MoveDistance_))
            {
                Destroy();
            }
		}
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
    }
}
