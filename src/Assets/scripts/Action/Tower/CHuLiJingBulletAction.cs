using UnityEngine;

namespace Calratec
{
    public class CHuLiJingBulletAction : CBulletAction, BulletRuleInterface
    {
        CHuLiJingTowerAction TowerAction_;
        private bool ISBuff_;

        public CHuLiJingBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, CHuLiJingTowerAction action, bool isBuff)
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            this.TowerAction_ = action;
            ISBuff_ = isBuff;
        }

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

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (Target_ != null && Target_.gameObject == col)
            {
                CheckBuff();

                //额外移动判断
                if (ISBuff_)
                {
                    TowerAction_.CreatOtherBuffContinue();
                }

                Destroy();
            }
        }
    }
}
