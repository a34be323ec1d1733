/*
 * Drives the pre-battle tower selection window. On enable it loads scene data from
 * CSystemSelectTowerDataManager and requests the level's small-map texture, and the header, task
 * list, tower grid and deployment slots are filled only when that texture arrives in
 * CompleteCallBack. Picks flow through Messenger events into ReceiveSelectedTower,
 * SetSelectTowerInfo and UpdateSelectedTower, which keep the slots and the start button in step
 * with the data manager's MustTowerList and SelectTowerList. The start button runs download,
 * stamina and count checks, then scrolls the life icon and ends the window tween, after which
 * OnTweenEndCallBack hands the picks to CGameSceneControl. IsComplete blocks input while a tower
 * model bundle loads, and OnDisable removes every handler that OnEnable adds.
 */
using Calratec;
using System;
using System.Collections.Generic;
using UnityEngine;

// 系统选择防御塔面板UI管理类
public class CSystemSelectTowerUIManager : CBaseWindow
{
    // 关卡场景信息面板
    public GameObject           InfoObj;        // 关卡信息面板对象
    public UILabel              LevelNumber;    // 显示关卡序号
    public UISprite             SceneType;      // 场景类型
    /// <summary>
    /// Set by CompleteCallBack from the downloaded bundle and shown by SetSceneLevelShow; it stays
    /// null until a download succeeds.
    /// </summary>
    private Texture2D           SmallMap;       // 小地图
    public UITexture            SmallMapTexture;// 小地图贴图    
    // 系统防御塔信息面板
    public UIToggle             TowerBtn;   // 塔信息按钮
    public UIToggle             TaskBtn;    // 关卡信息按钮
    public CTowerInfoManager    TowerInfo;  // 塔信息
    public GameObject           TaskInfo;   // 任务信息

    /// <summary>
    /// Instance of the selected tower's model, placed under TowerInfo. OnModelInit names it after
    /// the tower's PrefabName_ so InitTowerInfo can tell whether the shown model already matches
    /// the selection.
    /// </summary>
    private GameObject  ModelObj;   // 模型对象
    /// <summary>
    /// Asset loaded from the tower bundle; ReleaseAssets destroys it together with ModelObj before
    /// another model is requested.
    /// </summary>
    private UnityEngine.Object ModelPrefab;         // 模型
    /// <summary>
    /// Template of the tower currently marked by SelectedFlag_. SetSelectTowerInfo sets it, and
    /// InitTowerInfo and OnModelInit read it. SetTowerShow makes tower id 1 the default.
    /// </summary>
    private CTowerTemplete SelectTower = null;      // 选择防御塔
    /// <summary>
    /// True while the tower tab is showing; SetSelectTowerInfo reloads the model only in that
    /// state.
    /// </summary>
    private bool        isTowerInfo;                // 是否显示塔信息
    /// <summary>
    /// Input gate. It is false while a tower model bundle is loading, so presses, clicks and
    /// further InitTowerInfo calls are ignored until OnModelInit sets it back to true.
    /// </summary>
    private bool        IsComplete;                 // 是否加载完毕

    // 关卡任务面板
    public CTaskItemManager[]   TaskItem;       // 任务信息
    /// <summary>
    /// True only when every entry of LevelProcess.Task is true; CompleteCallBack uses it to decide
    /// whether a cleared level opens on the tower tab.
    /// </summary>
    private bool                isTaskComplete; // 任务是否完成
    // 防御塔选择面板
    public GameObject           TowerPanel;                 // 塔对象
    public GameObject           TowerItem;                  // 塔模板
    public CSelectTowerItemManager[] SelectTowerItem;       // 出战
    public GameObject           LevelModel;                 // 技能模块
    public GameObject           StartBattleButton;          // 开始战斗按钮    
    /// <summary>
    /// Set by SetStartButton. While it is true, presses on the start button get no effect and
    /// clicks on it return early.
    /// </summary>
    private bool                isStartDisable_ = false;    // 开始战斗按钮是否禁用
    public GameObject           LifeObj_;                   // 体力面板
    public GameObject           CloseButton;                // 关闭按钮
    public UIGrid               TowerGrid;                  // 塔UIGrid
    public GameObject           Tips;                       // 小提示
    public UIPanel              LifePanel;                  // 体力面板
    public GameObject           SelectedFlag;               // 出战标志

    /// <summary>
    /// Grid items created by SetTowerShow. OnDisable destroys them, so the next OnEnable rebuilds
    /// the grid from nothing.
    /// </summary>
    private List<GameObject> TowerObjList = new List<GameObject>(); // 塔列表
    /// <summary>
    /// Clone of SelectedFlag made on each OnEnable and reparented under whichever tower item is
    /// current.
    /// </summary>
    private GameObject      SelectedFlag_;                          // 出战标志

    private CSceneData          SceneData_;                 // 场景数据
    /// <summary>
    /// SpringPanel on TowerPanel; OnEnable adds it if it is missing and points it at the origin.
    /// </summary>
    private SpringPanel         SpringPanelTop;             // 弹出面板
    /// <summary>
    /// Progress for the current level, read in SetTaskInfoShow; when it is null the task items are
    /// left untouched.
    /// </summary>
    private CLevelProcess       LevelProcess;               // 关卡进度 
    
    /// <summary>
    /// Last button handled by OnButtonClickCallBack; OnTweenEndCallBack reads it to choose between
    /// starting the level and closing the window.
    /// </summary>
    private GameObject          SelectButton_;              // 按钮
    /// <summary>
    /// Set once ScrollLifeObj begins. From then on OnButtonClickCallBack ignores clicks and
    /// ScrollLifeObj will not start a second tween.
    /// </summary>
    private bool                IsScroll_;                  // 是否滚动 

