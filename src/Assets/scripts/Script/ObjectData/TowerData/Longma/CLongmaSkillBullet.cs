using UnityEngine; 
namespace Calratec
{
    //龙马炮塔子弹
    public class CLongMaSkillBullet : CBulletAction, BulletRuleInterface 
    {
        //龙马炮塔
        private CLongMaTowerAction TowerAction;
        public CLongMaSkillBullet(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, CLongMaTowerAction action) : base(name, data, pos, rotate, target)
        {
            BulletInterface_ = this;
            TowerAction = action;
        }

        //子弹更新
        //龙马炮塔释放技能
        public void SkillBulletUpdate()
        {
            Obj.transform.Translate(Data_.Speed_ * Time.deltaTime * Vector3.left);
            if (Obj.transform.position.x < -20)
            {
                Destroy();
            }

        }
        public void BulletUpdate()
        {

        }
        //更新
        public override void Update()
        {
            //龙马炮塔释放技能
            SkillBulletUpdate();
        }

        //碰撞器事件
        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if ("Enemy" == col.tag || "Nature" == col.tag)
            {
                Target_ = col;
                CheckBuff();
                //龙马炮塔技能碰撞
                TowerAction.LongMaFristSkillCollider(Target_);
            }



        }

    }

}
