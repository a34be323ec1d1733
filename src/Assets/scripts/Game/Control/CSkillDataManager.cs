/*
 * Provides combat calculations and buff dispatch for towers and their targets. It has no fields of
 * its own and reads wave, scene and tower star values from CGameSceneControl, CGameData and the
 * tower's template. Ishappen rolls chances, while CritHurt, GetHurtStrike and TowerSkillDamage
 * compute damage values. DamageByRangeSinge and DamageByRangeGroup copy a CBuffData into a new
 * SBattleDamage for each target and broadcast it as EN_TOWER_SKILL_BUFF for other code to apply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Calratec
{
    public class CSkillDataManager : ISingleton<CSkillDataManager>
    {


        //判断个技能是否触发
        public bool Ishappen(float prop)
        {
            // prop is scaled to a whole number out of 100000. Random.Range with int bounds
            // excludes the upper bound, so upper lies in 0..99999. Example: prop 0.25 gives param
            // 25000, which succeeds for 25001 of the 100000 possible rolls. Prop 0 still succeeds
            // when the roll is 0, and prop 1 or more always succeeds.
            int param=(int)(100000*prop);
            int upper=UnityEngine.Random.Range(0,100000);

            if (param >= upper)//暴击概率大于随机数
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 暴击伤害计算公式
        /// </summary>
        /// <returns></returns>
        public int CritHurt(int critvalue)
        {
            int hurt;//伤害=暴击倍率-1
            // Example: critvalue 3 gives 2, and critvalue 1 gives 0.
            hurt = critvalue - 1;
            return hurt;
        }

        public float GetHurtStrike(int defense, float precent, int count)
        {
            // The denominator is at least 150, so the result never exceeds 200/150, about 1.33.
            // Example: defense 100, precent 0.5 and count 10 give 200+50-10=240, so the result is
            // 200/240, about 0.83. Defense 0 and count 0 give exactly 1.
            return 200f / Math.Max(150f, 200f + defense * (1f - precent) - count);
        }

        /// <summary>
        /// 实际伤害
        /// </summary>
        /// <returns></returns>
        public int CheckHurt(int damage)
        {
            int hurt = 0;
            // Goes through the singleton's GetHurt, which returns its argument unchanged, so the
            // result is damage itself.
            hurt = ISingleton<CSkillDataManager>.Instance().GetHurt(damage);
            return hurt;
        }

        /// <summary>
        /// 实际伤害
        /// </summary>
        /// <param name="hurt"></param>
        /// <returns></returns>
        public int GetHurt(int hurt)
        {
            return hurt;
        }

        #region 通用伤害接口

        /// <summary>
        /// 作用于单体
        /// </summary>
        /// <param name="target"></param>
        /// <param name="data"></param>
        /// <param name="from"></param>
        public void DamageByRangeSinge(CObject target, CBuffData data, CObject from)
        {

            // The buff is copied field by field into a new CBuffData, and Range_ and RangeType_
            // are forced to a single-target value. NextBuffData_ ends up pointing at the same
            // object as data.NextBuffData_, so that chained buff is shared rather than copied.
            Calratec.SBattleDamage damage = new Calratec.SBattleDamage();
            damage.FromAction = from;
            damage.ToAction = target;
            damage.Buff = new CBuffData();
            damage.Buff.Type_ = data.Type_;
            damage.Buff.BCKind_ = data.BCKind_;
            damage.Buff.BuffValue_ = data.BuffValue_;
            damage.Buff.ContinueTime_ = data.ContinueTime_;
            damage.Buff.FromAction_ = data.FromAction_;
            damage.Buff.IntervalTime_ = data.IntervalTime_;
            damage.Buff.IsRate_ = data.IsRate_;
            damage.Buff.Rate_ = data.Rate_;
            damage.Buff.OnceTime_ = data.OnceTime_;
            damage.Buff.Range_ = 0.04f;
            damage.Buff.SkillAttackPrefab_ = data.SkillAttackPrefab_;
            damage.Buff.SkillContiPrefab_ = data.SkillContiPrefab_;
            damage.Buff.SkillHitPrefab_ = data.SkillHitPrefab_;
            damage.Buff.RangeType_ = Calratec.EBuffRangeType.Single;
            damage.Buff.Obj = data.Obj;
            damage.Buff.Offset = data.Offset;
            damage.Buff.Angle = data.Angle;
            damage.Buff.CurBuffAction_ = data.CurBuffAction_;
            damage.Buff.EnemyBuff_ = data.EnemyBuff_;
            damage.Buff.Obj = data.Obj;
            damage.Buff.NatrueRate_ = data.NatrueRate_;
            damage.Buff.SkillRate_ = data.SkillRate_;
            damage.Buff.IsSKillBuff_ = data.IsSKillBuff_;

            damage.Buff.NextBuffData_ = new CBuffData();
            damage.Buff.NextBuffData_ = data.NextBuffData_;
            // Skill buffs on a CNatureAction have their value scaled by NatrueRate_, and their
            // SkillRate_ is zeroed.
            if (damage.Buff.IsSKillBuff_ && target is CNatureAction)
            {
                damage.Buff.BuffValue_ = damage.Buff.BuffValue_ * data.NatrueRate_;
                damage.Buff.SkillRate_ = 0;
            }

            // Weak, instant buffs are not sent. Example: BuffValue_ 10 with NatrueRate_ 0.05
            // becomes 0.5, and with ContinueTime_ 0 nothing is broadcast.
            if (damage.Buff.BuffValue_ >= 1 || damage.Buff.ContinueTime_ > 0)
            {
                Messenger.Broadcast<SBattleDamage>(ETowerEventType.EN_TOWER_SKILL_BUFF, damage);
            }

        }

        /// <summary>
        /// 作用于范围
        /// </summary>
        /// <param name="AttackList"></param>
        /// <param name="data"></param>
        /// <param name="range"></param>
        /// <param name="pos"></param>
        /// <param name="from"></param>
        public void DamageByRangeGroup(List<CObject> AttackList, CBuffData data, float range, Vector3 pos, CObject from)
        {
            for (int i = 0; i < AttackList.Count; i++)
            {
                float rang = 0;
                // A null entry or one without Obj keeps distance 0, so it passes the range test
                // whenever range is above 0.
                if (AttackList[i] != null && AttackList[i].Obj != null)
                {
                    rang = Vector3.Distance(AttackList[i].Obj.transform.position, pos);
                }
                // The test is strict, so a target exactly at range is left out.
                if (rang < range)
                {

                    if (AttackList[i] is CNatureAction)
                    {
                        // CNatureAction targets take only continuous LifeDec buffs; every other
                        // buff type skips them.
                        if (data.Type_ == EBuffType.Continue
                         && data.BCKind_ == EBuffContinueKind.LifeDec)
                        {
                            Calratec.SBattleDamage damage = new Calratec.SBattleDamage();
                            damage.FromAction = from;
                            damage.ToAction = AttackList[i];
                            damage.Buff = new CBuffData();
                            damage.Buff.Type_ = data.Type_;
                            damage.Buff.BCKind_ = data.BCKind_;
                            damage.Buff.BuffValue_ = data.BuffValue_;
                            damage.Buff.ContinueTime_ = data.ContinueTime_;
                            damage.Buff.FromAction_ = data.FromAction_;
                            damage.Buff.IntervalTime_ = data.IntervalTime_;
                            damage.Buff.IsRate_ = data.IsRate_;
                            damage.Buff.Range_ = 0.04f;
                            damage.Buff.OnceTime_ = data.OnceTime_;
                            damage.Buff.SkillAttackPrefab_ = data.SkillAttackPrefab_;
                            damage.Buff.SkillContiPrefab_ = data.SkillContiPrefab_;
                            damage.Buff.SkillHitPrefab_ = data.SkillHitPrefab_;
                            damage.Buff.RangeType_ = Calratec.EBuffRangeType.Single;
                            damage.Buff.Offset = data.Offset;
                            damage.Buff.Angle = data.Angle;
                            damage.Buff.CurBuffAction_ = data.CurBuffAction_;
                            damage.Buff.EnemyBuff_ = data.EnemyBuff_;
                            damage.Buff.Obj = data.Obj;
                            damage.Buff.NatrueRate_ = data.NatrueRate_;
                            // For these targets SkillRate_ is zeroed and NextBuffData_ is null, so
                            // no follow-up buff is chained.
                            damage.Buff.SkillRate_ = 0;
                            damage.Buff.IsSKillBuff_ = data.IsSKillBuff_;
                            damage.Buff.NextBuffData_ = null;

                            if (damage.Buff.IsSKillBuff_)
                            {
                                damage.Buff.BuffValue_ = data.BuffValue_ * data.NatrueRate_;
                            }

                            // The threshold works as in DamageByRangeSinge: after any NatrueRate_
                            // scaling, the buff is sent only if its value is at least 1 or it has
                            // a duration.
                            if (damage.Buff.BuffValue_ >= 1 || damage.Buff.ContinueTime_ > 0)
                            {
                                Messenger.Broadcast<SBattleDamage>(ETowerEventType.EN_TOWER_SKILL_BUFF, damage);
                            }
                        }

                    }
                    else
                    {
                        // Other targets in range are always broadcast, without NatrueRate_ scaling
                        // or the value threshold.
                        Calratec.SBattleDamage damage = new Calratec.SBattleDamage();
                        damage.FromAction = from;
                        damage.ToAction = AttackList[i];
                        if (damage.Buff == null)
                        {
                            damage.Buff = new CBuffData();
                        }
                        damage.Buff.Type_ = data.Type_;
                        damage.Buff.BCKind_ = data.BCKind_;
                        damage.Buff.BuffValue_ = data.BuffValue_;
                        damage.Buff.ContinueTime_ = data.ContinueTime_;
                        damage.Buff.FromAction_ = data.FromAction_;
                        damage.Buff.IntervalTime_ = data.IntervalTime_;
                        damage.Buff.IsRate_ = data.IsRate_;
                        damage.Buff.OnceTime_ = data.OnceTime_;
                        damage.Buff.Range_ = 0.04f;
                        damage.Buff.SkillAttackPrefab_ = data.SkillAttackPrefab_;
                        damage.Buff.SkillContiPrefab_ = data.SkillContiPrefab_;
                        damage.Buff.SkillHitPrefab_ = data.SkillHitPrefab_;
                        damage.Buff.RangeType_ = Calratec.EBuffRangeType.Single;
                        damage.Buff.Offset = data.Offset;
                        damage.Buff.Angle = data.Angle;
                        damage.Buff.CurBuffAction_ = data.CurBuffAction_;
                        damage.Buff.EnemyBuff_ = data.EnemyBuff_;
                        damage.Buff.Obj = data.Obj;
                        damage.Buff.NatrueRate_ = data.NatrueRate_;
                        damage.Buff.SkillRate_ = data.SkillRate_;
                        damage.Buff.BuffValue_ = data.BuffValue_;
                        damage.Buff.IsSKillBuff_ = data.IsSKillBuff_;
                        damage.Buff.NextBuffData_ = new CBuffData();
                        damage.Buff.NextBuffData_ = data.NextBuffData_;
                        Messenger.Broadcast<SBattleDamage>(ETowerEventType.EN_TOWER_SKILL_BUFF, damage);
                    }


                }

            }

        }

        #endregion


        /// <summary>
        /// 塔技能伤害计算
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public float TowerSkillDamage(int level,CTowerData Data)
        {

            // The first skill of the template must have at least 10 entries in ValueList: index 0
            // is the base value and index 9 the exponent.
            float value = Data.GetTemplete().SkillList_[0].ValueList[0];
            float damageParam = Data.GetTemplete().SkillList_[0].ValueList[9]; 

            //伤害技能，星级增幅
            int couStar = CGameData.Instance().GetTowerData(Data.templeteID).TowerStar;
            float StarAdd = Data.GetTemplete().SkillStarHurt_;

            int couSceneType = (int)ISingleton<CGameSceneControl>.instance.SceneData_.SceneType;
            int couWave = ISingleton<CGameSceneControl>.Instance().iWave;
            // couSceneType/3 is integer division. Example: wave 5 and scene type 4 give 5+3*1=8;
            // with exponent 1 and value 2, dam = 4*8*2 = 64.
            float dam = 4*Mathf.Pow(couWave + 3 * (couSceneType / 3),damageParam)*value;


           
           
            // Each star above the first adds StarAdd of the base. Example: 3 stars with StarAdd
            // 0.5 multiply by 1+2*0.5=2, so 64 becomes 128.
            dam *= (1 + (couStar - 1) * StarAdd);

            // In the scene with ID 0, the result is multiplied by a further 100.
            if ((int)ISingleton<CGameSceneControl>.Instance().SceneData_.SceneID == 0)
            {
                dam *= 100;
            }
          
     
            return dam;
        }

        /// <summary>
        /// 计算技能伤害增益的星级
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public int getAttackTowerStar(CTowerData data)
        {
            // Returns the same star count minus one that TowerSkillDamage uses in its multiplier,
            // so a one-star tower gives 0.
            int couStar = CGameData.Instance().GetTowerData(data.templeteID).TowerStar;
            return couStar - 1;
        }

    }
}