    // 初始化
    void Start()
    {
        // Stacks the child panels above this window. With a window depth of 10, the grid panel
        // gets 11, the life panel 12 and the tips 13, so the tips draw over everything else here.
        this.TowerGrid.transform.parent.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
        this.LifePanel.depth = this.gameObject.GetComponent<UIPanel>().depth + 2;
        this.Tips.GetComponent<UIPanel>().depth = this.LifePanel.depth + 1;
    }

    // 显示
    void OnEnable()
    {
        // Input starts enabled; it only drops while a model bundle is loading.
        this.IsComplete = true;

        // 初始化游戏数据
        CSystemSelectTowerDataManager.Instance().InitData();
        this.SceneData_ = CSystemSelectTowerDataManager.Instance().GetSceneData();

        // 进入游戏之后选择英雄出战面板
        this.SelectedFlag_ = Instantiate(this.SelectedFlag) as GameObject;   // 出战标志
        this.SpringPanelTop = this.TowerPanel.GetComponent<SpringPanel>();
        if (this.SpringPanelTop == null)
        {
            this.SpringPanelTop = this.TowerPanel.AddComponent<SpringPanel>();
        }

        // Pointing the spring at zero makes the tower panel glide back to its origin each time the
        // window is enabled.
        this.SpringPanelTop.target = Vector3.zero;
        this.SpringPanelTop.enabled = true;

        // Requests the small map by scene and level, so scene 2 level 5 asks for
        // Texture_SceneMap_Small_2_5. The third argument is false only for scene 1 levels up to 10
        // and true in every other case. The rest of the window is filled in CompleteCallBack once
        // the bundle arrives.
        if (this.SceneData_.SceneID > 1)
        {
            CDownLoadResources.Instance().AssetBundleDownload("Texture_SceneMap_Small_" + CSystemSelectTowerDataManager.Instance().GetSceneNumber() + "_" + CSystemSelectTowerDataManager.Instance().GetLevelNumber(), this.CompleteCallBack, true);
        }
        else
        {
            if (this.SceneData_.Level <= 10)
            {
                CDownLoadResources.Instance().AssetBundleDownload("Texture_SceneMap_Small_" + CSystemSelectTowerDataManager.Instance().GetSceneNumber() + "_" + CSystemSelectTowerDataManager.Instance().GetLevelNumber(), this.CompleteCallBack, false);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload("Texture_SceneMap_Small_" + CSystemSelectTowerDataManager.Instance().GetSceneNumber() + "_" + CSystemSelectTowerDataManager.Instance().GetLevelNumber(), this.CompleteCallBack, true);
            }
        }

        // 新手指引回调
        Messenger.AddListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);

        // 取消选择碉堡，碉堡信息面板更新
        Messenger.AddListener(UpdateSelectedTower, EUIEventType.EN_UI_UNSELECTTOWER_UPDATESELECTED);

        // 接收选择碉堡，碉堡信息面板更新
        Messenger.AddListener<GameObject>(ReceiveSelectedTower, EUIEventType.EN_UI_SELECTTOWER_UPDATESELECTED);
        // Tower-info events carry a tower id and its grid object; SetSelectTowerInfo moves the
        // flag to that object and may reload the model.
        Messenger.AddListener<int, GameObject>(SetSelectTowerInfo, EUIEventType.EN_UI_SELECTTOWER_TOWERINFO);

        // 按钮弹起
        UIEventListener.Get(this.StartBattleButton).onPress += OnPressHandleEvent;
        UIEventListener.Get(this.CloseButton).onPress += OnPressHandleEvent;
        UIEventListener.Get(this.LevelModel).onPress += OnPressHandleEvent;
        // Press events on deployment slots drive the locked-slot tips in OnPressHandleEvent.
        for (int i = 0; i < this.SelectTowerItem.Length; ++i)
        {
            UIEventListener.Get(this.SelectTowerItem[i].gameObject).onPress += OnPressHandleEvent;
        }

        // 底部按钮点击
        UIEventListener.Get(this.TowerBtn.gameObject).onClick += this.OnButtonClickCallBack;
        UIEventListener.Get(this.TaskBtn.gameObject).onClick += this.OnButtonClickCallBack;

        // 开始关闭
        UIEventListener.Get(this.StartBattleButton).onClick += this.OnButtonClickCallBack;
        UIEventListener.Get(this.CloseButton).onClick += this.OnButtonClickCallBack;

