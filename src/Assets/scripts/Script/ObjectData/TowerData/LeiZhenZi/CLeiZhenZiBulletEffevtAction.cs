using UnityEngine;
using System.Collections.Generic;
namespace Calratec
{
    public class CLeiZhenZiBulletEffevtAction : CBulletAction, BulletRuleInterface
    {
        private Vector3 tempTargetPostion;

        private float distance;

        private float MoveDistance_;

        private GameObject BulletObj_ ;

        private CLeiZhenZiTowerAction  leizhenzitoweraction_  ;

        private List<ParticleSystemRenderer>  listEffet = new List<ParticleSystemRenderer>();

        public CLeiZhenZiBulletEffevtAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject bulletObj,GameObject target, float distance ,CLeiZhenZiTowerAction  tower   )
            : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            MoveDistance_ = distance;
            BulletObj_ = bulletObj;
            leizhenzitoweraction_ = tower;

            Obj.GetComponent<Collider>().enabled = false;

            var mangager = Obj.GetComponent<CLeiZhenZiBulletManager>();
            List<GameObject>  list  = mangager.bulletEffect;
            for (int i = 0; i < list.Count; i++)
            {
                ParticleSystemRenderer temp = list[i].GetComponent<ParticleSystemRenderer>();
                listEffet.Add(temp);
            }

        }

        private void SetBulletParticEffect()
        {
            if (Target_ != null)
            {
                if (BulletObj_ != null)
                {
                    Obj.transform.position = BulletObj_.transform.position;
                }
                else
                {
                    if (leizhenzitoweraction_ != null)
                    {

                        leizhenzitoweraction_.BulletList.Remove(this);
                        Destroy();
                    }

                }
                tempTargetPostion = Target_.transform.position + new Vector3(0, 0.5f, 0);
                distance = Vector3.Distance(tempTargetPostion, initPosition) * 1.1f;
                for (int i = 0; i < listEffet.Count; i++)
                {
                    listEffet[i].lengthScale = -distance;
                }
                if (leizhenzitoweraction_ != null)
                {
                    if (Target_.tag == "Enemy")
                    {
                        if (!leizhenzitoweraction_.AttackList.IsExistsAttackObj(Target_))
                        {
                            leizhenzitoweraction_.BulletList.Remove(this);
                            Destroy();
                        }
                    }
                    else {
                        if (!leizhenzitoweraction_.AttackNatureList.IsExistsAttackObj(Target_))
                        {
                            leizhenzitoweraction_.BulletList.Remove(this);
                            Destroy();
                        }
                    
                    }
                
                }
            }
        }
        //子弹更新
        public void BulletUpdate()
        {
            if (Target_ != null)
            {
                Obj.transform.LookAt(Target_.transform.position + new Vector3(0, 0.5f, 0));
                SetBulletParticEffect();
            }
            else
            {
                if (leizhenzitoweraction_ != null)
                {
                    leizhenzitoweraction_.BulletList.Remove(this);
                }
                Destroy();
            }
        }

        //碰撞器事件
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            
        }
    }

}
