using UnityEngine;
using System.Collections.Generic;

namespace Calratec
{
    /// <summary>
    /// Boss: 走敌人的路, 出现时通知界面, 死亡时发Boss的删除消息
    /// </summary>
    public class CBossAction : CEnemyAction
    {
        public CBossAction(CEnemyData data, int number, Vector3 position, bool isgetenegry, List<CScenePath> path, List<int> translist, int type = 1)
            : base(data, number, position, isgetenegry, path, translist, type)
        {
            //Boss出现, 结束倒计时
            Messenger.Broadcast(EBossEventType.EN_BOSS_START_EVENT);
        }

        /// <summary>
        /// Boss被击杀后删除
        /// </summary>
        public void DestroyBoss()
        {
            ISingleton<CEnemySkillInit>.Instance().CheckHalo(this);
            if (Obj != null)
            {
                Messenger.Broadcast<CObject>(EBossEventType.EN_BOSS_DELETE_ACTION, this);
                Object.Destroy(Obj);
            }
            ISingleton<CObjectDataManager>.Instance().DeleteAction(this);
        }
    }
}
