/*
 * Runs a six-page help pager (indices 0–5) that is driven by the arrow buttons or by swiping
 * SrollObj. HelpIndex_ is the shared state, and every change goes through SetTag. SetTag moves the
 * Select marker, springs HelpPanel to that page and hides whichever arrow points past an end.
 * OnEnable gets the SpringPanel before Unity calls Start, so InitData's first SetTag can use it.
 * The close button plays its tween, and OnTweenEndCallBack then closes the help window.
 */
using UnityEngine;

public class CSystemHelpUIManager : CBaseWindow
{
    public GameObject LeftButton;

    public GameObject RightButton;

    public GameObject CloseButton;

    public UIPanel HelpPanel;

    public UIGrid HelpGrid;

    public UIGrid TagGrid;

    public GameObject Select;

    public GameObject SrollObj;

    private int HelpIndex_ = 0;

    private SpringPanel Springpanel_;

    private Vector2 CurDragPos_ = Vector2.zero;

    void OnEnable()
    {
        UIEventListener.Get(SrollObj).onDrag += OnDragHandleEvent;

        UIEventListener.Get(SrollObj).onPress += OnPressHandleEvent;

        UIEventListener.Get(CloseButton).onPress += OnPressHandleEvent;

        UIEventListener.Get(LeftButton).onClick += OnButtonClickCallBack;

        UIEventListener.Get(RightButton).onClick += OnButtonClickCallBack;

        UIEventListener.Get(CloseButton).onClick += OnButtonClickCallBack;

        // An existing SpringPanel is reused or one is added. SetTag needs it to be non-null.
        Springpanel_ = HelpPanel.gameObject.GetComponent<SpringPanel>();
        if (Springpanel_ == null)
        {
            Springpanel_ = HelpPanel.gameObject.AddComponent<SpringPanel>();
        }
        AnimationStart(true);
    }

    void OnDisable()
    {
        UIEventListener.Get(SrollObj).onDrag -= OnDragHandleEvent;

        UIEventListener.Get(SrollObj).onPress -= OnPressHandleEvent;

        UIEventListener.Get(CloseButton).onPress -= OnPressHandleEvent;

        UIEventListener.Get(LeftButton).onClick -= OnButtonClickCallBack;

        UIEventListener.Get(RightButton).onClick -= OnButtonClickCallBack;

        UIEventListener.Get(CloseButton).onClick -= OnButtonClickCallBack;
    }

    void Start()
    {
        // HelpPanel is drawn one depth above this window's own panel.
        HelpPanel.depth = gameObject.GetComponent<UIPanel>().depth + 1;
        // Start runs once per component, so the page resets to 0 on first show, not on later
        // re-enables.
        InitData();
    }

    //滑动处理
    private void OnDragHandleEvent(GameObject obj, Vector2 pos)
    {
        // Only the latest drag delta is kept. On release, the sign of its x decides the swipe
        // direction.
        CurDragPos_ = pos;
    }

    //按下处理
    private void OnPressHandleEvent(GameObject obj, bool press)
    {
        if (obj == SrollObj)
        {
            if (!press)
            {
                // A zero delta means no drag happened since the last release, such as a plain tap,
                // so the page stays put.
                if (CurDragPos_ == Vector2.zero)
                    return;
                // Dragging left (negative x) moves to the next page and dragging right moves back.
                // The index stays within 0..5.
                if (CurDragPos_.x < 0)
                {
                    if (HelpIndex_ < 5)
                    {
                        HelpIndex_++;
                        SetTag();
                    }
                }
                else if (CurDragPos_.x > 0)
                {
                    if (HelpIndex_ > 0)
                    {
                        HelpIndex_--;
                        SetTag();
                    }
                }
                // Clearing the delta ensures a later press without dragging does not repeat this
                // swipe.
                CurDragPos_ = Vector2.zero;
            }

        }
        else if (obj == CloseButton)
        {
            if (press)
            {
                // The close button grows to 1.1× while held and returns to normal on release.
                CloseButton.transform.localScale = Vector3.one * 1.1f;
            }
            else
            {
                CloseButton.transform.localScale = Vector3.one;
            }
        }
    }

    //按钮点击事件处理
    private void OnButtonClickCallBack(GameObject obj)
    {
        ISingleton<CAudioManager>.Instance().PlayAudio("button");
        if (obj == LeftButton)
        {
            if (HelpIndex_ > 0)
            {
                HelpIndex_--;
                SetTag();
            }
            
        }
        else if(obj == RightButton)
        {
            if (HelpIndex_ < 5)
            {
                HelpIndex_++;
                SetTag();
            }
        }
        else if (obj == CloseButton)
        {
            TweenEnd();
        }
        else if (obj == SrollObj)
        {
        }
    }

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_HELP_PANEL, true);
    }

    //初始化数据
    private void InitData()
    {
        HelpIndex_ = 0;
        SetTag();
    }

    //设置选择游标
    private void SetTag()
    {
        // The marker's x is the tag grid's x plus index × cellWidth. A grid at −100 with cellWidth
        // 40 and index 2 gives −20.
        Select.transform.localPosition = new Vector3(TagGrid.transform.localPosition.x + HelpIndex_ * TagGrid.cellWidth, 0, 0);
        // The target is −index × HelpGrid.cellWidth, so index 3 with cellWidth 800 gives −2400.
        // Enabling the SpringPanel starts the move toward it.
        Springpanel_.target = new Vector3(-HelpIndex_ * HelpGrid.cellWidth, 0, 0);
        Springpanel_.enabled = true;
        // The left arrow is hidden on page 0 and the right arrow on page 5, matching the bounds
        // checked by the click and swipe handlers.
        if (HelpIndex_ == 0)
        {
            LeftButton.SetActive(false);
        }
        else
        {
            LeftButton.SetActive(true);
        }
        if (HelpIndex_ == 5)
        {
            RightButton.SetActive(false);
        }
        else
        {
            RightButton.SetActive(true);
        }
    }
}
