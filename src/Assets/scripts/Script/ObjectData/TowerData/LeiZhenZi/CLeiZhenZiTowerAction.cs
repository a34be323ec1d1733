using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace Calratec
{
    //雷震子炮塔
    public class CLeiZhenZiTowerAction : CTowerAction, AttackRuleInterface
    {
        public CLeiZhenZiTowerAction(CTowerData towerData, Vector3 position, int level = 1, int type = 2)
            : base(towerData, position, level, type)
        {
            AttackInterface_ = this;
        }

        override public void Start()
        {
            base.Start();
            if (parts != null)
            {
                SkillBulletObj = parts.Weapon_;
            }
            else
            {
                SkillBulletObj = BulletRoot;
            }
        }
        private GameObject SkillBulletObj;
        private CBuffData buffData = new CBuffData();    //技能buff
        override public void Update()
        {
            base.Update();
            if (Time.frameCount % 10 == 0)
            {
                if (AimTarget == null)
                {
                    ClearBulletList();
                    NormalBulletList.Clear();
                    parts.Effect_[0].SetActive(false);
                }
                else
                {
                    parts.Effect_[0].SetActive(true);
                }
            }

        }

        private List<GameObject> CanAttackList_ = new List<GameObject>();

        private List<GameObject> NormalBulletList = new List<GameObject>();
        private GameObject lastTarget;

        public List<CBulletAction> BulletList = new List<CBulletAction>();

        private void ClearBulletList()
        {
            for (int i = 0; i < BulletList.Count; i++)
            {
                if (BulletList[i] != null)
                {
                    CBulletAction action = BulletList[i];
                    action.Destroy();
                }
            }
            BulletList.Clear();
        }
        //添加闪电特效
        private void AddLeiZhenZiBulletEffevtAction(GameObject target)
        {
            CBulletData Data_ = new CBulletData();
            CLeiZhenZiBulletEffevtAction bullet = new CLeiZhenZiBulletEffevtAction(Data.GetTemplete().PrefabName_ + "_Bullet", Data_, SkillBulletObj.transform.position, SkillBulletObj.transform.rotation, SkillBulletObj,target, (AttackRange_+0.5f)*2.13f, this);
            ISingleton<CObjectDataManager>.Instance().AddAction(bullet);
            BulletList.Add(bullet);
        }
        //删除闪电特效
        public void DeletaLeiZhenZiBulletEffevtAction(GameObject target)
        {
            for (int i = 0; i < BulletList.Count; i++)
            {
                if (BulletList[i] != null)
                {
                    if (BulletList[i].Target_ == target)
                    {
                        CBulletAction action = BulletList[i];
                        BulletList.Remove(action);
                        action.Destroy();
                        break;
                    }
                }
            }
        }
        private void SetBulletAttackList()
        {

            if (attackTarget == null)
            {
                ClearBulletList();
                NormalBulletList.Clear();
                return;
            }
            //当前攻击目标发生改变
            if (lastTarget != attackTarget)
            {
                if (lastTarget == null||(attackTarget.tag=="Enemy"&&lastTarget.tag==attackTarget.tag))
                {
                    //初始或者变化不大
                }
                else
                {
                    ClearBulletList();
                    NormalBulletList.Clear();
                }
                lastTarget = attackTarget;

            }

            //获取攻击列表
            if (attackTarget.tag == "Enemy")
            {
                CanAttackList_.Clear();
                GameObject TempObj;
                for (int i = 0; i < AttackList.AttackListCount(); i++)
                {
                    TempObj = AttackList.GetAttackObjByIndex(i);
                    if (TempObj != null)
                    {
                        CanAttackList_.Add(TempObj);
                    }
                }
            }
            else
            {
                CanAttackList_.Clear();
                CanAttackList_.Add(attackTarget);
            }

            //检查当前目标
            if (!NormalBulletList.Contains(attackTarget))
            {
                NormalBulletList.Add(attackTarget);
                AddLeiZhenZiBulletEffevtAction(attackTarget);
            }
            for (int i = 0; i < NormalBulletList.Count; i++)
            {
                if (NormalBulletList[i] == null || (!CanAttackList_.Contains(NormalBulletList[i])))
                {
                    NormalBulletList.RemoveAt(i);
                }
            }
            if (NormalBulletList.Count < CanAttackList_.Count)
            {
                CanRadomList.Clear();
                for (int i = 0; i < CanAttackList_.Count; i++)
                {
                    if (!NormalBulletList.Contains(CanAttackList_[i]))
                    {
                        CanRadomList.Add(CanAttackList_[i]);
                    }
                }
            }
        }

        //开始攻击
        public void StartAttackByRule()
        {
            StartAttack(0f);
        }


        //--------------------begin 释放技能--------------------

        //杀死怪物
        public void OnKillEnemyHandleEvent() { }
        //攻击伤害
        public void AttackDamage(bool is_skill)
        {

            if (is_skill)
            {
                AttackFirstSkill();
            }
            else
            {
                AttackNormal();
            }
        }

        public void AttackNormal()
        {
            SetBulletAttackList();
            if (attackTarget == null)
            {
                return;
            }
            int bulletCount = (int)(Data.GetTemplete().TowerAttackData_.ValueList_[1] * Level_ + Data.GetTemplete().TowerAttackData_.ValueList_[2]);
            if (attackTarget.tag != "Enemy")
            {
                bulletCount = 1;
            }
            if (NormalBulletList.Count < bulletCount)
            {
                for (int i = 0; i < bulletCount - NormalBulletList.Count; i++)
                {
                    GameObject target = null;
                    if (CanRadomList.Count > 0)
                    {
                        target = CanRadomList[UnityEngine.Random.Range(0, CanRadomList.Count)];
                    }
                    else
                    {
                        target = null;
                    }
                    if (target != null)
                    {
                        if (!NormalBulletList.Contains(target))
                        {
                            NormalBulletList.Add(target);
                            AddLeiZhenZiBulletEffevtAction(target);
                        }
                    }
                }
            }
            else if (NormalBulletList.Count > bulletCount)
            {
                for (int i = 0; i < NormalBulletList.Count - bulletCount; i++)
                {

                    GameObject target = null;
                    List<GameObject> templist = new List<GameObject>(NormalBulletList);
                    templist.Remove(attackTarget);
                    if (templist.Count > 0)
                    {
                        target = templist[UnityEngine.Random.Range(0, templist.Count)];
                    }
                    else
                    {
                        target = null;
                    }
                    if (target != null)
                    {
                        NormalBulletList.Remove(target);
                        DeletaLeiZhenZiBulletEffevtAction(target);
                    }

                }
            }
            for (int i = 0; i < NormalBulletList.Count; i++)
            {
                CBulletData Temp_BulletData = new CBulletData();
                Temp_BulletData.FromAction_ = this;
                Temp_BulletData.HurtValue_ = (int)(AttackValue * Data.GetTemplete().TowerAttackData_.ValueList_[0]); ;
                Temp_BulletData.Range_ = 0.05f;
                Temp_BulletData.HurtName_ = Data.GetTemplete().TowerAttackData_.HurtEffect_;
                Temp_BulletData.Speed_ = 0;
                Temp_BulletData.BuffData_ = null;
                GameObject Target_ = NormalBulletList[i];
                if (Target_ != null)
                {
                    Temp_BulletData.Speed_ = 15f;
                    CLeiZhenZiBulletAction temp_bullet = new CLeiZhenZiBulletAction(Data.GetTemplete().PrefabName_ + "_Bullet_collide"+i, Temp_BulletData,
                        SkillBulletObj.transform.position, SkillBulletObj.transform.rotation, Target_, (AttackRange_ + 1) * 2.13f);
                    ISingleton<CObjectDataManager>.Instance().AddAction(temp_bullet);
                }
            }
        }
        //闪电子弹是否存在

        private bool IsEXitEffectAction(string name)
        {
            List<CBulletAction> list = ISingleton<CObjectDataManager>.Instance().GetBulletAcitonList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Obj != null && list[i].Obj.name == name)
                {
                    return true;
                }
            }
            return false;
        }

        private float skillDelayTime;
        //放电效果
        private void PlayXuLiEffect()
        {
            CBuffAction action = PlayTowerAttackEffect("prefab_Effect_LeiZhenZi_Skill1_xuli", Vector3.zero, Vector3.zero, skillDelayTime);
            action.Obj.transform.parent = SkillBulletObj.transform;
            action.Obj.transform.localPosition = Vector3.zero;
            action.Obj.transform.localRotation = new Quaternion();
        }
        //雷震子炮台释放技能，电晕子弹
        public void AttackFirstSkill()
        {

            ResumeLayer();
            ISingleton<CObjectDataManager>.Instance().ResumeSkill();
            skillDelayTime = Data.GetTemplete().SkillList_[0].ValueList[4] + ISingleton<CSkillDataManager>.Instance().getAttackTowerStar(Data) * Data.GetTemplete().SkillList_[0].ValueList[6];

            PlayXuLiEffect();

            float bulletShotRange = (Data.GetTemplete().SkillList_[0].ValueList[2] * Level_ + Data.GetTemplete().SkillList_[0].ValueList[3]) * 2.13f;
            List<CObject> attackList = ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonObjList();
            for (int i = 0; i < attackList.Count; i++)
            {
                float dis = 0;
                if (attackList[i] != null && attackList[i].Obj != null)
                {
                    dis = Vector3.Distance(attackList[i].Obj.transform.position, Obj.transform.position);
                }
                if (dis < bulletShotRange)
                {
                    CBulletData Temp_BulletData = new CBulletData();
                    Temp_BulletData.FromAction_ = this;
                    Temp_BulletData.HurtValue_ = 0;
                    Temp_BulletData.Range_ = 0.05f;
                    Temp_BulletData.Speed_ = 0;
                    Temp_BulletData.IsSkill_ = bIsSkillAttack_;
                    Temp_BulletData.BuffData_ = null;
                    CLeiZhenZiSKillBullet temp_bullet1 = new CLeiZhenZiSKillBullet(Data.GetTemplete().SkillList_[0].SkillAttackPrefab_, Temp_BulletData,
                        SkillBulletObj.transform.position, SkillBulletObj.transform.rotation, attackList[i].Obj, skillDelayTime,SkillBulletObj);

                    ISingleton<CObjectDataManager>.Instance().AddAction(temp_bullet1);

                    if (buffData == null)
                    {
                        buffData = new CBuffData();
                    }
                    buffData.FromAction_ = this;
                    buffData.BCKind_ = EBuffContinueKind.LifeDec;
                    buffData.RangeType_ = EBuffRangeType.Single;
                    buffData.Type_ = EBuffType.Continue;
                    buffData.ContinueTime_ = skillDelayTime;
                    buffData.BuffValue_ = (int)ISingleton<CSkillDataManager>.Instance().TowerSkillDamage(Level_,Data);
                    buffData.SkillRate_ = Data.GetTemplete().SkillList_[0].ValueList[1];
                    buffData.IntervalTime_ = 0.25f;
                    buffData.IsSKillBuff_ = bIsSkillAttack_;
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(attackList[i], buffData, this);

                    //减速buff
                    CBuffData buffData2 = new CBuffData();
                    buffData2.FromAction_ = this;
                    buffData2.BCKind_ = EBuffContinueKind.SpeedStop_2;
                    buffData2.RangeType_ = EBuffRangeType.Single;
                    buffData2.Type_ = EBuffType.Continue;
                    buffData2.ContinueTime_ = skillDelayTime;
                    buffData2.BuffValue_ = 0;
                    buffData2.IsSKillBuff_ = bIsSkillAttack_;
                    buffData2.SkillContiPrefab_ = Data.GetTemplete().SkillList_[0].SkillContiPrefab_;
                    ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(attackList[i], buffData2, this);
                }

            }

        }
        public void AttackSkill()
        {

            StartSkill(0.85f);
            ClearBulletList();
            NormalBulletList.Clear();
            towerAction_.OnSkill1(1.0f);
            ReadSkillToSetLayer();
            ISingleton<CObjectDataManager>.Instance().SetSkillObj(this); //播放技能名
        }

        public override void OnCompleteSkill1()
        {

            base.OnCompleteSkill1();

        }

        public override void OnCompleteAttack()
        {
            base.OnCompleteAttack();
        }

        //--------------------end 释放技能--------------------
        private List<GameObject> CanRadomList = new List<GameObject>();

    }
}
