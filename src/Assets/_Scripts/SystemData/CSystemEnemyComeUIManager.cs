/*
 * Shows an enemy-arrival window while the game is paused. Enabling it sets the time scale to 0,
 * reads the enemy stored in CSystemEnemyComeDataManager and starts the open animation. The
 * animation callback shows the boss root for enemies with ID 300 or above. A click, or the boss
 * timer, runs TweenEnd, whose end callback closes the window. Disabling resumes the battle.
 */
using UnityEngine;
using Calratec;

public class CSystemEnemyComeUIManager : CBaseWindow
{
	public GameObject BossRoot_ = null;

	private CEnemyTemplete Enemy_= null;

	void OnEnable()
	{
        Time.timeScale = 0f;
        Enemy_ = CSystemEnemyComeDataManager.Instance().GetEnemyID();
        UIEventListener.Get(this.gameObject).onClick += new UIEventListener.VoidDelegate(OnButtonCallBack);
        AnimationStart(false);
	}

    public override void OnAnimationStartCallBack()
    {
        base.OnAnimationStartCallBack();
        SetInfo();
    }

	void OnDisable()
	{
		CSystemBattlenDataManager.Instance().ResumeGame();
        UIEventListener.Get(this.gameObject).onClick -= new UIEventListener.VoidDelegate(OnButtonCallBack);
	}

    public override void OnTweenEndCallBack()
    {
        base.OnTweenEndCallBack();
        CUIWindowManager.Instance().CloseWindow(windowID_);
    }

	void OnButtonCallBack(GameObject Obj)
	{
        CAudioManager.Instance().PlayAudio("button");
		if(Obj==this.gameObject)
		{
			TweenEnd();
		}
	}

	private void SetInfo()
	{
		if(Enemy_!= null && Enemy_.ID_ >= 300)
		{
			BossRoot_.SetActive(true);
            // From and to are both 1, so alpha never changes. The tween only serves as a 2-second
            // timer that calls ClosePanel.
            TweenAlpha twee = TweenAlpha.Begin(gameObject,2f,1);
            twee.from = 1f;
            twee.to = 1f;
			twee.eventReceiver = gameObject;
			twee.callWhenFinished = "ClosePanel";
			twee.PlayForward();
		}
	}

	private void ClosePanel()
	{
		TweenEnd();	
		CGlobleConfig.LookCamera.depth = 2;
	}
}
