using UnityEngine;

namespace Calratec
{
    /// <summary>
    /// 当前关卡场景的状态: 场景、老巢、水晶, 玩家指定的攻击目标, 技能选择与释放状态
    /// </summary>
    public class CSceneDataManager : ISingleton<CSceneDataManager>
    {
        //场景
        public CSceneAction SceneAction_ = null;
        //老巢(据点模式)
        public CFortressAction FortressAction_ = null;
        //水晶(唐僧)
        public CCrystalAction CrystalAction_ = null;
        //玩家点选的攻击目标
        public GameObject SelectAttackTarget_ = null;
        //是否正在选择释放技能的英雄
        public bool IsChoseSkill_ = false;
        //是否正在释放技能
        public bool IsOnSkillingStatus_ = false;

        /// <summary>
        /// 关卡开始: 监听对象销毁, 被点选的目标销毁后取消点选
        /// </summary>
        public void AddListen()
        {
            Messenger.AddListener<CObject>(OnDeleteActionHandleEvent, EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER);
            Messenger.AddListener<CObject>(OnDeleteActionHandleEvent, EBossEventType.EN_BOSS_DELETE_ACTION);
            Messenger.AddListener<CObject>(OnDeleteActionHandleEvent, ENatureEventType.EN_NATURE_DELETE_ACTION);
            Messenger.AddListener<CObject>(OnDeleteActionHandleEvent, EBossEventType.EN_FORTRESS_DELETE_ACTION);
        }

        /// <summary>
        /// 关卡结束
        /// </summary>
        public void RemoveListen()
        {
            Messenger.RemoveListener<CObject>(OnDeleteActionHandleEvent, EEnemyEventType.EN_ENEMY_DELETE_ACTION_TO_TOWER);
            Messenger.RemoveListener<CObject>(OnDeleteActionHandleEvent, EBossEventType.EN_BOSS_DELETE_ACTION);
            Messenger.RemoveListener<CObject>(OnDeleteActionHandleEvent, ENatureEventType.EN_NATURE_DELETE_ACTION);
            Messenger.RemoveListener<CObject>(OnDeleteActionHandleEvent, EBossEventType.EN_FORTRESS_DELETE_ACTION);
        }

        private void OnDeleteActionHandleEvent(CObject action)
        {
            if (action != null && SelectAttackTarget_ != null && action.Obj == SelectAttackTarget_)
            {
                SelectAttackTarget_ = null;
            }
        }
    }
}
