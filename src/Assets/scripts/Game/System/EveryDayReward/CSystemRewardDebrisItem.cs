/*
 * One debris icon inside a reward row that the player can pick as the reward to claim. A pick is
 * stored in the data manager and broadcast. EN_UI_EVERYDAYREWARD_UPDATESTATE lets the other icons
 * of the same reward type clear their marks, and EN_UI_EVERYDAYREWARD_UPDATESELECT lets the owning
 * row enable its claim button.
 */
using UnityEngine;
using Calratec;

public class CSystemRewardDebrisItem: MonoBehaviour
{
    public UISprite Hero;
    public GameObject Selected;    //选中
    public GameObject UnSelect;    //未选中
	public UILabel NumberLabel_;

    private int HeroID_;
    private int RewardType;
    /// <summary>
    /// Count shown on every icon; the claim handler also grants 2 of the picked goods.
    /// </summary>
    private int ChipNum = 2;
	private bool IsSelect_;

    void OnEnable() 
	{
        Messenger.AddListener<int,int,bool>(SetDebrisUnSelect, EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESTATE);
        UIEventListener.Get(this.gameObject).onClick += OnButtonClick;
    }

    void OnDisable() 
	{
        Messenger.RemoveListener<int,int,bool>(SetDebrisUnSelect, EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESTATE);
		UIEventListener.Get(this.gameObject).onClick -= OnButtonClick;
    }

    public void InitData(int index, int id, bool isReceive)
    {
		IsSelect_ = false;
        RewardType = index;
		NumberLabel_.text = ChipNum.ToString();
        // Only ids above 400 set the icon and HeroID_; 405 shows "texture_goods_5_0", and any
        // other id leaves HeroID_ at its previous value.
        if (id > 400)
        {
            HeroID_ = id;
            Hero.spriteName = ("texture_goods_" + (HeroID_ % 400) + "_0");
        }

		// A true isReceive hides both marks; otherwise the unselected mark shows.
		if (isReceive) {
			Selected.SetActive (false);
			UnSelect.SetActive (false);
		} else {
			Selected.SetActive (false);
			UnSelect.SetActive (true);
		}
    }

	private void OnButtonClick(GameObject obj)
	{
		if (obj == this.gameObject)
		{
            if (!IsSelect_)
                SetDebrisSelect();           
		}
	}

	private void SetDebrisSelect()
	{
        // Picking needs the type to be claimable and not yet claimed.
        if (ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(RewardType) && !ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType))
        {
            Selected.SetActive(true);
			IsSelect_ = true;
            ISingleton<CSystemEveryDayRewardDataManager>.Instance().SetSelectReceive(RewardType, HeroID_);
            Messenger.Broadcast<int, int, bool>(EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESTATE, RewardType, HeroID_, false);
            Messenger.Broadcast(EUIEventType.EN_UI_EVERYDAYREWARD_UPDATESELECT, RewardType);
        }
	}

    private void SetDebrisUnSelect(int type, int id, bool isOneSelf)
    {
        // Messages for other reward types are ignored.
        if (type != RewardType)
            return;

        //自己才能设置自己状态,否则不会改变不同碎片状态
        //自己且已经领取过奖励改变，碎片状态
        if (isOneSelf)
        {
            if (HeroID_ == id && ISingleton<CSystemEveryDayRewardDataManager>.Instance().GetIsCompleted(RewardType))
            {
                IsSelect_ = false;
                Selected.SetActive(false);
                UnSelect.SetActive(false);
            }
        }
        //不同碎片且可领取奖励改变，碎片状态
        else
        {
            // When one icon is picked and the reward is still claimable, the other icons of that
            // type drop their marks.
            if (HeroID_ != id && ISingleton<CSystemEveryDayRewardDataManager>.Instance().IsCanReceive(RewardType))
            {
                IsSelect_ = false;
                Selected.SetActive(false);
                UnSelect.SetActive(false);
            }
        }
    }
}
