/*
 * Mail list window. Start builds one row per MailDataList entry under the grid after setting
 * SortFlag to 1 for checked mail and 0 for unchecked. It then listens for three events:
 * EN_MAIL_GRID_ITEM deletes a collected row, EN_MAIL_UPDATA_ISCHECK refreshes a row read as a
 * notice, and EN_UI_MAIL_SELECTMAIL moves the single highlight clone. Closing plays the tween,
 * then closes the panel and destroys the CSystemMailDataManager singleton.
 */
using System;
using System.Collections.Generic;
using Calratec;
using UnityEngine;

public class CSystemMailUIManager : CBaseWindow
{

    public GameObject CloseButton;

    public GameObject ItemGridList;
    public GameObject GridItem;

    public GameObject SelectMail;
    /// <summary>
    /// One highlight instance, created on first selection and reparented to whichever row is
    /// selected.
    /// </summary>
    private GameObject SelectMailClone;

    public GameObject ScrollPanel;
    private SpringPanel SpringPanel_;

    /// <summary>
    /// Rows currently in the grid. Deletion and refresh act only on transforms found here.
    /// </summary>
    private List<Transform> GridList = new List<Transform>();
    private UIGrid UIGrid_;

    private GameObject SelectMailObj_;

    private void OnEnable()
    {
        Messenger.AddListener<GameObject>(DeleteGridItemByObj, ESystemEventType.EN_MAIL_GRID_ITEM);
        Messenger.AddListener<CMailData>(UpdataGridItemList, ESystemEventType.EN_MAIL_UPDATA_ISCHECK);
        Messenger.AddListener<GameObject>(SetSelectMail, EUIEventType.EN_UI_MAIL_SELECTMAIL);
        UIEventListener.Get(CloseButton).onPress += OnCloseButtonClick;
        UIEventListener.Get(CloseButton).onClick += OnCloseButtonClick;
        AnimationStart(true);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener<GameObject>(DeleteGridItemByObj, ESystemEventType.EN_MAIL_GRID_ITEM);
        Messenger.RemoveListener<CMailData>(UpdataGridItemList, ESystemEventType.EN_MAIL_UPDATA_ISCHECK);
        Messenger.RemoveListener<GameObject>(SetSelectMail, EUIEventType.EN_UI_MAIL_SELECTMAIL);
        UIEventListener.Get(CloseButton).onPress -= OnCloseButtonClick;
        UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClick;
    }

    private void Start()
    {
        InitializeList(ISingleton<CSystemMailDataManager>.Instance().MailDataList, ItemGridList);
        SpringPanel_ = ScrollPanel.GetComponent<SpringPanel>();
        ScrollPanel.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 2;
        if (SpringPanel_ == null)
            SpringPanel_ = ScrollPanel.AddComponent<SpringPanel>();
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_MAIL_PANEL, true);
        ISingleton<CSystemMailDataManager>.Destroy();
    }

    private void InitializeList(List<CMailData> list, GameObject grid)
    {
        if (list != null && grid != null && GridItem != null)
        {
            // SortFlag is written onto the shared CMailData objects, not copies, so the data
            // manager's entries change too.
            list = SetAchievementSortFlag(list);
            grid.transform.localPosition = new Vector3(0, 110, 0);
            for (int i = 0; i < list.Count; ++i)
            {
                GameObject obj = Instantiate(GridItem) as GameObject;
                CSystemMailGridItemManager MailItem = obj.GetComponent<CSystemMailGridItemManager>();
                MailItem.SetInformation(list[i]);
                // Setting transform.parent keeps the world position, so the template's local
                // position and scale are reapplied afterwards.
                Vector3 pos = GridItem.transform.localPosition;
                Vector3 size = GridItem.transform.localScale;
                // The name is the SortFlag followed by the ID; for example, unchecked mail 7
                // becomes "07" and checked mail 12 becomes "112".
                obj.name = list[i].SortFlag + list[i].ID.ToString();
                obj.transform.parent = grid.transform;
                obj.transform.localScale = size;
                obj.transform.localPosition = pos;
                obj.SetActive(true);
            }
            UIGrid_ = grid.GetComponent<UIGrid>();
            UIGrid_.repositionNow = true;

            // Captured after every row is parented, so it includes all newly created rows.
            GridList = UIGrid_.GetChildList();
        }
    }

    private List<CMailData> SetAchievementSortFlag(List<CMailData> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].IsCheck)
            {
                list[i].SortFlag = 1;
            }
            else
            {
                list[i].SortFlag = 0;
            }
        }

        return list;
    }

    private void OnCloseButtonClick(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        TweenEnd();
    }

    void OnCloseButtonClick(GameObject obj, bool press)
    {
        if (obj == CloseButton)
        {
            CGlobleConfig.OnPressHandleEvent(obj, press);
        }
    }

    private void DeleteGridItemByObj(GameObject obj)
    {
        // The transform is removed from GridList before destruction, so a repeated event for the
        // same object is ignored.
        if (GridList.Contains(obj.transform))
        {
            GridList.Remove(obj.transform);
            Destroy(obj);
            UIGrid_.repositionNow = true;
        }
    }

    private void UpdataGridItemList(CMailData data)
    {
        if (GridList != null)
        {
            if (data.IsCheck)
            {
                data.SortFlag = 1;
            }
            else
            {
                data.SortFlag = 0;
            }
            if (data.OBj != null && GridList.Contains(data.OBj.transform))
            {
                // The rename uses SortFlag alone, so a checked row becomes "1" without its ID.
                data.OBj.name = data.SortFlag.ToString();
                CSystemMailGridItemManager _grid = data.OBj.GetComponent<CSystemMailGridItemManager>();
                _grid.SetInformation(data);
                UIGrid_.repositionNow = true;
            }
        }
    }

    private void SetSelectMail(GameObject obj)
    {
        // Selecting the same row again does nothing. Otherwise the one clone moves under the new
        // row at local (0, 4, 0).
        if (SelectMailObj_ == obj)
        {
            return;
        }

        SelectMailObj_ = obj;

        if (SelectMailClone == null)
        {
            SelectMailClone = Instantiate(SelectMail) as GameObject;
        }

        SelectMailClone.transform.parent = SelectMailObj_.transform;
        SelectMailClone.transform.localPosition = new Vector3(0, 4, 0);
        SelectMailClone.transform.localScale = Vector3.one;
        SelectMailClone.SetActive(true);
    }
}
