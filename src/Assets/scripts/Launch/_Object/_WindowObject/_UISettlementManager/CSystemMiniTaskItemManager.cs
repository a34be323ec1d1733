/*
 * Drives one task row on the in-game task display. SetInfo stores the count, the maximum and the
 * remaining time, picks the icon by task type and shows the timer for timed types.
 * SetIsCompleteOrFail swaps the background sprite and the single visible state flag. SetInfo reads
 * that background sprite name, so after SetIsCompleteOrFail(2) a later SetInfo hides the timer
 * instead of updating it.
 */
using UnityEngine;
using Calratec;

public class CSystemMiniTaskItemManager : MonoBehaviour 
{
    public UISprite TitleIconSp_;
    public GameObject Tasktype_nature;
    public GameObject Tasktype_notower;
    public UILabel GoodsNumberLabel_;
    public UILabel TimeLabel_;
    public UISprite Bg_;
    public GameObject WinFlag_;
    public GameObject FailFlag_;
    public GameObject NormalFlag_;
    public GameObject EF_;
    private ETaskType TaskType_;
    /// <summary>
    /// Keeps the time exactly as passed to SetInfo, including negative values. ShowTime relies on
    /// this to hide the label.
    /// </summary>
    private float CurTime_;
	private float curnum_;
	private float maxNum;

    public void ShowTime()
    {
        // The label only becomes visible at 10 or below, and above 10 its visibility is left as it
        // was. Both checks run, so a value of 0 or less ends hidden. A value of 7.6 shows "8",
        // because the "0" format rounds.
        if (CurTime_ <= 10) 
        {
            TimeLabel_.gameObject.SetActive(true);
            TimeLabel_.text = CurTime_.ToString("0");
        }
        if (CurTime_ <= 0) 
        {
            TimeLabel_.gameObject.SetActive(false);
        }
    }

	public void ShowWinSceneTime()
	{
		// Rebuilds the count text from the stored float fields, for example 3 and 5 give "3/5".
		GoodsNumberLabel_.text = curnum_ + "/" + maxNum;
	}
            
    public void SetInfo(ETaskType type,int number,int maxnumber, int maxid, float time)
    {
        TaskType_ = type;
        Tasktype_nature.SetActive(false);
        Tasktype_notower.SetActive(false);
		maxNum = maxnumber;
		curnum_ = number;
		CurTime_ = time;
        GoodsNumberLabel_.text = number + "/" + maxnumber;
        // The clamp only affects the label text, not CurTime_. A time of -2 shows "0", but
        // ShowTime still sees -2 and hides the label.
        if (time < 0) 
        {
            time = 0;
        }
        TimeLabel_.text = time.ToString("0");
        // The tower-related types build the icon from maxid, so maxid 12 gives
        // "texture_goods_12_0". A type not listed keeps the previous icon.
        switch (type)
        {
            case ETaskType.EN_ENEMY_NUM:
                TitleIconSp_.spriteName = "texture_scenetask_enemy";
                break;
            case ETaskType.EN_HIDDEN_TOWER:
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Tasktype_nature.SetActive(true);
                break;
            case ETaskType.EN_MONEY_NUM:
                TitleIconSp_.spriteName = "texture_scenetask_getgold";
                break;
            case ETaskType.EN_NATURE_NUM:
                TitleIconSp_.spriteName = "texture_scenetask_nature";
                Tasktype_nature.SetActive(true);
                break;
            case ETaskType.EN_TOWER_LESS:
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Tasktype_notower.SetActive(true);
                break;
            case ETaskType.EN_TOWER_OVER:
                TitleIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                break;
            case ETaskType.EN_WIN_SCENE:
                TitleIconSp_.spriteName = "texture_scenetask_time";
                break;
            case ETaskType.EN_HIDDEN_GOODS:
                TitleIconSp_.spriteName = "texture_scenetask_addtime";
                break;

        }
        // This matches the background that SetIsCompleteOrFail sets for flag 2. Once the row is in
        // that state, its timer stays hidden.
        if (Bg_.spriteName == "texture_uigame_DoneBG")
        {
            TimeLabel_.gameObject.SetActive(false);
        }
        else
        {
            // Only these five types touch the timer. The others leave the label's visibility as it
            // was.
            if (TaskType_ == ETaskType.EN_NATURE_NUM || TaskType_ == ETaskType.EN_MONEY_NUM || TaskType_ == ETaskType.EN_HIDDEN_GOODS || TaskType_ == ETaskType.EN_HIDDEN_TOWER || TaskType_ == ETaskType.EN_WIN_SCENE)
            {
                ShowTime();
            }
			if( TaskType_ == ETaskType.EN_WIN_SCENE)
			{
				ShowWinSceneTime();
			}

           
        }
    }

    //flag:0代表失败，1代表正常变换中，2代表胜利
    public void SetIsCompleteOrFail(int flag)
    {
        // All three flags are cleared first, so exactly one is shown for 0, 1 or 2. Any other
        // value shows none and keeps the current background sprite.
        NormalFlag_.SetActive(false);
        WinFlag_.SetActive(false);
        FailFlag_.SetActive(false);
        switch (flag)
        {
            case 0:
                Bg_.spriteName = "texture_uigame_FailBG";
                FailFlag_.SetActive(true);
                break;
            case 1:
                Bg_.spriteName = "texture_uigame_default";
                NormalFlag_.SetActive(true);
                break;
            case 2:
                Bg_.spriteName = "texture_uigame_DoneBG";
                WinFlag_.SetActive(true);
                break;
        }
    }
}
