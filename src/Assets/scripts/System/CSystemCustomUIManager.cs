/*
 * A window that plays its opening animation on start; clicking its close button starts the closing
 * tween, and the window manager closes it once that tween ends.
 */
using UnityEngine;

public class CSystemCustomUIManager : CBaseWindow 
{

	public GameObject CloseButton_;



	void Start()
	{
		AnimationStart(false);
		UIEventListener.Get(CloseButton_).onClick       += OnButtonClickHandleEvent;
	}

	public override void OnTweenEndCallBack()
	{
		base.OnTweenEndCallBack();
		ISingleton<CUIWindowManager>.Instance().CloseWindow(windowID_, true);
	}

	void OnButtonClickHandleEvent(GameObject obj)
	{
		if(obj == CloseButton_)
		{
			TweenEnd();
		}
	}


	void OnDestroy()
	{
		UIEventListener.Get(CloseButton_).onClick       -= OnButtonClickHandleEvent;
	}
}
