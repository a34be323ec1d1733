using UnityEngine;
using Calratec;

/// <summary>
/// 战斗界面的血条: 敌人、BOSS、自然物、水晶(唐僧的生命)、据点要创建血条时, 复制对应的血条模板并交给CBattleBloodDataManager,
/// 血条(CBattleBloodUIItemManager)自己刷新; 对象被销毁后从列表移除, 血条随之销毁
/// </summary>
public class CBattleBloodUIManager : MonoBehaviour
{
    //血条模板
    public CBattleBloodUIItemManager EnemyBlood_;
    public CBattleBloodUIItemManager BossBlood_;
    public CBattleBloodUIItemManager NatureBlood_;
    public CBattleBloodUIItemManager CrystalBlood_;
    public CBattleBloodUIItemManager FortressBlood_;

    void Awake()
    {
        Messenger.AddListener<CObject>(OnCreateEnemyBloodHandleEvent, EEnemyEventType.EN_ENEMY_CREATE_BLOOD);
        Messenger.AddListener<CObject>(OnCreateBossBloodHandleEvent, EBossEventType.EN_BOSS_CREATE_BLOOD);
        Messenger.AddListener<CObject>(OnCreateNatureBloodHandleEvent, ENatureEventType.EN_NATURE_CREATE_BLOOD);
        Messenger.AddListener<CObject>(OnCreateCrystalBloodHandleEvent, ECrystalEventType.EN_CRYSTAL_CREATE_BLOOD);
        Messenger.AddListener<CObject>(OnCreateFortressBloodHandleEvent, EBossEventType.EN_FORTRESS_CREATE_BLOOD);
        Messenger.AddListener<CObject>(OnDeleteActionHandleEvent, EEnemyEventType.EN_ENEMY_DELETE_ACTION, EBossEventType.EN_BOSS_DELETE_ACTION,
            ENatureEventType.EN_NATURE_DELETE_ACTION, ECrystalEventType.EN_CRYSTAL_DELETE_ACTION, EBossEventType.EN_FORTRESS_DELETE_ACTION);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<CObject>(OnCreateEnemyBloodHandleEvent, EEnemyEventType.EN_ENEMY_CREATE_BLOOD);
        Messenger.RemoveListener<CObject>(OnCreateBossBloodHandleEvent, EBossEventType.EN_BOSS_CREATE_BLOOD);
        Messenger.RemoveListener<CObject>(OnCreateNatureBloodHandleEvent, ENatureEventType.EN_NATURE_CREATE_BLOOD);
        Messenger.RemoveListener<CObject>(OnCreateCrystalBloodHandleEvent, ECrystalEventType.EN_CRYSTAL_CREATE_BLOOD);
        Messenger.RemoveListener<CObject>(OnCreateFortressBloodHandleEvent, EBossEventType.EN_FORTRESS_CREATE_BLOOD);
        Messenger.RemoveListener<CObject>(OnDeleteActionHandleEvent, EEnemyEventType.EN_ENEMY_DELETE_ACTION, EBossEventType.EN_BOSS_DELETE_ACTION,
            ENatureEventType.EN_NATURE_DELETE_ACTION, ECrystalEventType.EN_CRYSTAL_DELETE_ACTION, EBossEventType.EN_FORTRESS_DELETE_ACTION);
        ISingleton<CBattleBloodDataManager>.Instance().ClearAllAction();
    }

    private void OnCreateEnemyBloodHandleEvent(CObject action)
    {
        CreateBlood(EnemyBlood_, action);
    }

    private void OnCreateBossBloodHandleEvent(CObject action)
    {
        CreateBlood(BossBlood_, action);
    }

    private void OnCreateNatureBloodHandleEvent(CObject action)
    {
        CreateBlood(NatureBlood_, action);
    }

    private void OnCreateCrystalBloodHandleEvent(CObject action)
    {
        CreateBlood(CrystalBlood_, action);
    }

    private void OnCreateFortressBloodHandleEvent(CObject action)
    {
        CreateBlood(FortressBlood_, action);
    }

    /// <summary>
    /// 复制血条模板, 放在对象头上, 交给血条数据
    /// </summary>
    private void CreateBlood(CBattleBloodUIItemManager template, CObject action)
    {
        if (ISingleton<CBattleBloodDataManager>.Instance().IsExistBlood(action))
        {
            return;
        }
        GameObject blood = Instantiate(template.gameObject) as GameObject;
        blood.name = template.name;
        blood.transform.parent = template.transform.parent;
        blood.transform.localScale = template.transform.localScale;
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(action.Obj.transform.position);
        blood.transform.position = UICamera.currentCamera.ScreenToWorldPoint(new Vector2(screenPoint.x, screenPoint.y + 50));
        ISingleton<CBattleBloodDataManager>.Instance().BloodList_.Add(blood, action);
        blood.SetActive(true);
    }

    /// <summary>
    /// 对象被销毁: 移除它的血条
    /// </summary>
    private void OnDeleteActionHandleEvent(CObject action)
    {
        GameObject blood = ISingleton<CBattleBloodDataManager>.Instance().GetGameObjectByAction(action);
        if (blood != null)
        {
            ISingleton<CBattleBloodDataManager>.Instance().BloodList_.Remove(blood);
        }
    }
}
