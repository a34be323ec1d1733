/*
 * Spawns a scene's enemies wave by wave and advances the wave after each one is cleared. SetInfo
 * starts a 0.1 s poll. When no enemies are alive, every spawned unit has been counted and the
 * previous wave is closed, the poll runs InitLevel for currentWave and calls NextWave. InitLevel
 * starts one coroutine per enemy kind; each waits for that kind's appear time and then spawns its
 * units one at a time. Enemy and boss delete events both go through IsWaveOver, which counts
 * deaths and moves to the next wave. Once currentWave passes MaxWave and no boss remains, the poll
 * cancels itself and calls NextWave one last time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Calratec;
/// <summary>
/// 恶魔召唤专用
/// </summary>
public class CEnemyLimitTimeManager : MonoBehaviour {
    public int Id = 0;
    int selectWave = 0;//多少波

    int enemyDeadCount = 0;//当前波数怪物死亡数量

    int ExistEnemyNumber = 0;//目前存在的所有怪物数量 


    /// <summary>
    /// Spawned units in the current wave; the poll compares it with TotalEnemyNumber to decide
    /// whether spawning has finished.
    /// </summary>
    int CurEnmeyCount_ = 0;//已经出场的怪物数
    int TotalEnemyNumber = 0;//怪物一共出场数量

    ClevelEnemyData levelenemyData;

    CSceneData sceneModel = null;
    int enemyWaveAllCount = 0;//当前波数需要怪物个数
    int currentWave = 1;//当前第几波
    bool isCheckListNull = true;//怪物列表是否为空
    bool isCheckWaveOver = true;//本波一次循环结束
    void Start()
    {
        Messenger.AddListener<CObject>(DeleteEnemyFromDictionary, EEnemyEventType.EN_ENEMY_DELETE_ACTION);

        Messenger.AddListener<CObject>(DeleteBossFromList, EBossEventType.EN_BOSS_DELETE_ACTION);
    }



    public void SetInfo(CSceneData scenemodel, float mapdiff)
    {
        currentWave = 1;
        sceneModel = scenemodel;
        if (sceneModel != null)
        {
            Id = sceneModel.ID;
            currentWave = 1;
            selectWave = sceneModel.MaxWave;

            // The method is invoked by name, first at once and then every 0.1 s; OnDestroy cancels
            // it.
            InvokeRepeating("OnCreateEnemyHandleEvent", 0, 0.1f);
        }
        else
        {
            Logger.setLogger("场景数据错误");
        }

    }

   
    void  GetTotalEnemyCount()
    {
        // The loop runs at most once, for index currentWave - 1. With currentWave 2 it sums the
        // Amount_ of every entry in wave 2; if that index is past the list, nothing is added.
        for (int i = currentWave - 1; i < currentWave && i < sceneModel.EnemyList_.Count; i++)
        {


            for (int j = 0; j < sceneModel.EnemyList_[i].EnemyList.Count; j++)
            {
                TotalEnemyNumber += sceneModel.EnemyList_[i].EnemyList[j].Amount_;
            }



        }
        
    }


    void OnCreateEnemyHandleEvent()
    {
        // On the first poll both counters are 0, so this passes and computes wave 1's total.
        // Later, IsWaveOver has already advanced currentWave by the time the field is empty, so
        // the total computed here belongs to the next wave.
        if (ISingleton<CObjectDataManager>.Instance().GetEnemyCount() == 0 && CurEnmeyCount_ == TotalEnemyNumber)
        {
            isCheckListNull = true;

            enemyDeadCount = 0;
            CurEnmeyCount_ = 0;
            TotalEnemyNumber = 0;
            GetTotalEnemyCount();
        }
        else
        {
            isCheckListNull = false;
        }

        // isCheckWaveOver stays false from the start of InitLevel until enough deaths are counted,
        // which keeps later polls from starting the same wave again.
        if (isCheckListNull && isCheckWaveOver)
        {

            if (currentWave <= selectWave)
            {
                StartCoroutine(InitLevel());
                ISingleton<CGameSceneControl>.Instance().NextWave();
            }
            //继续召唤怪物
            else
            {
                if (ISingleton<CObjectDataManager>.Instance().GetBossCount() == 0)
                {
                    CancelInvoke("OnCreateEnemyHandleEvent");

                    ISingleton<CGameSceneControl>.Instance().NextWave();
                }

            }



        }
    }

    IEnumerator InitLevel()
    {
        // This runs synchronously inside StartCoroutine, before the first yield, so the flag is
        // already false when the next 0.1 s poll arrives.
        isCheckWaveOver = false;
        yield return new WaitForSeconds(1);
        // The wave is read from CGameSceneControl's scene data rather than sceneModel, using the
        // 1-based currentWave as a 0-based index.
        levelenemyData = ISingleton<CGameSceneControl>.Instance().SceneData_.EnemyList_[currentWave - 1];

        if (levelenemyData != null)
        {
            int kinds = levelenemyData.EnemyList.Count;//怪物种类

            for (int i = 0; i < kinds; i++)
            {
                CEnemyData enemyData = new CEnemyData();
                enemyData = levelenemyData.EnemyList[i];
                if (enemyData != null)
                {
                    // This total only grows here and is reset only in IsWaveOver, so kinds from
                    // the same wave add up. For example, 3 + 4 needs 7 deaths.
                    enemyWaveAllCount += enemyData.Amount_;//当前波数需要怪物个数

                    //每种怪物属性==这一步需要加资源管理器
                    StartCoroutine(OnEnemyKingAndBoss(enemyData, i, enemyData.AppearTime_));
                }
                else
                {
                    Logger.e("怪物数据异常");
                }
            }
        }
        else
        {
            // A null wave entry is skipped by closing it and advancing currentWave straight away.
            isCheckWaveOver = true;

            currentWave++;
        }
    }

    IEnumerator OnEnemyKingAndBoss(CEnemyData enemyData, int kinds, float appearTime)
    {
        // Each kind has its own coroutine, so kinds count down their appear times in parallel.
        yield return new WaitForSeconds(appearTime);
        if (enemyData != null)
        {
            int enmeyNumber = 1;
            while (enmeyNumber <= enemyData.Amount_)
            {

                if (enemyData.templete_.EnemyType_ == EnemyType.EnemyBoss
                    || enemyData.templete_.EnemyType_ == EnemyType.TowerBoss
                    || enemyData.templete_.EnemyType_ == EnemyType.RandomBoss
                    )
                {
                    // Yielding on the nested coroutine spawns units of one kind one after another.
                    // For example, with appear time 2, interval 1.5 and amount 3, the units spawn
                    // 2, 3.5 and 5 s after this coroutine starts.
                    yield return StartCoroutine(InitBoss(enemyData, enmeyNumber, enemyData.IntervalTime_));
                }
                else
                {
                    yield return StartCoroutine(InitEnemy(enemyData, enmeyNumber, enemyData.IntervalTime_));
                }
                enmeyNumber++;
            }
        }
        else
        {
            Logger.setLogger("怪物数据属性为空");
            yield return null;
        }
    }

    IEnumerator InitEnemy(CEnemyData enemyData, int enemy_number, float time)
    {
        bool flag = true;//出场无敌

        if (enemy_number != 1)
        {
            yield return new WaitForSeconds(time);
        }

        CurEnmeyCount_++;

       

        ExistEnemyNumber++;

        if (ISingleton<CGameSceneControl>.Instance().AllPathDic != null)
        {
            // Road ids are 1-based, so EnemyRoadId_ 1 selects AllPathDic[0]. The energy flag is
            // set only for the first unit of a kind, and only when IsGetEnergy_ is true.
            CEnemyAction action = new CEnemyAction(enemyData, ExistEnemyNumber, Vector3.zero,
                enemy_number == 1 && enemyData.IsGetEnergy_ == flag, ISingleton<CGameSceneControl>.Instance().AllPathDic[enemyData.EnemyRoadId_ - 1], ISingleton<CGameSceneControl>.Instance().SceneData_.TransmitPoints_, 1);//不区分路径 
            ISingleton<CObjectDataManager>.Instance().AddAction(action);
        }
        yield return null;
    }

    IEnumerator InitBoss(CEnemyData enemyData, int enemy_number, float time)
    {
        bool flag = true;
        if (enemy_number != 1)
        {
            yield return new WaitForSeconds(time);
        }
        // Bosses add to the spawn count but not to ExistEnemyNumber, so a boss takes the current
        // number.
        CurEnmeyCount_++;
        if (ISingleton<CGameSceneControl>.Instance().AllPathDic != null)
        {
            CBossAction action = new CBossAction(enemyData, ExistEnemyNumber, Vector3.zero,
                enemy_number == 1 && enemyData.IsGetEnergy_ == flag, ISingleton<CGameSceneControl>.Instance().AllPathDic[enemyData.EnemyRoadId_ - 1], ISingleton<CGameSceneControl>.Instance().SceneData_.TransmitPoints_);
            ISingleton<CObjectDataManager>.Instance().AddAction(action);
        }
        yield return null;
    }
    //死亡后操作
    void DeleteEnemyFromDictionary(CObject action)//死亡怪物移除调用
    {
        IsWaveOver(action);
    }

    //死亡BOSS
    void DeleteBossFromList(CObject action)//死亡BOSS移除调用
    {
        IsWaveOver(action);
    }

    void IsWaveOver(CObject action)//判断本波结束
    {
        // Both delete events count here. With a wave total of 5, the fifth death resets both
        // counters, closes the wave and advances currentWave.
        enemyDeadCount++;

        if (enemyDeadCount >= enemyWaveAllCount)
        {

            enemyDeadCount = 0;
            enemyWaveAllCount = 0;
            isCheckWaveOver = true;
            currentWave++;
        }

        ISingleton<CObjectDataManager>.Instance().DeleteAction(action);
    }
    void OnDestroy()//场景结束销毁监听
    {
        CancelInvoke("OnCreateEnemyHandleEvent");
        Messenger.RemoveListener<CObject>(DeleteEnemyFromDictionary, EEnemyEventType.EN_ENEMY_DELETE_ACTION);
        Messenger.RemoveListener<CObject>(DeleteBossFromList, EBossEventType.EN_BOSS_DELETE_ACTION);

    }
}
