/*
 * Shows the daily-task window: on each enable it rebuilds the task data, creates one row per task
 * whose diamond reward has not yet been claimed, and listens for a row-removal event. Rows are
 * kept in GridList so that only rows this window created can later be destroyed. Closing runs in a
 * fixed order: the close button starts the end tween, and the tween's end callback closes the
 * window and then destroys the task data singleton.
 */
using System.Collections.Generic;
using UnityEngine;

using Calratec;

public class CSystemDayTaskUIManger : CBaseWindow
{
    public GameObject CloseButton;
    public GameObject ItemGridList;
    public GameObject GridItem;
    public GameObject ScrollPanel;

    /// <summary>
    /// Every row instantiated by InitializeList; DeleteGridItemByObj ignores any object that is not
    /// in this list.
    /// </summary>
    private List<GameObject> GridList = new List<GameObject>();
    private SpringPanel SpringPanel_;
    private UIGrid UIgrid_;
    private Transform GridFirstChild_;

	// Use this for initialization
    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a hidden window never reacts to row-removal
        // broadcasts.
        Messenger.AddListener<GameObject>(DeleteGridItemByObj, ESystemEventType.EN_DAYTASK_GRID_ITEM);

        // The data must be initialised before InitializeList reads DayTaskDataList and
        // DayTaskCompletDataList.
        ISingleton<CSystemDayTaskDataManager>.Instance().InitData();
        InitializeList(ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskDataList, ItemGridList);

        AnimationStart(true);
	}


    override public void OnTweenEndCallBack()
    {
        // Runs the base handling first; the data manager is destroyed only after the window is
        // closed, and the next OnEnable calls InitData on it again.
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_DAYTASK_PANEL, true);
        ISingleton<CSystemDayTaskDataManager>.Destroy();
    }


    void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(DeleteGridItemByObj, ESystemEventType.EN_DAYTASK_GRID_ITEM);

    }

	void Start ()
    {
        SpringPanel_ = ScrollPanel.GetComponent<SpringPanel>();

        // Puts the scroll panel two depth steps above this window's panel, so the list draws over
        // the window background.
        ScrollPanel.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 2;


        if (SpringPanel_ == null)
        {
            SpringPanel_ = ScrollPanel.AddComponent<SpringPanel>();
           
        }

        // Subscribed in Start and removed in OnDestroy, so this handler lasts for the object's
        // lifetime rather than for each enable.
        UIEventListener.Get(CloseButton).onClick += OnCloseButtonClick;
	}


    void InitializeList(List<CDayTaskData> list, GameObject grid)
    {
        if (list != null && grid != null && GridItem != null)
        {
            // Sets SortFlag on the shared list objects in place; the returned list is the same
            // list.
            list = SetAchievementSortFlag(list);
            grid.transform.localPosition = new Vector3(0, 110, 0);
            for (int i = 0; i < list.Count; i++)
            {
                // Rows whose diamonds are already claimed are skipped. Such tasks get flag 1 when
                // complete, or 2 otherwise, so every shown row is named "0" (complete, unclaimed)
                // or "2" (unfinished).
                CDayTaskCompleteData data = ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskCompletDataList[list[i].ID];
                if (data.IsGetDiamond)
                {
                    continue;
                }

                GameObject go = Instantiate(GridItem) as GameObject;

                CSystemDayTaskGridItemManager manager = go.GetComponent<CSystemDayTaskGridItemManager>();
                manager.SetInformation(list[i]);

                // Each copy takes the template's local position and scale after parenting; the
                // grid then lays the rows out.
                Vector3 pos = GridItem.transform.localPosition;
                Vector3 scale = GridItem.transform.localScale;

                go.name = list[i].SortFlag.ToString();
                go.transform.parent = grid.transform;
                go.transform.localScale = scale;
                go.transform.localPosition = pos;
                go.SetActive(true);
                GridList.Add(go);

            }

            UIgrid_ = grid.GetComponent<UIGrid>();

            UIgrid_.repositionNow = true;

            // While the newbie guide is still running, the first grid child's first status object
            // is registered as the guide target "DayTask_getButton".
            if (!CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide)
            {
                GridFirstChild_ = UIgrid_.GetChild(0);

                if (GridFirstChild_ != null)
                {
                    CSystemDayTaskGridItemManager manager = GridFirstChild_.gameObject.GetComponent<CSystemDayTaskGridItemManager>();

                    if (manager != null)
                    {
                        ISingleton<CUIWindowManager>.Instance().AddGuideObj("DayTask_getButton", manager.StatusList[0]);
                    }
                }
            }
        }
    }

    List<CDayTaskData> SetAchievementSortFlag(List<CDayTaskData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            CDayTaskCompleteData data = ISingleton<CSystemDayTaskDataManager>.Instance().DayTaskCompletDataList[list[i].ID];
            //需要排序标志
            //0完成未领取钻石
            //1完成并领取钻石
            //2未完成
            if (data.IsComplete)
            {
                if (data.IsGetDiamond)
                {
                    list[i].SortFlag = 1;
                }
                else
                {
                    list[i].SortFlag = 0;
                }
            }
            else
            {
                list[i].SortFlag = 2;
            }
        }

        return list;
    }

    void OnCloseButtonClick(GameObject obj)
    {
        if (obj == CloseButton)
        {
            ISingleton<CAudioManager>.Instance().PlayAudio("button");

            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
            TweenEnd();
        }
    }


	void OnDestroy ()
    {
        UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClick;
	}



    /// <summary>
    /// Handles EN_DAYTASK_GRID_ITEM: removes and destroys the row only if it belongs to this
    /// window, then asks the grid to close the gap.
    /// </summary>
    void DeleteGridItemByObj(GameObject obj)
    {

        if (GridList.Contains(obj))
        {
            GridList.Remove(obj);
            Destroy(obj);
            ItemGridList.GetComponent<UIGrid>().repositionNow = true;
        }
    }
}
