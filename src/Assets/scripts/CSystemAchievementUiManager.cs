/*
 * Drives the achievement window. On each enable it rebuilds the achievement data, clones GridItem
 * once per achievement into five category grids, fills the count labels and tip badges, and opens
 * one category tab. The five tab buttons share one selection state (LastButton, LastGrid,
 * LastName_): ButtonHover writes it, and ButtonNormal reads it back to deselect the previous tab.
 * Completion events that arrive through Messenger refresh one category's items and counters.
 * Closing starts the window's exit tween, after which OnTweenEndCallBack closes the window and
 * destroys the data manager singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using Calratec;

/// <summary>
/// Buttons, grids, item lists and child sprite names come in five parallel sets: summoner, game,
/// level, treasure and special. They must stay matched by category, because every handler pairs a
/// button with its grid, its child sprite name and its list.
/// </summary>
public class CSystemAchievementUiManager : CBaseWindow
{
    public GameObject SummonerButton;
    public GameObject GameButton;
    public GameObject LevelButton;
    public GameObject TreasureButton;
    public GameObject SpecialButton;
    public GameObject CloseButton;

    public UILabel AllNumberLabel;

    public GameObject SummonerGrid;
    public GameObject GameGrid;
    public GameObject LevelGrid;
    public GameObject TreasureGrid;
    public GameObject SpecialGrid;

    /// <summary>
    /// Each list holds item managers in the same order as the sorted model list given to
    /// InitializeList, because UpdataGridItem pairs the two by index.
    /// </summary>
    public List<CSystemAchievementGridItemManager> SummonerItemList;
    public List<CSystemAchievementGridItemManager> GameItemList;
    public List<CSystemAchievementGridItemManager> LevelItemList;
    public List<CSystemAchievementGridItemManager> TreasureItemList;
    public List<CSystemAchievementGridItemManager> SpecialItemList;

    /// <summary>
    /// Badge objects indexed like FinishAchievementCount. Entry i is shown with that count only
    /// when the count is above zero.
    /// </summary>
    public List<GameObject> TipsList;

    /// <summary>
    /// Template cloned once per achievement. Its local position and scale are copied onto each
    /// clone after the clone is reparented.
    /// </summary>
    public GameObject GridItem;

	public GameObject ScrollPanel;
	/// <summary>
	/// Fetched or added in OnEnable before any tab is selected, because ButtonHover and
	/// ButtonNormal use it to spring the scroll panel back to the origin.
	/// </summary>
	private SpringPanel SpringPanel_;

    /// <summary>
    /// Stays at -1 until the first category that holds a SortFlag 0 achievement sets it to that
    /// achievement's Type.
    /// </summary>
    private int ButtonFlag = -1;

    /// <summary>
    /// Selection state written only by ButtonHover. The click handlers call LastButton.Equals, so
    /// SetButtonHove must have run before any click arrives.
    /// </summary>
    private GameObject  LastButton;
	private GameObject LastGrid;
	private  string LastName_;

	/// <summary>
	/// InitializeList leaves UIgrid_ on the last grid it built. OnAnimationStartCallBack overwrites
	/// both fields with the selected grid and that grid's first child.
	/// </summary>
	UIGrid UIgrid_;
	Transform GridFirstChild_;

    /// <summary>
    /// Runs after the window's tween ends. It closes the window through the window manager and
    /// destroys the achievement data singleton, and OnEnable calls InitData again before it reads
    /// any list.
    /// </summary>
    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        ISingleton<CUIWindowManager>.Instance().CloseWindow(EUIWindowID.EN_UIWID_ACHIEVEMENT_PANEL, true);
        ISingleton<CSystemAchievementDataManager>.Destroy();
    }

    void OnEnable()
    {
        // The newbie-guide callback is routed to OnCloseButtonClick, which acts only when the
        // object passed in is CloseButton.
        Messenger.AddListener<int>(new Callback<int>(UpdataGridItemUIByComplete), new System.Enum[] { ESystemEventType.EN_UPDATA_CHIVEVMENT_GRIDITEM });
        Messenger.AddListener<GameObject>(new Callback<GameObject>(OnCloseButtonClick), new System.Enum[] { EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK });
        // OnDisable removes each handler with a new delegate for the same method. Delegates
        // compare equal by target and method, so each enable/disable cycle adds and removes one
        // click subscription.
        UIEventListener.Get(SummonerButton).onClick += new UIEventListener.VoidDelegate(OnSummonerClick);
        UIEventListener.Get(GameButton).onClick += new UIEventListener.VoidDelegate(OnGameClick);
        UIEventListener.Get(LevelButton).onClick += new UIEventListener.VoidDelegate(OnLevelClick);
        UIEventListener.Get(TreasureButton).onClick += new UIEventListener.VoidDelegate(OnTreasureClick);
        UIEventListener.Get(SpecialButton).onClick += new UIEventListener.VoidDelegate(OnSpecialClick);
        UIEventListener.Get(CloseButton).onClick += new UIEventListener.VoidDelegate(OnCloseButtonClick);

        AnimationStart(false);
		// SpringPanel_ must exist before SetButtonHove runs, because the ButtonHover call it makes
		// drives this component.
		SpringPanel_ = ScrollPanel.GetComponent<SpringPanel>();
		if (SpringPanel_ == null)
		{
			SpringPanel_ = ScrollPanel.AddComponent<SpringPanel>();
		}

        // Reset so that InitializeList picks the default tab again from current data on every
        // enable.
        ButtonFlag = -1;

        // Data is initialised before any list is read. The five InitializeList calls run in tab
        // order, so the first category holding a SortFlag 0 achievement decides the default tab.
        ISingleton<CSystemAchievementDataManager>.Instance().InitData();

        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().SummonerList, SummonerGrid, SummonerItemList);
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().GameList, GameGrid, GameItemList);
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().LevelList, LevelGrid, LevelItemList);
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().TreasureList, TreasureGrid, TreasureItemList);
        InitializeList(ISingleton<CSystemAchievementDataManager>.Instance().SpecialList, SpecialGrid, SpecialItemList);
        // Labels and badges are filled after the grids are built. The tab is selected last because
        // it depends on ButtonFlag.
        InitializeData();
        SetButtonHove();
    }


    void OnDisable()
    {
        Messenger.RemoveListener<int>(new Callback<int>(UpdataGridItemUIByComplete), new System.Enum[] { ESystemEventType.EN_UPDATA_CHIVEVMENT_GRIDITEM });
        Messenger.RemoveListener<GameObject>(new Callback<GameObject>(OnCloseButtonClick), new System.Enum[] { EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK });
        UIEventListener.Get(SummonerButton).onClick -= new UIEventListener.VoidDelegate(OnSummonerClick);
        UIEventListener.Get(GameButton).onClick -= new UIEventListener.VoidDelegate(OnGameClick);
        UIEventListener.Get(LevelButton).onClick -= new UIEventListener.VoidDelegate(OnLevelClick);
        UIEventListener.Get(TreasureButton).onClick -= new UIEventListener.VoidDelegate(OnTreasureClick);
        UIEventListener.Get(SpecialButton).onClick -= new UIEventListener.VoidDelegate(OnSpecialClick);
        UIEventListener.Get(CloseButton).onClick -= new UIEventListener.VoidDelegate(OnCloseButtonClick);
    }

	/// <summary>
	/// While the newbie guide is unfinished, this registers guide targets. The first is the first
	/// item's StatusList[1] in the selected grid, added under "Achievement_GameButton" only when it
	/// is active; the second is the close button. LastGrid comes from SetButtonHove in OnEnable.
	/// </summary>
	public override void OnAnimationStartCallBack ()
	{
		base.OnAnimationStartCallBack ();

		if (CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide == false)
		{
			UIgrid_ = LastGrid.GetComponent<UIGrid>();
			if (UIgrid_ != null)
			{
				GridFirstChild_ = UIgrid_.GetChild(0);
				if (GridFirstChild_ != null)
				{
					CSystemAchievementGridItemManager GridManager = GridFirstChild_.gameObject.GetComponent<CSystemAchievementGridItemManager>();
					if (GridManager != null && GridManager.StatusList[1].activeSelf == true)
					{
						ISingleton<CUIWindowManager>.Instance().AddGuideObj("Achievement_GameButton", GridManager.StatusList[1]);
					}
				}
			}
			ISingleton<CUIWindowManager>.Instance().AddGuideObj("Achievement_CloseButton", CloseButton);
		}
	}

	void Start()
	{
		// Keeps the scroll panel two depth levels above the window panel; for example, a window
		// depth of 10 gives a scroll depth of 12.
		ScrollPanel.GetComponent<UIPanel>().depth = (gameObject.GetComponent<UIPanel>().depth + 2);
	}

    /// <summary>
    /// Opens the tab chosen by ButtonFlag: 1 summoner, 2 game, 3 level, 4 treasure, 5 special. A
    /// value of -1 (no SortFlag 0 achievement found) or any other value falls back to summoner.
    /// </summary>
    private void SetButtonHove()
    {
        if (ButtonFlag == 1)
        {
            ButtonHover(SummonerButton, SummonerGrid, "summoner");
        }
        else if (ButtonFlag == 2)
        {
            ButtonHover(GameButton, GameGrid, "game");
        }
        else if (ButtonFlag == 3)
        {
            ButtonHover(LevelButton, LevelGrid, "level");
        }
        else if (ButtonFlag == 4)
        {
            ButtonHover(TreasureButton, TreasureGrid, "treasure");
        }
        else if (ButtonFlag == 5)
        {
            ButtonHover(SpecialButton, SpecialGrid, "special");
        }
        else
        {
            ButtonHover(SummonerButton, SummonerGrid, "summoner");
        }
    }

    /// <summary>
    /// 召唤师按钮点击
    /// </summary>
    /// <param name="obj"></param>
    private void OnSummonerClick(GameObject obj)
    {
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		// Clicking the current tab only plays the sound. Otherwise the previous tab is reset
		// before this one is selected, which also keeps the "_pressed" suffix from being appended
		// twice.
		if ( LastButton.Equals(obj) == false )
		{
			ButtonNormal(LastButton, LastGrid, LastName_);
			ButtonHover(obj, SummonerGrid, "summoner");
		}
    }

    /// <summary>
    /// 游戏按钮点击
    /// </summary>
    /// <param name="obj"></param>
    private void OnGameClick(GameObject obj)
    {
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		if ( LastButton.Equals(obj) == false )
		{
			ButtonNormal(LastButton, LastGrid, LastName_);
			ButtonHover(obj, GameGrid, "game");
		}
    }

    /// <summary>
    /// 等级按钮点击
    /// </summary>
    /// <param name="obj"></param>
    private void OnLevelClick(GameObject obj)
    {
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		if (LastButton.Equals(obj) == false)
		{
			ButtonNormal(LastButton, LastGrid, LastName_);
			ButtonHover(obj, LevelGrid, "level");
		}
    }

    /// <summary>
    /// 宝物按钮点击
    /// </summary>
    /// <param name="obj"></param>
    private void OnTreasureClick(GameObject obj)
    {
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		if (LastButton.Equals(obj) == false)
		{
			ButtonNormal(LastButton, LastGrid, LastName_);
			ButtonHover(obj, TreasureGrid, "treasure");
		}
    }

    /// <summary>
    /// 其他按钮点击
    /// </summary>
    /// <param name="obj"></param>
    private void OnSpecialClick(GameObject obj)
    {
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		if (LastButton.Equals(obj) == false)
		{
			ButtonNormal(LastButton, LastGrid, LastName_);
			ButtonHover(obj, SpecialGrid, "special");
		}
    }

    /// <summary>
    /// 设置按钮组hove类型
    /// </summary>
    /// <param name="button"></param>
    /// <param name="grid"></param>
    /// <param name="name"></param>
	private void ButtonHover(GameObject button, GameObject grid, string name)
	{
        // Sets the pressed button sprite and appends "_pressed" to the sprite of the child named
        // by name, so "x" becomes "x_pressed". It then records this tab as current, shows its grid
        // at y 135 and lets the spring panel move the scroll view back to zero.
        if (button != null && grid != null)
        {
            button.GetComponent<UISprite>().spriteName = "textrue_achievement_button_pressed";
            button.transform.FindChild(name).GetComponent<UISprite>().spriteName += "_pressed";
            LastButton = button;
            LastGrid = grid;
			LastName_ = name;
            grid.SetActive(true);
			grid.transform.localPosition = new Vector3(0, 135, 0);
            SpringPanel_.target = Vector3.zero;
            SpringPanel_.enabled = true;
        }
	}


    /// <summary>
    /// 按钮恢复常态
    /// </summary>
    /// <param name="button"></param>
    /// <param name="grid"></param>
    /// <param name="name"></param>
	private void ButtonNormal(GameObject button, GameObject grid, string name)
	{
        // Reverses ButtonHover: it restores the normal sprite, strips every "_pressed" from the
        // child sprite name, hides the grid and resets the grid and scroll positions. LastButton
        // is not cleared; the following ButtonHover overwrites it.
        if (button != null && grid != null)
        {
            button.GetComponent<UISprite>().spriteName = "textrue_achievement_button_normal";
            button.transform.FindChild(name).GetComponent<UISprite>().spriteName = button.transform.FindChild(name).GetComponent<UISprite>().spriteName.Replace("_pressed", string.Empty);

            grid.SetActive(false);
            grid.transform.localPosition = new Vector3(0, 135, 0);
            SpringPanel_.target = Vector3.zero;
            SpringPanel_.enabled = true;
        }
	}


    /// <summary>
    /// 创建GridItem
    /// </summary>
    /// <param name="list"></param>
    /// <param name="grid"></param>
    /// <param name="itemList"></param>
    private void InitializeList(List<CAchievementModelData> list, GameObject grid, List<CSystemAchievementGridItemManager> itemList)
    {
        // Skips the category entirely if its model list, its grid or the GridItem template is
        // missing, and the item list is left untouched.
        if (list != null && grid != null && GridItem != null)
        {
            //根据是否完成给成就排序
            list = SetAchievementSortFlatg(list);
            //设置默认选中的页
            if (ButtonFlag < 0)
            {
                // Only the first category with a SortFlag 0 entry sets the flag. Later calls find
                // it non-negative and leave it alone.
                ButtonFlag = GetButtonFlag(list);
            }
            //复位GridItem位置
            grid.transform.localPosition = new Vector3(0, 135, 0);
            for (int i = 0; i < list.Count; i++)
            {
                GameObject tmpItem = Instantiate(GridItem) as GameObject;
                if (tmpItem != null)
                {
                    CSystemAchievementGridItemManager ItemManger = tmpItem.GetComponent<CSystemAchievementGridItemManager>();
                    // Each manager is appended at the same position as its model entry, so that
                    // UpdataGridItem can pair the two by index.
                    if (!itemList.Contains(ItemManger))
                    {
                        itemList.Add(ItemManger);
                    }
                    ItemManger.SetInformation(list[i]);
                    Vector3 vec = GridItem.transform.localPosition;
                    Vector3 sca = GridItem.transform.localScale;
                    // The clone's name is built from SortFlag, Kind and Level. For example,
                    // SortFlag 0, Kind 3 and Level 2 give (0+1)*1000 + 30 + 2 = 1032. Names
                    // therefore group by SortFlag first: 1xxx for complete without IsGetDiamond,
                    // 2xxx for incomplete, 3xxx for complete with IsGetDiamond.
                    tmpItem.name = ((list[i].SortFlag + 1) * 1000 + list[i].Kind * 10 + list[i].Level).ToString();
                    // Parenting happens before the scale and position are copied, so the copied
                    // values apply locally to the grid.
                    tmpItem.transform.parent = grid.transform;
                    tmpItem.transform.localScale = sca;
                    tmpItem.transform.localPosition = vec;
                    tmpItem.SetActive(true);
                }
            }
            // Requests a layout pass so the grid arranges the new children.
            grid.GetComponent<UIGrid>().repositionNow = true;

			UIgrid_ = grid.GetComponent<UIGrid>();
			UIgrid_.repositionNow = true;


        }

    }

    /// <summary>
    /// 给成就标记排序
    /// </summary>
    /// <param name="list"></param>
    private List<CAchievementModelData> SetAchievementSortFlatg(List<CAchievementModelData> list)
    {
        
        // Writes SortFlag on the model objects in place, looking up each ID in AchievementList_.
        // Complete with IsGetDiamond gives 2, complete without it gives 0, and not complete gives
        // 1. The same list instance is returned, so the data manager's lists carry the flags as
        // well.
        for (int i = 0; i < list.Count;i++ )
        {
            CAchievementCompleteData CompleteData = ISingleton<CSystemAchievementDataManager>.Instance().AchievementList_[list[i].ID];
            if (CompleteData.IsComplete)
            {
                if (CompleteData.IsGetDiamond)
                {
                    list[i].SortFlag = 2;
                }
                else
                {
                    list[i].SortFlag = 0;
                }
            }
            else
            {
                list[i].SortFlag = 1;
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the Type of the first entry with SortFlag 0, or -1 when there is none. For example,
    /// flags [1, 0, 2] return the second entry's Type.
    /// </summary>
    private int GetButtonFlag(List<CAchievementModelData> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].SortFlag == 0)
            {
                return list[i].Type;
            }
        }
        return -1;
    }

    /// <summary>
    /// Shared by the close button click and the newbie-guide callback; any object other than
    /// CloseButton is ignored. TweenEnd starts the window's exit tween.
    /// </summary>
    private void OnCloseButtonClick(GameObject obj)
    {
        if (obj == CloseButton)
        {
            this.TweenEnd();
        }
    }

    /// <summary>
    /// Writes the overall label from GetAllCount and GetAllNumber, so 12 and 40 give "12/40". It
    /// then writes each tab's left count label and its "/total" right label, and finally the tip
    /// badges.
    /// </summary>
    private void InitializeData()
    {
        string acheiveningnumber, allnumber;

        int ach_number = ISingleton<CSystemAchievementDataManager>.Instance().GetAllCount();

        acheiveningnumber = ach_number.ToString();
        int all_number = ISingleton<CSystemAchievementDataManager>.Instance().GetAllNumber();
        allnumber = all_number.ToString();
        AllNumberLabel.text = acheiveningnumber.ToString() + "/" + allnumber.ToString();

        UILabel mSummonerLeftLabel = SummonerButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel mSummonerRightLabel = SummonerButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (mSummonerLeftLabel != null && mSummonerRightLabel != null)
        {
            mSummonerLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().SummonerCount.ToString();
            mSummonerRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetSummonerAllNumber().ToString();
        }

        UILabel mGameLeftLabel = GameButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel mGameRightLabel = GameButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (mGameLeftLabel != null && mGameRightLabel != null)
        {
            mGameLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().GameCount.ToString();
            mGameRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetGameAllNumber().ToString();
        }

        UILabel mLevelLeftLabel = LevelButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel mLevelRightLabel = LevelButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (mLevelLeftLabel != null && mLevelRightLabel != null)
        {
            mLevelLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().LevelCount.ToString();
            mLevelRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetLevelAllNumber().ToString();
        }

        UILabel mTreasureLeftLabel = TreasureButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel mTreasureRightLabel = TreasureButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (mTreasureLeftLabel != null && mTreasureRightLabel != null)
        {
            mTreasureLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().TreasureCount.ToString();
            mTreasureRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetTreasureAllNumber().ToString();
        }

        UILabel mSpecialLeftLabel = SpecialButton.transform.FindChild("Label_Left").GetComponent<UILabel>();
        UILabel mSpecialRightLabel = SpecialButton.transform.FindChild("Label_Right").GetComponent<UILabel>();
        if (mSpecialLeftLabel != null && mSpecialRightLabel != null)
        {
            mSpecialLeftLabel.text = ISingleton<CSystemAchievementDataManager>.Instance().SpecialCount.ToString();
            mSpecialRightLabel.text = "/" + ISingleton<CSystemAchievementDataManager>.Instance().GetSpecialAllNumber().ToString();
        }

        //成就按钮上的提示数字修改
        for (int i = 0; i < TipsList.Count; i++)
        {
            // TipsList[i] pairs with FinishAchievementCount[i]. UpdataGridItemUIByComplete uses
            // index 0 for summoner through index 4 for special.
            int num = ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[i];
            if (num > 0)
            {
                TipsList[i].SetActive(true);
                TipsList[i].transform.FindChild("Label").GetComponent<UILabel>().text =  ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[i].ToString();
            }
            else
            {
                // A count of zero or below is stored back as 0, and its badge is hidden.
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[i] = 0;
                TipsList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 成就完成时
    /// </summary>
    /// <param name="type"></param>
    private void UpdataGridItemUIByComplete(int type)
    {
        // Handles EN_UPDATA_CHIVEVMENT_GRIDITEM. Type 1 to 5 selects summoner, game, level,
        // treasure or special. It requests a relayout, zeroes that category's count and
        // FinishAchievementCount[type - 1], and reapplies data to its items. Any other type only
        // redraws the labels.
        switch (type)
        {
            case 1:
                SummonerGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().SummonerCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[0] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().SummonerList, SummonerItemList);
                break;
            case 2:
                GameGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().GameCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[1] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().GameList, GameItemList);
                break;
            case 3:
                LevelGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().LevelCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[2] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().LevelList, LevelItemList);
                break;
            case 4:
                TreasureGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().TreasureCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[3] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().TreasureList, TreasureItemList);
                break;
            case 5:
                SpecialGrid.GetComponent<UIGrid>().repositionNow = true;
                ISingleton<CSystemAchievementDataManager>.Instance().SpecialCount = 0;
                ISingleton<CSystemAchievementDataManager>.Instance().FinishAchievementCount[4] = 0;
                UpdataGridItem(ISingleton<CSystemAchievementDataManager>.Instance().SpecialList, SpecialItemList);
                break;
        }
        // Redraws all counters and badges from the values just zeroed, so a category's left label
        // then reads "0".
        InitializeData();
    }

    /// <summary>
    /// 按成就完成数刷新成就状态
    /// </summary>
    /// <param name="list"></param>
    /// <param name="gridItem"></param>
    private void UpdataGridItem(List<CAchievementModelData> list, List<CSystemAchievementGridItemManager> gridItem)
    {
        // Reapplies model data to the existing items by position. It needs gridItem to hold at
        // least list.Count entries, in the order InitializeList built them. Items are neither
        // re-sorted nor renamed here.
        for (int i = 0; i < list.Count; i++)
        {
            if (gridItem[i] != null)
            {
                gridItem[i].SetInformation(list[i]);
            }
            
        }
    }
}
