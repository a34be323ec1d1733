using UnityEngine;
using System.Collections.Generic;
using Calratec;

/// <summary>
/// 战斗地图上的点击: 地图上的物件(瓦片、塔、敌人、自然物、老巢、场景地面)由 NGUI 的 UICamera 收到点击,
/// 在这里转成选择事件 EN_CHOSE_THING_EVENT_UI 发给战斗界面
/// </summary>
public class CTouchEventManager : MonoBehaviour
{
    //已注册点击的物件
    private List<GameObject> TouchObjList_ = new List<GameObject>();

    void Update()
    {
        //地图物件加载完成后注册点击
        TouchObjList_.RemoveAll(obj => obj == null);

        CSceneAction scene = ISingleton<CSceneDataManager>.Instance().SceneAction_;
        if (scene != null)
        {
            AddTouchObj(scene.Obj);
        }

        List<CObject> list = ISingleton<CObjectDataManager>.Instance().GetCanAttackList();
        for (int i = 0; i < list.Count; i++)
        {
            AddTouchObj(list[i].Obj);
        }

        List<CTowerAction> towerList = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList();
        for (int i = 0; i < towerList.Count; i++)
        {
            AddTouchObj(towerList[i].Obj);
        }

        foreach (KeyValuePair<int, CTowerBoxAciton> item in ISingleton<CGameSceneControl>.Instance().TowerBoxList)
        {
            AddTouchObj(item.Value.Obj);
        }
    }

    private void AddTouchObj(GameObject obj)
    {
        if (obj == null || TouchObjList_.Contains(obj))
        {
            return;
        }

        TouchObjList_.Add(obj);
        UIEventListener.Get(obj).onClick += OnTouchHandleEvent;
    }

    /// <summary>
    /// 点到地图上的物件
    /// </summary>
    private void OnTouchHandleEvent(GameObject obj)
    {
        SChoseType mtype;
        mtype.type = EGameChoseType.NO_CAN_CLICK;
        mtype.index = -1;
        mtype.pos = obj.transform.position;
        mtype.obj = null;

        CObject action = ISingleton<CObjectDataManager>.Instance().GetActionByObj(obj);
        int index = GetTowerBoxIndex(obj);
        if (action is CTowerAction)
        {
            index = ((CTowerAction)action).StatusIndex;
        }

        if (ISingleton<CSceneDataManager>.Instance().IsChoseSkill_)
        {
            //选择释放技能的英雄: 点到塔就是选它, 点到别处取消选择
            if (index >= 0 && ISingleton<CObjectDataManager>.Instance().isHaveTower(index))
            {
                mtype.type = EGameChoseType.CHOSE_SKILL;
                mtype.index = index;
            }
            else
            {
                mtype.type = EGameChoseType.NONE;
            }
        }
        else if (index >= 0)
        {
            //瓦片: 有塔则升级/拆除, 空则建塔
            mtype.index = index;
            mtype.type = ISingleton<CObjectDataManager>.Instance().isHaveTower(index) ? EGameChoseType.UPGRADE_TOWER : EGameChoseType.CREATE_TOWER;
        }
        else if (action is CEnemyAction || action is CNatureAction || action is CFortressAction)
        {
            //可攻击的物件: 指定为集火目标
            mtype.type = EGameChoseType.CLICK_THING;
            mtype.obj = obj;
            if (action is CEnemyAction)
            {
                Messenger.Broadcast<CEnemyAction>(ESystemEventType.EN_CLICK_ENEMY, (CEnemyAction)action);
            }
        }

        Messenger.Broadcast<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, mtype);
    }

    /// <summary>
    /// 可点击的瓦片的索引(瓦片被自然物占住时不可点击), 不是瓦片返回 -1
    /// </summary>
    private int GetTowerBoxIndex(GameObject obj)
    {
        foreach (KeyValuePair<int, CTowerBoxAciton> item in ISingleton<CGameSceneControl>.Instance().TowerBoxList)
        {
            if (item.Value.Obj == obj)
            {
                BoxCollider collider = obj.GetComponent<BoxCollider>();
                if (collider != null && collider.enabled)
                {
                    return item.Key;
                }
                return -1;
            }
        }

        return -1;
    }

    void OnDestroy()
    {
        for (int i = 0; i < TouchObjList_.Count; i++)
        {
            if (TouchObjList_[i] != null)
            {
                UIEventListener.Get(TouchObjList_[i]).onClick -= OnTouchHandleEvent;
            }
        }
        TouchObjList_.Clear();
    }
}
