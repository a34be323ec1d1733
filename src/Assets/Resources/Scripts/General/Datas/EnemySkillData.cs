/*
 * Plain record of one enemy skill: ID, name, trigger number, float parameters, three prefab names
 * and a description; it has no logic.
 */
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 敌人的技能
    /// </summary>
    public class CEnemySkillData
    {
        public int ID_;
        public string Name_;
        public int TriggerNumber_;
        
        public List<float> ParameterList_;

        public string SkillAttackPrefab_;
        public string SkillHitPrefab_;
        public string SkillContiPrefab_;
        public string Desc_;
    }
}
