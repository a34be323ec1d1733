/*
 * Runs the battle's per-frame loop and hands a won battle to the win flow. Start adds the touch
 * handler to this GameObject and subscribes to enemy clicks, and OnEnable and OnDisable subscribe
 * and unsubscribe the win listener in pairs. While isupdate_ is set, Update advances the object
 * data manager every frame and, once the game has started, analyses scene tasks every 30th frame;
 * Stop ends this. A win either hands control to the newbie guide or shows the win panel after a
 * delay. OnDestroy removes the enemy managers and the touch handler from this GameObject, then
 * releases scene resources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;
/// <summary>
/// 战斗业务逻辑代码
/// </summary>
public class CBattleManager : MonoBehaviour
{
    bool IsCrystalSuper = false;
    private bool isShowEnemy = false;
    CEnemyAction EnemyData = null; 
    bool isupdate_ = true;
    void Start()
    {
        isupdate_ = true;
        CTouchEventManager ct = this.gameObject.AddComponent<CTouchEventManager>();
          
        Messenger.AddListener<CEnemyAction>(OnClickEnemyHandleEvent, ESystemEventType.EN_CLICK_ENEMY);
        
    }

    void OnClickEnemyHandleEvent(CEnemyAction data)
    {
        return;
    }

    void OnEnable()
    {
        Messenger.AddListener<bool>(OnWinBattleHandleEvent, ESystemEventType.EN_WIN_WAIT_SCENE);
    }
    void OnDisable()
    {
        Messenger.RemoveListener<bool>(OnWinBattleHandleEvent, ESystemEventType.EN_WIN_WAIT_SCENE);
    }
    void OnWinBattleHandleEvent(bool flag)
    {
        // While the guide is unfinished and step 4 is incomplete, the guide takes over and the win
        // panel is never scheduled, so timeScale is left as it was.
        if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide
               && !CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))//通关引导
        {
            ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.Level_Complete);
            return;
        }
        // WaitForSeconds uses scaled time, so if timeScale were still 0 the 3-second wait in
        // ShowWinPanel would never end.
        Time.timeScale = 1f;//游戏恢复正常速度
        StartCoroutine(ShowWinPanel(flag));
    }

    IEnumerator ShowWinPanel(bool flag)
    {
        yield return new WaitForSeconds(3f);
        ISingleton<CGameSceneControl>.Instance().WinGetTowerChip(flag);//胜利弹窗
    }
    void Update()
    {
        if (isupdate_)
        {
            ISingleton<CObjectDataManager>.Instance().Update();

            // At 60 fps the modulo test passes about twice a second, which keeps task analysis off
            // most frames.
            if (Time.frameCount % 30 == 0 && CGlobleConfig.isStartGame_)//跳数分析
            {
                ISingleton<CSystemSceneTaskDataManager>.Instance().AnalysisTask();
            }
        }
    }
    public void Stop()
    {

        isupdate_ = false;
    }
    void OnDestroy()
    {
        CEnemyManager em = this.gameObject.GetComponent<CEnemyManager>();
        if (em != null)
        {
            GameObject.Destroy(em);
        }
        CEnemyLimitTimeManager lm = this.gameObject.GetComponent<CEnemyLimitTimeManager>();
        if (lm != null)
        {
            GameObject.Destroy(lm);
        }
        GameObject.Destroy(this.gameObject.GetComponent<CTouchEventManager>());

        // UnloadUnusedAssets frees only assets that nothing references, so the resource manager is
        // cleared first.
        ISingleton<CSceneResourceDataManager>.Instance().Clear();
        Resources.UnloadUnusedAssets();
    }

}
