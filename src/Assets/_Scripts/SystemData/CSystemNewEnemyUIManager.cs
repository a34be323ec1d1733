/*
 * Shows an information card for the enemy stored in CSystemEnemyComeDataManager while the game is
 * paused. Enabling it sets the time scale to 0 and fills in name, element, skill text and a scaled
 * model instance. The model's "run" clip is driven by real time, so it moves despite the pause.
 * The close button runs TweenEnd, whose end callback closes the window. Disabling resumes the game
 * and destroys the model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Calratec;

public class CSystemNewEnemyUIManager : CBaseWindow
{
	public GameObject CloseButton = null;
	public UILabel Name_ = null;
	public UILabel Property_ = null;
	public UILabel Skill_ = null;

	private CEnemyTemplete Enemy_ = null;
	private GameObject EnemyObj_ = null;
	private Animation Animation_ = null;

	void OnEnable()
	{
		Enemy_ = CSystemEnemyComeDataManager.Instance().GetEnemyID();
		UIEventListener.Get(CloseButton).onClick += new UIEventListener.VoidDelegate(OnButtonCallBack);
		Time.timeScale = 0f;
		SetInfo();
		AnimationStart(false);
	}

	void OnDisable()
	{
		CSystemBattlenDataManager.Instance().ResumeGame();
		UIEventListener.Get(CloseButton).onClick -= new UIEventListener.VoidDelegate(OnButtonCallBack);
		if(EnemyObj_!=null)
		{
			Destroy(EnemyObj_);
		}
	}

	public override void OnTweenEndCallBack()
	{
		base.OnTweenEndCallBack();
		CUIWindowManager.Instance().CloseWindow(windowID_);
	}

	void OnButtonCallBack(GameObject Obj)
	{
		CAudioManager.Instance().PlayAudio("button");
		if(Obj == CloseButton)
		{
			TweenEnd();
		}
	}
	
	private void SetInfo()
	{	
		Name_.text = Enemy_.StrName_;
		// Attributes not listed here leave Property_ with its previous text.
		switch(Enemy_.Attribute_)
		{
			case EDefenseAttribute.EN_ATTRIBUTE_HUO:
				Property_.text = "火";
				break;
			case EDefenseAttribute.EN_ATTRIBUTE_JIN:
				Property_.text = "金";
				break;
			case EDefenseAttribute.EN_ATTRIBUTE_MU:
				Property_.text = "木";
				break;
			case EDefenseAttribute.EN_ATTRIBUTE_SHUI:
				Property_.text = "水";
				break;
			case EDefenseAttribute.EN_ATTRIBUTE_TU:
				Property_.text = "土";
				break;
			case EDefenseAttribute.EN_ATTRIBUTE_YAO:
				Property_.text = "妖";
				break;
		}
		// The skill name is wrapped in an NGUI colour tag, and the description follows uncoloured.
		Skill_.text = "[e9de5c]"+Enemy_.SkillName_+"：[-]"+Enemy_.StrDesc_;
		EnemyObj_ = Instantiate(CSceneResourceDataManager.Instance().GetAssetBundleObj(Enemy_.SkinName_)) as GameObject;
		SetObjSkillLayer(EnemyObj_.transform,LayerMask.NameToLayer("layer_look"));
		EnemyObj_.transform.parent = this.transform;
		EnemyObj_.transform.position = new Vector3(-800,-540,0);
		EnemyObj_.transform.localScale = Vector3.one*500;
		// The instance needs a "Model" child; otherwise FindChild returns null and GetComponent
		// throws.
		Animation_ = EnemyObj_.transform.FindChild("Model").GetComponent<Animation>();
		if(Animation_!=null && Animation_["run"] !=null)
		{
			StartCoroutine(Play("run"));
		}
	}

	private void SetObjSkillLayer(Transform parent,int layer)
	{
		for(int i= 0;i<parent.childCount;i++)
		{
			Transform child = parent.GetChild(i);
			child.gameObject.layer = layer;
			SetObjSkillLayer(child,layer);
		}
	}

	/// <summary>
	/// Drives the clip from realtimeSinceStartup and samples it each frame, so it plays at time
	/// scale 0. For example, with a 1.2-second clip, 0.6 real seconds gives normalizedTime 0.5. A
	/// looping clip restarts from 0, and any other clip stops at its end.
	/// </summary>
	private IEnumerator Play(string clipName)
	{
		AnimationState _currState = Animation_[clipName];
		bool isPlaying = true;
		float _progressTime = 0.0f;
		float _timeAtLastFrame = 0.0f;
		float _timeAtCurrentFrame = 0.0f;
		float deltaTime = 0.0f;

		Animation_.Play(clipName);

		_timeAtLastFrame = Time.realtimeSinceStartup;
	
		while(isPlaying)
		{
			_timeAtCurrentFrame = Time.realtimeSinceStartup;
			deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
			_timeAtLastFrame = _timeAtCurrentFrame;
		
			_progressTime += deltaTime;

			_currState.normalizedTime = _progressTime / _currState.length;
			Animation_.Sample();
		
			if(_progressTime >= _currState.length)
			{
				if(_currState.wrapMode != WrapMode.Loop)
				{
					isPlaying = false;
				}
				else
				{
					_progressTime = 0.0f;
				}
			}
			yield return new WaitForEndOfFrame();
		}
		yield return null;
	}
	
}
