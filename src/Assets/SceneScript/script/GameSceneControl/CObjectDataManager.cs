using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// 战斗对象管理: 场景中所有对象(塔、敌人、子弹、自然物、老巢、场景物件、瓦片、水晶)的登记、刷新与查询
    /// </summary>
    public class CObjectDataManager : ISingleton<CObjectDataManager>
    {
        //所有对象, 按加入顺序刷新
        private List<CObject> ObjectList_ = new List<CObject>();

        //正在释放技能的塔
        private CTowerAction SkillObj_ = null;
        //技能释放期间被技能击杀的对象(高亮, 不受技能定格影响)
        private List<CEnemyAction> BySkillKillList_ = new List<CEnemyAction>();

        /// <summary>
        /// 加入对象
        /// </summary>
        public void AddAction(CObject action)
        {
            if (action == null || ObjectList_.Contains(action))
            {
                return;
            }

            action.IsDelete_ = false;
            ObjectList_.Add(action);

            //技能释放期间新出的敌人同样定格
            if (SkillObj_ != null && action is CEnemyAction)
            {
                ((CEnemyAction)action).SetStop();
            }
        }

        /// <summary>
        /// 移除对象(可重复调用)
        /// </summary>
        public void DeleteAction(CObject action)
        {
            if (action == null)
            {
                return;
            }

            action.IsDelete_ = true;
            ObjectList_.Remove(action);

            if (action is CEnemyAction)
            {
                BySkillKillList_.Remove((CEnemyAction)action);
            }
        }

        /// <summary>
        /// 每帧刷新已加载的对象
        /// </summary>
        public void Update()
        {
            CObject[] list = ObjectList_.ToArray();

            for (int i = 0; i < list.Length; i++)
            {
                //本帧中已被移除的对象不再刷新
                if (list[i].IsDelete_ || list[i].Obj == null)
                {
                    continue;
                }

                list[i].Update();
            }
        }

        /// <summary>
        /// 退出关卡: 销毁全部对象并清空
        /// </summary>
        public void Clear()
        {
            CObject[] list = ObjectList_.ToArray();

            for (int i = 0; i < list.Length; i++)
            {
                list[i].Destroy();
            }

            ObjectList_.Clear();
            BySkillKillList_.Clear();
            SkillObj_ = null;
        }

        #region 塔

        public List<CTowerAction> GetTowerAcitonList()
        {
            List<CTowerAction> list = new List<CTowerAction>();

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                if (ObjectList_[i] is CTowerAction)
                {
                    list.Add((CTowerAction)ObjectList_[i]);
                }
            }

            return list;
        }

        /// <summary>
        /// 瓦片上的塔
        /// </summary>
        public CTowerAction GetActionByIndex(int index)
        {
            for (int i = 0; i < ObjectList_.Count; i++)
            {
                CTowerAction tower = ObjectList_[i] as CTowerAction;
                if (tower != null && tower.StatusIndex == index)
                {
                    return tower;
                }
            }

            return null;
        }

        /// <summary>
        /// 瓦片上是否已有塔
        /// </summary>
        public bool isHaveTower(int index)
        {
            return GetActionByIndex(index) != null;
        }

        public List<CTowerAction> GetTowerAcitonListByTemepleteID(int templeteid)
        {
            List<CTowerAction> list = new List<CTowerAction>();
            List<CTowerAction> towerList = GetTowerAcitonList();

            for (int i = 0; i < towerList.Count; i++)
            {
                if (towerList[i].Data.templeteID == templeteid)
                {
                    list.Add(towerList[i]);
                }
            }

            return list;
        }

        /// <summary>
        /// 某英雄达到某等级(含以上)的塔数量
        /// </summary>
        public int GetTowerCountByTempleteID(int templeteid, int level)
        {
            int num = 0;
            List<CTowerAction> towerList = GetTowerAcitonListByTemepleteID(templeteid);

            for (int i = 0; i < towerList.Count; i++)
            {
                if (towerList[i].Level_ >= level)
                {
                    num++;
                }
            }

            return num;
        }

        /// <summary>
        /// 当前金币可升级的塔所在瓦片
        /// </summary>
        public List<int> GetListCanUpgradeTower(int gold)
        {
            List<int> list = new List<int>();
            List<CTowerAction> towerList = GetTowerAcitonList();

            for (int i = 0; i < towerList.Count; i++)
            {
                //Price_ 为升到下一级的价格
                if (towerList[i].Level_ < 3 && towerList[i].Price_ <= gold)
                {
                    list.Add(towerList[i].StatusIndex);
                }
            }

            return list;
        }

        #endregion

        #region 敌人

        /// <summary>
        /// 场上所有敌人(含BOSS)
        /// </summary>
        public List<CEnemyAction> GetEnemyAcitonList()
        {
            List<CEnemyAction> list = new List<CEnemyAction>();

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                if (ObjectList_[i] is CEnemyAction)
                {
                    list.Add((CEnemyAction)ObjectList_[i]);
                }
            }

            return list;
        }

        /// <summary>
        /// 已出现在地图上的敌人
        /// </summary>
        public List<CObject> GetEnemyAcitonObjList()
        {
            List<CObject> list = new List<CObject>();

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                if (ObjectList_[i] is CEnemyAction && ObjectList_[i].Obj != null)
                {
                    list.Add(ObjectList_[i]);
                }
            }

            return list;
        }

        public int GetEnemyCount()
        {
            return GetEnemyAcitonList().Count;
        }

        public int GetBossCount()
        {
            int num = 0;

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                if (ObjectList_[i] is CBossAction)
                {
                    num++;
                }
            }

            return num;
        }

        public CEnemyAction GetEnemyByObj(GameObject obj)
        {
            if (obj == null)
            {
                return null;
            }

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                if (ObjectList_[i] is CEnemyAction && ObjectList_[i].Obj == obj)
                {
                    return (CEnemyAction)ObjectList_[i];
                }
            }

            return null;
        }

        #endregion

        #region 自然物、老巢、水晶、子弹

        public List<CNatureAction> GetNatureList()
        {
            List<CNatureAction> list = new List<CNatureAction>();

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                if (ObjectList_[i] is CNatureAction)
                {
                    list.Add((CNatureAction)ObjectList_[i]);
                }
            }

            return list;
        }

        public int GetNatureCount()
        {
            return GetNatureList().Count;
        }

        /// <summary>
        /// 占据该瓦片的自然物
        /// </summary>
        public CNatureAction GetNatureActionByStatus(int status)
        {
            List<CNatureAction> list = GetNatureList();

            for (int i = 0; i < list.Count; i++)
            {
                int index = list[i].Index_;
                bool flag = false;

                //与 CGameSceneControl.InitNature 的占地一致
                switch (list[i].NatureData.Size)
                {
                    case 1:
                        flag = status == index;
                        break;
                    case 2:
                        flag = status == index || status == index + 1;
                        break;
                    case 3:
                        flag = status == index || status == index - 13;
                        break;
                    case 4:
                        flag = status == index || status == index - 13 || status == index + 1 || status == index - 13 + 1;
                        break;
                }

                if (flag)
                {
                    return list[i];
                }
            }

            return null;
        }

        public CFortressAction GetFortressActionByIndex(int index)
        {
            for (int i = 0; i < ObjectList_.Count; i++)
            {
                CFortressAction fortress = ObjectList_[i] as CFortressAction;
                if (fortress != null && fortress.Index_ == index)
                {
                    return fortress;
                }
            }

            return null;
        }

        public CCrystalAction GetCrystalByIndex(int index)
        {
            for (int i = 0; i < ObjectList_.Count; i++)
            {
                CCrystalAction crystal = ObjectList_[i] as CCrystalAction;
                if (crystal != null && crystal.Index_ == index)
                {
                    return crystal;
                }
            }

            return null;
        }

        public List<CBulletAction> GetBulletAcitonList()
        {
            List<CBulletAction> list = new List<CBulletAction>();

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                if (ObjectList_[i] is CBulletAction)
                {
                    list.Add((CBulletAction)ObjectList_[i]);
                }
            }

            return list;
        }

        #endregion

        #region 攻击目标

        /// <summary>
        /// 可被攻击的对象: 地图上活着的敌人、自然物、老巢
        /// </summary>
        public List<CObject> GetCanAttackList()
        {
            List<CObject> list = new List<CObject>();

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                CObject action = ObjectList_[i];
                if (action.Obj == null)
                {
                    continue;
                }

                if (action is CEnemyAction)
                {
                    if (((CEnemyAction)action).HP > 0)
                    {
                        list.Add(action);
                    }
                }
                else if (action is CNatureAction)
                {
                    if (((CNatureAction)action).HP > 0)
                    {
                        list.Add(action);
                    }
                }
                else if (action is CFortressAction)
                {
                    if (((CFortressAction)action).HP > 0)
                    {
                        list.Add(action);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// 由模型找到对象
        /// </summary>
        public CObject GetActionByObj(GameObject obj)
        {
            if (obj == null)
            {
                return null;
            }

            for (int i = 0; i < ObjectList_.Count; i++)
            {
                if (ObjectList_[i].Obj == obj)
                {
                    return ObjectList_[i];
                }
            }

            return null;
        }

        #endregion

        #region 技能

        /// <summary>
        /// 塔开始释放技能: 敌人定格, 通知界面进入技能状态
        /// </summary>
        public void SetSkillObj(CTowerAction tower)
        {
            SkillObj_ = tower;

            List<CEnemyAction> list = GetEnemyAcitonList();
            for (int i = 0; i < list.Count; i++)
            {
                if (!BySkillKillList_.Contains(list[i]))
                {
                    list[i].SetStop();
                }
            }

            Messenger.Broadcast<bool>(ESystemEventType.EN_CHOSE_BIG_SKILL, true);
        }

        /// <summary>
        /// 被技能击杀的敌人: 高亮显示, 技能期间照常移动
        /// </summary>
        public void SetBySkillKillObj(CEnemyAction enemy)
        {
            if (!BySkillKillList_.Contains(enemy))
            {
                BySkillKillList_.Add(enemy);
            }

            enemy.SetResume();
        }

        /// <summary>
        /// 技能伤害生效: 敌人恢复移动, 通知界面技能结束(开始冷却)
        /// </summary>
        public void ResumeSkill()
        {
            if (SkillObj_ == null)
            {
                return;
            }

            ResumeSkillObj();

            Messenger.Broadcast<bool>(ESystemEventType.EN_CHOSE_BIG_SKILL, false);
        }

        /// <summary>
        /// 取消技能状态(取消选择技能、战斗结束): 恢复所有技能相关的对象, 不通知界面
        /// </summary>
        public void ResumeReadySkill()
        {
            if (SkillObj_ != null)
            {
                SkillObj_.ResumeLayer();
            }

            ResumeSkillObj();
        }

        private void ResumeSkillObj()
        {
            SkillObj_ = null;

            List<CEnemyAction> list = GetEnemyAcitonList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].SetResume();
            }

            for (int i = 0; i < BySkillKillList_.Count; i++)
            {
                BySkillKillList_[i].ResumeLayer();
            }
            BySkillKillList_.Clear();
        }

        #endregion
    }
}