        // Starts the base window animation; the override OnAnimationStartCallBack continues the
        // setup by registering guide targets and restoring earlier picks.
        AnimationStart(false);
    }

    // 关闭
    private void OnDisable()
    {
        // Destroys the grid items and clears the current picks so reopening starts clean.
        // OldTowerList is kept, so SetSelectTower can restore those picks next time unless the
        // close button has cleared it.
        for (int i = 0; i < this.TowerObjList.Count; i++)
        {
            Destroy(TowerObjList[i]);
        }

        this.TowerObjList.Clear();
        CSystemSelectTowerDataManager.Instance().SelectTowerList.Clear();
        CSystemSelectTowerDataManager.Instance().MustTowerList.Clear();

        // 释放监听
        Messenger.RemoveListener<GameObject>(OnButtonClickCallBack, EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK);
        Messenger.RemoveListener(UpdateSelectedTower, EUIEventType.EN_UI_UNSELECTTOWER_UPDATESELECTED);
        Messenger.RemoveListener<GameObject>(ReceiveSelectedTower, EUIEventType.EN_UI_SELECTTOWER_UPDATESELECTED);
        Messenger.RemoveListener<int, GameObject>(SetSelectTowerInfo, EUIEventType.EN_UI_SELECTTOWER_TOWERINFO);

        // Each handler removed here matches one added in OnEnable; with += on every enable,
        // skipping a removal would make the next enable add it a second time.
        UIEventListener.Get(this.StartBattleButton).onPress -= OnPressHandleEvent;
        UIEventListener.Get(this.CloseButton).onPress -= OnPressHandleEvent;
        UIEventListener.Get(this.LevelModel).onPress -= OnPressHandleEvent;
        for (int i = 0; i < this.SelectTowerItem.Length; ++i)
        {
            UIEventListener.Get(this.SelectTowerItem[i].gameObject).onPress -= OnPressHandleEvent;
        }

        UIEventListener.Get(this.TowerBtn.gameObject).onClick -= this.OnButtonClickCallBack;
        UIEventListener.Get(this.TaskBtn.gameObject).onClick -= this.OnButtonClickCallBack;
        UIEventListener.Get(this.StartBattleButton).onClick -= this.OnButtonClickCallBack;
        UIEventListener.Get(this.CloseButton).onClick -= this.OnButtonClickCallBack;

        // Drops the tower model so it is loaded again for the next selection.
        ReleaseAssets();
    }

    #region 数据及事件处理
    // 获取小地图贴图
    private void CompleteCallBack(SAssetResult obj,EDownLoadResult result)
    {
        // The window is built only after a successful small-map download; on any failure none of
        // the panels below are filled.
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            this.SmallMap = obj.AssetBundleObj.Load("Texture_SceneMap_Small_" + CSystemSelectTowerDataManager.Instance().GetSceneNumber() + "_" + CSystemSelectTowerDataManager.Instance().GetLevelNumber(), typeof(Texture2D)) as Texture2D;
            // Unload(false) frees the bundle but keeps the loaded texture alive.
            obj.AssetBundleObj.Unload(false);

            if (this.SceneData_ != null)
            {
                // 初始化場景信息
                SetSceneLevelShow();
                // The order matters. SetTaskInfoShow sets LevelProcess and isTaskComplete, which
                // are read below, and SetTowerShow builds the grid items that SetSelectTower later
                // walks.
                SetTaskInfoShow();
                SetPanelShow();
                SetStartButton(-1);

                SetTowerShow();
                SetSelectedShow();

                if (this.LevelProcess != null)
                {
                    // Opens on the tower tab when the level is not yet cleared, or when it is
                    // cleared with every task done. A cleared level with tasks left stays on the
                    // task tab, and so does a null LevelProcess.
                    if (this.LevelProcess.isCpl == false  
                        || (this.LevelProcess.isCpl == true && this.isTaskComplete == true))
                    {
                        SetTowerInfoShow();
                    }
                }
            }
        }
    }

    // 打开结束执行新手指引事件
    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();

        // The named guide targets are registered before the select-tower guide starts, so the
        // guide can find them.
        if (CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide == false)   // 判断是否完成新手指引
        {
            CUIWindowManager.Instance().AddGuideObj("selecttower_Task", this.InfoObj);              // 获取打开碉堡信息面板
            CUIWindowManager.Instance().AddGuideObj("selecttower_SceneType", this.SceneType.gameObject);   // 选择场景基本信息
            CUIWindowManager.Instance().AddGuideObj("selecttower_TowerAndTaskBtn", this.TaskBtn.gameObject);   // 获取碉堡信息面板对象
            CUIWindowManager.Instance().AddGuideObj("selecttower_StartButton", this.StartBattleButton);    // 获取选择碉堡面板-开战按钮对象
            CSystemNewbieGuideDataManager.Instance().InitNewbieGuide(GuideModelTriggerType.SelectTower_Choice);
        }

        // Earlier picks are restored from the grid items; SetSelectTower walks TowerObjList, so it
        // only acts on items SetTowerShow has already built.
        if (SceneData_ != null)
        {
            // 读取上次选择碉堡
            SetSelectTower();
        }
    }

    // 设置选择防御塔
    private void SetSelectTower()
    {
        // For each grid item whose TowerID is in OldTowerList, it re-allows selection, marks the
        // item as an old pick and replays a click on it.
        for (int i = 0; i < TowerObjList.Count; i++)
        {
            CTowerItemManager selecttower = TowerObjList[i].GetComponent<CTowerItemManager>();
            if (CSystemSelectTowerDataManager.Instance().OldTowerList.Contains(selecttower.TowerID) == true)
            {
                CSystemSelectTowerDataManager.Instance().isCanSelectTower = true;
                selecttower.IsOldTower = true;
                selecttower.OnButtonClickCallBack(selecttower.gameObject);
            }
        }
    }

    // 设置场景信息
    private void SetSceneLevelShow()
    {
        // Shows scene and level joined by a dash, so scene 2 level 5 reads 2-5.
        this.LevelNumber.text = CSystemSelectTowerDataManager.Instance().GetSceneNumber() + "-" + CSystemSelectTowerDataManager.Instance().GetLevelNumber();
        this.SmallMapTexture.mainTexture = this.SmallMap;
        // Scene types other than these three leave the sprite unchanged.
        if (this.SceneData_.SceneType == ESceneType.EN_SCENE_NORMAL)
        {
            this.SceneType.spriteName = "texture_selecttower_Normal";
            this.SceneType.MakePixelPerfect();
        }
        else if (this.SceneData_.SceneType == ESceneType.EN_SCENE_FORTMODE)
        {
            this.SceneType.spriteName = "texture_selecttower_Fortmode";
            this.SceneType.MakePixelPerfect();
        }
        else if (this.SceneData_.SceneType == ESceneType.EN_SCENE_LIMITTIME)
        {
            this.SceneType.spriteName = "texture_selecttower_Limittime";
            this.SceneType.MakePixelPerfect();
        }
    }

    // 设置关卡信息显示
    private void SetTaskInfoShow()
    {
        // Switches to the task tab. The toggles, panels and model are set to the opposite of
        // SetTowerInfoShow, so the two methods always switch between these states as a pair.
        this.TowerBtn.value = false;
        this.TaskBtn.value = true;

        this.isTowerInfo = false;
        this.TaskInfo.SetActive(true);
        this.TowerInfo.gameObject.SetActive(false);
        if (this.ModelObj != null)
        {
            this.ModelObj.SetActive(false);
        }

        this.LevelProcess = CSystemSelectTowerDataManager.Instance().GetLevelProcess();
        if (this.LevelProcess != null)
        {
            int count = 0;
            // Fills one TaskItem for each task in SceneData_.TaskList_, using the same index i for
            // TaskItem and LevelProcess.Task. A null TaskItem is skipped, and its task is not
            // counted.
            for (int i = 0; i < this.SceneData_.TaskList_.Count; ++i)
            {
                if (this.TaskItem[i] != null)
                {
                    this.TaskItem[i].SetTaskInfo(this.SceneData_.TaskList_[i].Desc,
                        this.SceneData_.TaskList_[i].Type,
                        this.SceneData_.TaskList_[i].GetDiamond_,
                        this.SceneData_.TaskList_[i].TaskData1_,
                        this.LevelProcess.Task[i]);

                    if (this.LevelProcess.Task[i] == true)
                    {
                        count += 1;
                    }
                }
            }

            // Three tasks with two done give a count of 2 against a length of 3, so isTaskComplete
            // becomes false.
            if (count == this.LevelProcess.Task.Length)
            {
                this.isTaskComplete = true;
            }
            else
            {
                this.isTaskComplete = false;
            }
        }
    }

    // 设置塔信息显示
    private void SetTowerInfoShow()
    {
        this.TowerBtn.value = true;
        this.TaskBtn.value = false;

        this.isTowerInfo = true;
        this.TaskInfo.SetActive(false);
        if (this.ModelObj != null)
        {
            this.ModelObj.SetActive(true);
        }

        // InitTowerInfo runs before the panel is shown so that a model load starts at once; if the
        // model already matches the selection, nothing is reloaded.
        InitTowerInfo();
        this.TowerInfo.gameObject.SetActive(true);
    }

    // 設置面版信息
    private void SetPanelShow()
    {
        // The random-tower module is visible only for scenes whose towers are picked at random.
        if (this.SceneData_.isRandomTower == true)  // 隨機出戰碉堡
        {
            this.LevelModel.SetActive(true);
        }
        else
        {
            this.LevelModel.SetActive(false);
        }
    }

    // 設置出戰防御塔數量
    private void SetStartButton(int type)
    {
        // Only -1 and 1 are handled. -1 tints the button and its Name child black and marks it
        // disabled, and 1 restores white and enables it. Any other value changes nothing.
        if (type == -1)
        {
            this.StartBattleButton.GetComponent<UISprite>().color = Color.black;
            this.StartBattleButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.black;
            this.isStartDisable_ = true;
        }
        else if (type == 1)
        {
            this.StartBattleButton.GetComponent<UISprite>().color = Color.white;
            this.StartBattleButton.transform.FindChild("Name").GetComponent<UISprite>().color = Color.white;
            this.isStartDisable_ = false;
        }
    }

    // 設置塔顯示
    private void SetTowerShow()
    {
        List<SelectTower> data = CSystemSelectTowerDataManager.Instance().GetTowerList();
        if (data != null)
        {
            Transform parent = this.TowerItem.transform.parent;
            for (int i = 0; i < data.Count; ++i)
            {
                // One clone of the TowerItem template is made per tower and placed under the
                // template's parent, so TowerGrid lays them out.
                GameObject obj = Instantiate(this.TowerItem) as GameObject;
                // Ids are padded to two digits, so 7 becomes 07 and 12 stays 12.
                obj.name = data[i].id.ToString().PadLeft(2, '0');
                obj.SetActive(true);
                obj.transform.parent = parent;
                obj.transform.localScale = Vector3.one;

                if (!this.TowerObjList.Contains(obj))
                {
                    this.TowerObjList.Add(obj);
                }

                // Tower id 1 receives the selected flag, which makes it the default SelectTower
                // before any tap.
                if (data[i].id == 1)
                {
                    SetSelectTowerInfo(data[i].id, obj);
                }

                CTowerItemManager item = obj.GetComponent<CTowerItemManager>();
                if (item != null)
                {
                    item.SetTowerInfo(data[i]);
                }

                // Only the first grid item becomes a guide target.
                if (CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide == false &&
                    i == 0)
                {
                    CUIWindowManager.Instance().AddGuideObj("selecttower_1", obj);
                }
            }

            // Reposition runs once, after all items have been added.
            this.TowerGrid.Reposition();
        }
    }

    // 設置塔出戰信息
    private void SetSelectedShow()
    {
        // Slots below MaxTower show as empty and the rest as hidden. With MaxTower 3 and five
        // slots, slots 0 to 2 are empty and 3 to 4 are hidden.
        for (int i = 0; i < this.SelectTowerItem.Length; ++i)
        {
            if (i < SceneData_.MaxTower)
            {
                this.SelectTowerItem[i].SetSelectInfo(false);   // 显示空防御塔
            }
            else
            {
                this.SelectTowerItem[i].SetSelectInfo(true);    // 隐藏防御塔
            }
        }

        // Must-pick towers are copied in only when the scene's list has a non-zero first entry,
        // and each one is added only while isSelectedOver reports false.
        if (this.SceneData_.MustTowerList_.Count > 0 && this.SceneData_.MustTowerList_[0] != 0)
        {
            for (int i = 0; i < this.SceneData_.MustTowerList_.Count; ++i)
            {
                if (CSystemSelectTowerDataManager.Instance().isSelectedOver() == false)
                {
                    // 先出战必须防御塔
                    CSystemSelectTowerDataManager.Instance().MustTowerList.Add(this.SceneData_.MustTowerList_[i]);  
                }
            }
        }

        UpdateSelectedTower();
    }

    // 接受选择防御塔数据
    private void ReceiveSelectedTower(GameObject obj)
    {
        if (obj != null)
        {
            // The target slot is the last filled one: with two towers now selected, number is 1.
            int number = CSystemSelectTowerDataManager.Instance().GetSelectTowerNum() - 1;
            Vector3 endVector = Vector3.zero;
            // Flying copy of the tapped item. After its local position is set under the tapped
            // object, it is moved to the root Panel; setting transform.parent keeps its world
            // position.
            GameObject TempTower = Instantiate(obj) as GameObject;
            TempTower.transform.parent = obj.transform;
            TempTower.transform.localPosition = obj.transform.localPosition;
            TempTower.transform.parent = ISingleton<CUIWindowManager>.Instance().uiRoot_.transform.FindChild("Panel").transform;
            TempTower.transform.localScale = Vector3.one;
            TempTower.GetComponent<UISprite>().color = Color.white;

            // A throwaway clone of the slot's Tower is placed the same way and moved to the same
            // Panel only to read the slot's position in that space. It is destroyed right after.
            GameObject EndTower = Instantiate(this.SelectTowerItem[number].Tower.gameObject) as GameObject;
            EndTower.transform.parent = this.SelectTowerItem[number].Tower.transform.parent;
            EndTower.transform.localPosition = this.SelectTowerItem[number].Tower.transform.localPosition;
            EndTower.transform.parent = ISingleton<CUIWindowManager>.Instance().uiRoot_.transform.FindChild("Panel").transform;
            EndTower.transform.localScale = Vector3.one;
            endVector = EndTower.transform.localPosition;
            Destroy(EndTower);

            // 执行缓动
            TweenPosition TempPos = TempTower.AddComponent<TweenPosition>();
            if (TempPos != null)
            {
                TempPos.from = TempTower.transform.localPosition;
                TempPos.to = endVector;
                TempPos.method = UITweener.Method.EaseOut;
                TempPos.style = UITweener.Style.Once;                //单次
                // Eases out over 0.4 seconds and plays once; OnPositionFinished cleans up
                // afterwards.
                TempPos.duration = 0.4f;
                TempPos.delay = 0f;
                TempPos.enabled = true;

                EventDelegate.Add(TempPos.onFinished, OnPositionFinished);
            }
        }
    }

    // 执行缓动结束
    private void OnPositionFinished()
    {
        // Re-allows selection, destroys the finished copy through UITweener.current, and only then
        // refreshes the slots, so the tower shows in its slot as the copy vanishes.
        CSystemSelectTowerDataManager.Instance().isCanSelectTower = true;
        GameObject.Destroy(UITweener.current.gameObject);
        UpdateSelectedTower();
    }

    // 刷新已经选择防御塔
    private void UpdateSelectedTower()
    {
        // Slots are filled with must picks first and free picks after them. With MaxTower 3, one
        // must pick and one free pick, slots 0 and 1 are filled and slot 2 is cleared.
        int mustnum = CSystemSelectTowerDataManager.Instance().MustTowerList.Count;
        int othernum = CSystemSelectTowerDataManager.Instance().SelectTowerList.Count;
        int num = mustnum + othernum;
        if (num > 0)
        {
            // In random mode the start button needs exactly MaxTower picks; in other modes any
            // pick at all enables it.
            if (this.SceneData_.isRandomTower)  // 随机出战
            {
                if (num == this.SceneData_.MaxTower)
                {
                    this.SetStartButton(1);     // 开启开始按钮
                }
                else
                {
                    this.SetStartButton(-1);    // 禁用开始按钮
                }
            }
            else
            {
                this.SetStartButton(1);         // 开启开始按钮
            }
        }
        else
        {
            this.SetStartButton(-1);            // 禁用开始按钮
        }

        // 刷新出战防御塔面板
        if (mustnum > 0 && mustnum <= this.SceneData_.MaxTower)
        {
            // Must picks are drawn only when their count fits within MaxTower.
            for (int i = 0; i < mustnum; ++i)
            {
                this.SelectTowerItem[i].SetTowerInfo(CSystemSelectTowerDataManager.Instance().MustTowerList[i], true);
            }
        }

        for (int i = 0; i < othernum; ++i)
        {
            this.SelectTowerItem[i + mustnum].SetTowerInfo(CSystemSelectTowerDataManager.Instance().SelectTowerList[i], false);
        }

        // Slots from num up to MaxTower are reset to empty, so removed picks disappear; slots at
        // MaxTower and above stay hidden.
        for (int i = num; i < this.SceneData_.MaxTower; ++i)
        {
            this.SelectTowerItem[i].SetSelectInfo(false);
        }
    }

    // 设置选择防御塔信息
    private void SetSelectTowerInfo(int id, GameObject obj)
    {
        // Moves the single flag under the chosen item and resets its offset and scale.
        this.SelectedFlag_.transform.parent = obj.transform;
        this.SelectedFlag_.transform.localPosition = Vector3.zero;
        this.SelectedFlag_.transform.localScale = Vector3.one;
        this.SelectedFlag_.gameObject.SetActive(true);
        this.SelectTower = CTowerTempleteConfig.Instance().GetTowerTempleteByItemID(id);

        // The model is reloaded only while the tower tab is open; otherwise SetTowerInfoShow loads
        // it when the tab is opened.
        if (this.isTowerInfo == true)
        {
            InitTowerInfo();
        }
    }

    // 初始化碉堡信息
    private void InitTowerInfo()
    {
        // While a model is loading, requests are dropped; the next selection change or tab switch
        // asks again.
        if (this.IsComplete == false)
        {
            return;
        }

        // Loads only when no model exists or the current one belongs to another tower, comparing
        // the instance name set in OnModelInit.
        if (this.ModelObj == null || (this.ModelObj != null && this.ModelObj.name != this.SelectTower.PrefabName_))
        {
            // The old model and prefab are released before the new request, and IsComplete stays
            // false until OnModelInit runs.
            ReleaseAssets();                    // 释放资源
            this.IsComplete = false;            // 未加载完成
            // The third download argument is true for ids above 4 other than 6, 8, 14, 16, 19 and
            // 20, and false for the rest. For example, id 5 gives true and id 6 gives false.
            if ((this.SelectTower.ID_ > 4)
                && (this.SelectTower.ID_ != 6)
                && (this.SelectTower.ID_ != 8)
                && (this.SelectTower.ID_ != 19)
                && (this.SelectTower.ID_ != 20)
                && (this.SelectTower.ID_ != 14)
                && (this.SelectTower.ID_ != 16))
            {
                CDownLoadResources.Instance().AssetBundleDownload(this.SelectTower.PrefabName_, OnModelInit, true);
            }
            else
            {
                CDownLoadResources.Instance().AssetBundleDownload(this.SelectTower.PrefabName_, OnModelInit, false);
            }
        }
    }

    // 退出对话框
    private void OnDialogClickHandleEvent(int index)
    {
        // Button 1 confirms starting with fewer towers than MaxTower and goes on to the life-icon
        // scroll.
        if (index == 1)
        {
            // 缓动体力面板
            ScrollLifeObj();
        }
    }

    // 退出对话框
    private void OnDialogGoldClickHandleEvent(int index)
    {
        // Button 1 opens the shop with argument 2.
        if (index == 1)
        {
            // 进入
            CSystemShopDataManager.Instance().EnterShop(2);
        }
    }

    // 购买体力对话框
    private void OnBuyLifeClickHandleEvent(int index)
    {
        if (index == 1)
        {
            // Buying needs at least 50 diamonds; below that, a second dialog offers the shop
            // instead.
            if (CGameData.Instance().GetAllDiamond() < 50)
            {
                CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog.ShowDialog("钻石不足" + ",是否购买？", "提示");
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.delegate_ = OnDialogGoldClickHandleEvent;
                dialog.DestoryOnClick(true);
            }
            else
            {
                // 恢复体力
                CGameData.Instance().AddLife(1);
                // Spends 50 diamonds after adding one stamina, logs the change using
                // CoustDiamond's return value, saves player data and sends the log, all before the
                // life icon scrolls and the level starts.
                int num = CGameData.Instance().CoustDiamond(50);
                CGameData.Instance().GetWriteGameLogMgr().CreateResourceChangeLog(1, string.Empty, "[]", 0, 1, "[]", string.Empty);
                CGameData.Instance().GetWriteGameLogMgr().CreateYuanBaoUseLog("BuyStamina", 50 - num, num);
                CGameDataConfig.Instance().WritePlayerData(CGameData.Instance());
                CGameData.Instance().SaveWriteGameLogData();
                CNetWorkDataManager.Instance().SendGameLog();
                // 缓动体力面板
                CAudioManager.Instance().PlayBackgroundAudio(string.Empty);
                this.ScrollLifeObj();
            }
        }
    }

    // 缓动结束的回调
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();

        // SelectButton_ was set by the last OnButtonClickCallBack.
        if (this.SelectButton_ == this.StartBattleButton)
        {
            // Random mode passes a single 0 as the pick list and the real picks as
            // RandomTowerList_.
            if (this.SceneData_.isRandomTower)
            {
                List<int> list = new List<int>();
                list.Add(0);
                CGameSceneControl.Instance().SelectTowerList_ = list;
                CGameSceneControl.Instance().RandomTowerList_ = CSystemSelectTowerDataManager.Instance().GetSelectTowerList();
            }
            else
            {
                CGameSceneControl.Instance().SelectTowerList_ = CSystemSelectTowerDataManager.Instance().GetSelectTowerList();
            }

            if (this.SceneData_ != null)
            {
                // Scene data is handed over before the window closes and the game starts.
                CGameSceneControl.Instance().SceneData_ = this.SceneData_;
                CUIWindowManager.Instance().CloseActiveWindow(true);
                CGameSceneControl.Instance().StartGame();
            }
        }
        else if (this.SelectButton_ == this.CloseButton)
        {
            // The close path only shuts this window; its assets were released in the click
            // handler.
            CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_SELECTTOWER_PANEL, true);
        }
    }

    // 按钮点击事件
    private void OnPressHandleEvent(GameObject obj, bool press)
    {
        // No press effects or tips appear while a model is loading.
        if (this.IsComplete == false)
        {
            return;
        }

        // 放大点击对象
        if (obj == StartBattleButton)
        {
            if (this.isStartDisable_ == true)
            {
                return;
            }
            else
            {
                // 按钮特效
                CGlobleConfig.OnPressHandleEvent(obj,press);                            
            }
        }
        else
        {
            // 按钮特效
            CGlobleConfig.OnPressHandleEvent(obj,press);                            
        }

        // 显示防御塔出战tips
        for (int i = 0; i < this.SelectTowerItem.Length; ++i)
        {
            // Tips appear only for locked slots, those with an index at or above MaxTower; presses
            // on open slots do nothing here.
            if (obj == this.SelectTowerItem[i].gameObject)
            {
                if (press == true)
                {
                    if (i < this.SceneData_.MaxTower)
                    {
                        return;
                    }
        
                    //显示Tips
                    this.Tips.SetActive(true);
                    this.Tips.transform.parent = this.SelectTowerItem[i].transform;
                    this.Tips.transform.localPosition = new Vector3(-40, 90, 0);
                    this.Tips.transform.localScale = Vector3.one;
                    this.Tips.transform.FindChild("title").gameObject.SetActive(false);
                    this.Tips.transform.FindChild("desc1").gameObject.SetActive(false);
                    // The level shown is i plus 2 to the power of i-1. For example, slot 3 gives 3
                    // + 4 = 7 and slot 4 gives 4 + 8 = 12.
                    this.Tips.transform.FindChild("desc2").GetComponent<UILabel>().text = "[97f096]关卡" + 
                        (i + Math.Pow(2, i - 1)) + "[-] " + "开启";
                    this.Tips.transform.FindChild("Bg").GetComponent<UISprite>().width = 165;
                }
                else
                {
                    this.Tips.SetActive(false); // 隐藏Tips
                }
            }
        }

        // 隨機产生防御塔Tips
        if (obj == LevelModel)
        {
            if (press == true)
            {
                // The same Tips object is reparented for the random-tower tip, which shows title
                // and desc1 on a wider 245 background instead of desc2.
                this.Tips.SetActive(true);
                this.Tips.transform.parent = this.LevelModel.transform;
                this.Tips.transform.localPosition = new Vector3(0, 90, 0);
                this.Tips.transform.localScale = Vector3.one;
                this.Tips.transform.FindChild("title").gameObject.SetActive(true);
                this.Tips.transform.FindChild("desc1").gameObject.SetActive(true);
                this.Tips.transform.FindChild("desc2").gameObject.SetActive(false);
                this.Tips.transform.FindChild("Bg").GetComponent<UISprite>().width = 245;
            }
            else
            {
                this.Tips.SetActive(false);
            }
        }
    }

    // 是否开启wifi
    private void OnChoseDownloadHandleEvent(int index)
    {
        if (index == 1)
        {
            CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
        }
    }

    // 是否立即下载资源对话框
    private void OnDialogDownloadResourceHandleEvent(int index)
    {
        // Button 1 starts the download. NetWorkType 1 opens the download panel at once, 0 asks for
        // confirmation first, and any other value shows a warning whose confirm leads to the same
        // panel.
        if (index == 1)
        {
            // 使用wifi更新
            if (CGlobleConfig.NetWorkType == 1)
            {
                CUIWindowManager.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_LATERDOWNLOAD_PANEL);
            }
            else if (CGlobleConfig.NetWorkType == 0)
            {
                CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("当前未连接WiFi，继续下载会使用手机流量，是否继续？", "提示");
                dialog.delegate_ = OnChoseDownloadHandleEvent;
            }
            else
            {
                CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要连接网络才可以更新!", "提示");
                dialog.delegate_ = OnChoseDownloadHandleEvent;
            }
        }
    }
    
    // 按钮点击回调函数
    private void OnButtonClickCallBack(GameObject obj)
    {
        // Clicks are ignored while a model loads or after the start scroll has begun.
        if (this.IsComplete == false || IsScroll_ == true)
        {
            return;
        }

        // Stored so that OnTweenEndCallBack knows which button ended the window.
        this.SelectButton_ = obj;

        if (this.SelectButton_ == this.StartBattleButton)  // 开始战斗
        {
            if (this.isStartDisable_ == true)
            {
                return;
            }

            // The start checks run in order: tower bundle, scene bundle, stamina, then pick count.
            // Each dialog returns early and leaves its handler to continue.
            if (CGameData.Instance().IsDownLoadTower == false)  // 是否下载防御塔资源
            {
                for (int i = 0; i < CSystemSelectTowerDataManager.Instance().SelectTowerList.Count; ++i)
                {
                    int towerid = CSystemSelectTowerDataManager.Instance().SelectTowerList[i];
                    // Only free picks are checked, using the same id rule as InitTowerInfo. The
                    // first match sets isDownloadOnePackage and asks to download.
                    if (towerid > 4
                        && (towerid != 6)
                        && (towerid != 8)
                        && (towerid != 19)
                        && (towerid != 20)
                        && (towerid != 14)
                        && (towerid != 16))    // 选择防御资源未下载
                    {
                        CGlobleConfig.isDownloadOnePackage = true;
                        CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                        dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                        dialog.ShowDialog("需要下载[FF0000]英雄资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                        dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
                        return;
                    }                
                }
            }

            // Scenes above 2 need the later download pack; this sets isDownloadOnePackage to false
            // before asking.
            if (CGameData.Instance().IsDownLoadLater == false 
                && this.SceneData_.SceneID > 2)
            {
                CGlobleConfig.isDownloadOnePackage = false;
                CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_ERROR);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("需要下载[FF0000]场景资源包[FFFFFF]才可体验更多内容，下载完成后将赠送300钻石，是否立即下载？", "提示");
                dialog.delegate_ = OnDialogDownloadResourceHandleEvent;
                return;
            }            

            // With stamina left, too few picks ask for confirmation, and a full set plays the
            // start sound and scrolls the life icon. Without stamina, it offers to buy one for 50
            // diamonds.
            if (CGameData.Instance().LifeNum > 0) // 进入关卡逻辑
            {
                if (CSystemSelectTowerDataManager.Instance().GetSelectTowerNum() < this.SceneData_.MaxTower) // 出战碉堡数量错误
                {
                    CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                    dialog.ShowDialog("出战英雄个数不足" + this.SceneData_.MaxTower + "个,是否继续?", "提示");
                    dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                    dialog.delegate_ = OnDialogClickHandleEvent;
                }
                else
                {
                    CAudioManager.Instance().PlayAudio("start");
                    CAudioManager.Instance().PlayBackgroundAudio(string.Empty);
                    this.ScrollLifeObj();                    
                }
            }
            else    // 购买体力逻辑
            {
                CSimpleDialog dialog = CDialogManager.Instance().CreateNormalDialog(CUIWindowManager.Instance().uiRoot_.transform, EDialogType.EN_DIALOG_TYPE_TIPS);
                dialog.SetStyle(EDialogStyle.EN_DIALOG_TYPE_DOUBLE_BUTTON);
                dialog.ShowDialog("体力不足，要花费50钻石购买1格体力吗？", "提示");
                dialog.delegate_ = OnBuyLifeClickHandleEvent;
            }
        }
        else if (this.SelectButton_ == this.CloseButton)    // 关闭按钮
        {
            CAudioManager.Instance().PlayAudio("button");
            // Closing clears OldTowerList, so the next open restores no picks.
            CSystemSelectTowerDataManager.Instance().OldTowerList.Clear();
            ReleaseAssets();
            TweenEnd();
        }
        else if (this.SelectButton_ == this.TaskBtn.gameObject)         // 显示任务详细信息
        {
            CAudioManager.Instance().PlayAudio("button");
            // Switching tabs only acts when the other tab is showing, so repeated taps do not
            // rebuild the panel.
            if (isTowerInfo == true)
            {
                SetTaskInfoShow();
            }
        }
        else if (this.SelectButton_ == this.TowerBtn.gameObject)        // 显示碉堡详细信息
        {
            CAudioManager.Instance().PlayAudio("button");
            if (isTowerInfo == false)
            {
                SetTowerInfoShow();
            }
        }
    }

    // 缓动结束
    private void OnScrollLifeHandleEvent()
    {
        // Handles the end of the life-icon scroll: it releases the model, ends the window tween,
        // pauses the background audio and hides the life panel. The level itself is started in
        // OnTweenEndCallBack.
        ReleaseAssets();
        TweenEnd();
        CAudioManager.Instance().SetBackgroundPause();
        this.LifeObj_.SetActive(false);
    }

    // 滚动生命面板
    private void ScrollLifeObj()
    {
        // Runs at most once per open: the first call sets IsScroll_ and later calls return.
        if (IsScroll_ == false)
        {
            IsScroll_ = true;
        }
        else
        {
            return;
        }

        // Copies the registered SceneLife object to the same world position under LifeObj_ and
        // tweens it to (-130, -510) over one second. When the tween ends, it calls
        // OnScrollLifeHandleEvent on this object.
        GameObject obj = CUIWindowManager.Instance().GetGuideObj("SceneLife");
        if (obj != null)
        {
            GameObject LifeObj = Instantiate(obj) as GameObject;
            LifeObj.SetActive(true);
            LifeObj.transform.parent = LifeObj_.transform;
            LifeObj.transform.transform.localScale = Vector3.one;
            LifeObj.transform.position = obj.transform.position;
            this.LifeObj_.SetActive(true);
            
            TweenPosition tpos = TweenPosition.Begin(LifeObj, 1.0f, new Vector3(-130, -510, 0.0f));
            tpos.eventReceiver = this.gameObject;
            tpos.callWhenFinished = "OnScrollLifeHandleEvent";
            tpos.PlayForward();
        }
    }
    #endregion

    #region 其它方法
    // 模型资源初始化
    private void OnModelInit(SAssetResult obj,EDownLoadResult result)
    {
        // If the download fails, input is simply reopened by setting IsComplete.
        if (obj.AssetBundleObj != null && result == EDownLoadResult.EN_DOWNLOAD_SUCESS)
        {
            this.TowerInfo.IntiInfo(this.SelectTower);
            // The model is the SkinName_3_ asset inside the bundle; Unload(false) keeps it loaded
            // after the bundle is freed.
            this.ModelPrefab = obj.AssetBundleObj.Load(this.SelectTower.SkinName_3_, typeof(GameObject));
            obj.AssetBundleObj.Unload(false);

            if (this.ModelPrefab != null)
            {
                ModelObj = Instantiate(this.ModelPrefab) as GameObject;
                // Naming the instance after PrefabName_ lets InitTowerInfo skip reloading the same
                // tower.
                ModelObj.name = this.SelectTower.PrefabName_;
                ModelObj.transform.parent = this.TowerInfo.transform;
                // Placed far off the panel's origin and scaled by 250 inside TowerInfo.
                ModelObj.transform.localPosition = new Vector3(-1500, -900, 0);
                ModelObj.transform.localScale = Vector3.one * 250;
                Animation ani = ModelObj.transform.FindChild("Model").GetComponent<Animation>();
                // The idle clip on the Model child loops if it exists; models without it stay
                // still.
                if (ani != null && ani["idle"] != null)
                {
                    ani["idle"].wrapMode = WrapMode.Loop;
                    ani.CrossFade("idle");
                }

                this.IsComplete = true;
                // Moves every descendant onto layer_look; the root itself keeps its layer.
                SetObjSkillLayer(ModelObj.transform, LayerMask.NameToLayer("layer_look"));
            }
            else
            {
                // If the asset is missing, the download is requested again only when
                // IsDownLoadTower is true, using the same id rule; otherwise input is reopened
                // without a model.
                if (CGameData.Instance().IsDownLoadTower == true)
                {
                    this.IsComplete = false;
                    if ((this.SelectTower.ID_ > 4)
                        && (this.SelectTower.ID_ != 6)
                        && (this.SelectTower.ID_ != 8)
                        && (this.SelectTower.ID_ != 19)
                        && (this.SelectTower.ID_ != 20)
                        && (this.SelectTower.ID_ != 14)
                        && (this.SelectTower.ID_ != 16))
                    {
                        CDownLoadResources.Instance().AssetBundleDownload(this.SelectTower.PrefabName_, OnModelInit, true);
                    }
                    else
                    {
                        CDownLoadResources.Instance().AssetBundleDownload(this.SelectTower.PrefabName_, OnModelInit, false);
                    }
                }
                else
                {
                    this.IsComplete = true;
                }
            }
        }
        else
        {
            this.IsComplete = true;
        }
    }

    // 设置选择出战特效Layer
    private void SetObjSkillLayer(Transform parent, int layer)
    {
        // Depth-first: each child is set before its own children.
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            child.gameObject.layer = layer;

            SetObjSkillLayer(child, layer);
        }
    }
    #endregion

    // 释放资源
    private void ReleaseAssets()
    {
        // Destroys the instance, then the prefab asset through DestroyImmediate with asset
        // destruction allowed, then unloads any assets no longer referenced.
        if (this.ModelObj != null)
        {
            DestroyObject(this.ModelObj);
        }
        if (this.ModelPrefab != null)
        {
            UnityEngine.Object.DestroyImmediate(this.ModelPrefab, true);
        }

        Resources.UnloadUnusedAssets();  //释放未使用的资源
    }
}
