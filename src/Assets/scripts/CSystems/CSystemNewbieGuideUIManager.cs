/*
 * Drives the newbie guide overlay: it waits for EN_UI_NEWBIEGUIDE_INIT, then steps through the
 * model's GuideNodeList one node per click, with game speed at zero while a guide shows. Each node
 * is looked up in the node config and shown either as a dialog (left or right speaker, or a text
 * prompt) or as an operation prompt with a gesture pointer. In both cases the targeted UI object
 * is cloned under Control at the same screen position. Clicks on the full-screen collider or a
 * Next button advance dialogs. A click on Control advances operations and rebroadcasts the
 * original object as EN_UI_NEWBIEGUIDE_CALLBACK. After the last node the model is saved as
 * complete, the overlay is hidden and game speed resumes.
 */
using Calratec;
using UnityEngine;

public class CSystemNewbieGuideUIManager : CBaseWindow
{
    public GameObject AllCollider;
    public GameObject Prompt;
    public UILabel PromptLabel;
    public GameObject Gesture;
    public GameObject Control;
    public UIPanel GesturePanel;

    public GameObject NextPrompt;

    public GameObject DialogLeft;
    public UILabel NameLeft;
    public UILabel DialogLabelLeft;
    public UISprite DialogNpcLeft;
    public GameObject NextLeft;
    public GameObject ArrowLeft;

    public GameObject DialogRight;
    public UILabel NameRight;
    public UILabel DialogLabelRight;
    public UISprite DialogNpcRight;
    public GameObject NextRight;
    public GameObject ArrowRight;

    
    /// <summary>
    /// Model currently being shown; set only by ReceiveGuideInit.
    /// </summary>
    CGuideModelData GuideModel_;
    /// <summary>
    /// Original registered object the current node points at; Obj_ holds its clone placed under
    /// Control.
    /// </summary>
    GameObject GuideObj_;
    GameObject Obj_;
    /// <summary>
    /// Position in GuideModel_.GuideNodeList of the node on screen; reset to 0 when a model starts
    /// or finishes.
    /// </summary>
    int index = 0;
    /// <summary>
    /// Collider on Control; its enabled flag decides whether clicks on the cloned target reach
    /// OnButtonClickCallBack.
    /// </summary>
    BoxCollider controlCol_;

    /// <summary>
    /// Handlers are added here and removed in OnDisable with the same delegates, so each enable and
    /// disable pair leaves no duplicate subscription.
    /// </summary>
    void OnEnable()
    {
        UIEventListener.Get(AllCollider).onClick += OnButtonClickCallBack;
        UIEventListener.Get(Control).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NextPrompt).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NextLeft).onClick += OnButtonClickCallBack;
        UIEventListener.Get(NextRight).onClick += OnButtonClickCallBack;

		Messenger.AddListener<CGuideModelData> (ReceiveGuideInit, EUIEventType.EN_UI_NEWBIEGUIDE_INIT);
    }

    void OnDisable()
    {
        UIEventListener.Get(AllCollider).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(Control).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NextPrompt).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NextLeft).onClick -= OnButtonClickCallBack;
        UIEventListener.Get(NextRight).onClick -= OnButtonClickCallBack;

		Messenger.RemoveListener<CGuideModelData> (ReceiveGuideInit, EUIEventType.EN_UI_NEWBIEGUIDE_INIT);
    }

    /// <summary>
    /// Every click plays the button sound first. Dialog-style clicks and Control clicks share the
    /// same advance logic, but only the Control branch broadcasts the callback, and only when a
    /// target object is set.
    /// </summary>
    void OnButtonClickCallBack(GameObject obj)
    {
		ISingleton<CAudioManager>.Instance().PlayAudio("button");
		if (obj == AllCollider || obj == NextPrompt || obj == NextLeft || obj == NextRight)
		{
			index ++;
			// Past the last node, index wraps to 0, completion is saved, the overlay is hidden and
			// speed resumes if a game is running. InitGuideNode below then relies on the model
			// reading as complete, so node 0 is not shown again.
			if (index >= GuideModel_.GuideNodeList.Count)
			{
				index = 0;
                ISingleton<CSystemNewbieGuideDataManager>.Instance().SaveGuideData(GuideModel_.ID);
				OnHideGuide ();
				if (ISingleton<CSystemNewbieGuideDataManager>.Instance ().IsStartGame ()) {
					ISingleton<CSystemNewbieGuideDataManager>.Instance ().ResumsGameSpeed ();
				}

				// Finishing guide 4 ends the current game, closes the active window and starts
				// loading the world panel.
				if(GuideModel_.ID == 4 && Calratec.CGameData.Instance ().GetNewbieGuideProgress ().GetNewbieGuideComplete (4))
				{
					ISingleton<CGameSceneControl>.Instance ().EndGame ();
					ISingleton<CUIWindowManager>.Instance ().CloseActiveWindow (true);

					ISingleton<CUIWindowManager>.Instance().DownLoadResources(1);
					ISingleton<CUIWindowManager>.Instance().DownloadUIResource(EUIWindowType.EN_UI_World, EUIWindowID.EN_UIWID_WORLD_PANEL, EUIWindowType.EN_UI_NULL, EUIWindowID.EN_UIWID_NULL, true, false);
				}
			}
			// The clone from the previous node is destroyed before the next node builds its own.
			if(Obj_ != null)
			{
				Destroy(Obj_);
			}
			InitGuideNode ();
		}
		else if (obj == Control && GuideObj_ != null)
		{
			index ++;
			if (index >= GuideModel_.GuideNodeList.Count)
			{
				index = 0;
                // Control's collider is turned off so a further click cannot advance a finished
                // model.
                controlCol_.enabled = false;
                ISingleton<CSystemNewbieGuideDataManager>.Instance().SaveGuideData(GuideModel_.ID);
				OnHideGuide ();
				if (ISingleton<CSystemNewbieGuideDataManager>.Instance ().IsStartGame ()) {
					ISingleton<CSystemNewbieGuideDataManager>.Instance ().ResumsGameSpeed ();
				}
			}
			if(Obj_ != null)
			{
				Destroy(Obj_);
			}
			// The original target, not the clone, is broadcast, so listeners can react as if the
			// real control had been pressed.
			Messenger.Broadcast<GameObject> (EUIEventType.EN_UI_NEWBIEGUIDE_CALLBACK, GuideObj_);
			InitGuideNode ();
		}
    }

	void Start () 
	{
        // Control draws one depth above this panel, and the gesture and both dialogs two above, so
        // speech and pointer sit over the cloned target. A collider is added to Control if it
        // lacks one, then everything stays hidden until a guide arrives.
        Control.GetComponent<UIPanel>().depth = this.gameObject.GetComponent<UIPanel>().depth + 1;
        GesturePanel.depth = this.gameObject.GetComponent<UIPanel>().depth + 2;
        DialogLeft.GetComponent<UIPanel>().depth = GesturePanel.depth;
        DialogRight.GetComponent<UIPanel>().depth = GesturePanel.depth;
        controlCol_ = Control.GetComponent<BoxCollider>();
        if (controlCol_ == null) {
            NGUITools.AddWidgetCollider(Control);
            controlCol_ = Control.GetComponent<BoxCollider>();
        }
        OnHideGuide();
    }
		
    void ReceiveGuideInit(CGuideModelData guideModel) {
        // Re-enables Control's collider, which OnHideGuide leaves disabled, then shows the first
        // node.
        controlCol_.enabled = true;
        GuideModel_ = guideModel;
        index = 0;
        InitGuideNode();
    }

    void InitGuideNode() 
    {
        // Shows nothing if there is no model, the list is empty, the index is past the end, or the
        // model is already saved as complete.
        if (GuideModel_ != null && GuideModel_.GuideNodeList.Count > 0 && index < GuideModel_.GuideNodeList.Count && !Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(GuideModel_.ID)) {
            // Speed is set to 0 only during a game that is not already stopped, so later nodes do
            // not set it again.
            if (ISingleton<CSystemNewbieGuideDataManager>.Instance().IsStartGame() && !ISingleton<CSystemNewbieGuideDataManager>.Instance().IsStopGame()) {
                ISingleton<CSystemNewbieGuideDataManager>.Instance().SetGameSpeed(0);
            }
            CGuideNodeData guideNode = ISingleton<CGuideNodeConfig>.Instance().GetGuideNodeDataByItemID(GuideModel_.GuideNodeList[index]);
            if (guideNode != null) {
                // Prompt nodes become dialogs and Operation nodes get the gesture pointer. Other
                // types show nothing but still run SpecialSetting.
                if (guideNode.Type == GuideNodeType.Prompt) {
                    OnShowDidlog(guideNode);
                }
                else if (guideNode.Type == GuideNodeType.Operation) {
                    OnShowPrompt(guideNode);
                }
                SpecialSetting();
            }
        }
    }

    /// <summary>
    /// Hides every overlay part and disables Control's collider; the clone under Control is not
    /// destroyed here.
    /// </summary>
    void OnHideGuide() {
        DialogLeft.SetActive(false);
        DialogRight.SetActive(false);
        Prompt.SetActive(false);
        Gesture.SetActive(false);
        AllCollider.SetActive(false);
        BeiYing_.SetActive(false);
        controlCol_.enabled = false;
    }

    void OnShowDidlog(CGuideNodeData guideNode) {
        // PromptDialog turns on the full-screen AllCollider and shows the arrow instead of Next,
        // so a click anywhere advances.
        if (guideNode.FrameType == GuideNodeFrameType.PromptDialog) {
            Prompt.SetActive(false);
            Gesture.SetActive(false);
            BeiYing_.SetActive(true);
            AllCollider.SetActive(true);
            if (guideNode.FramePosition == GuideNodeFramePosition.Left) {
                DialogLeft.SetActive(true);
                DialogRight.SetActive(false);
                ArrowLeft.SetActive(true);
                NextLeft.SetActive(false);
                NameLeft.text = guideNode.Name;
                DialogLabelLeft.text = guideNode.GuideText;
                // The portrait sprite name is the fixed prefix followed by the node's TowerID.
                DialogNpcLeft.spriteName = "texture_bustphoto_tower_" + guideNode.TowerID;
            }
            else if (guideNode.FramePosition == GuideNodeFramePosition.Right) {
                DialogLeft.SetActive(false);
                DialogRight.SetActive(true);
                ArrowRight.SetActive(true);
                NextRight.SetActive(false);
                NameRight.text = guideNode.Name;
                DialogLabelRight.text = guideNode.GuideText;
                DialogNpcRight.spriteName = "texture_bustphoto_tower_" + guideNode.TowerID;
            }
        }
        else if (guideNode.FrameType == GuideNodeFrameType.PromptDialog_Next) {
            Prompt.SetActive(false);
            Gesture.SetActive(false);
            BeiYing_.SetActive(true);
			AllCollider.SetActive(false);
            if (guideNode.FramePosition == GuideNodeFramePosition.Left)
            {
                DialogLeft.SetActive(true);
                DialogRight.SetActive(false);
                ArrowLeft.SetActive(false);
                NextLeft.SetActive(true);
                NameLeft.text = guideNode.Name;
                DialogLabelLeft.text = guideNode.GuideText;
                DialogNpcLeft.spriteName = "texture_bustphoto_tower_" + guideNode.TowerID;
            }
            else if (guideNode.FramePosition == GuideNodeFramePosition.Right)
            {
                DialogLeft.SetActive(false);
                DialogRight.SetActive(true);
                ArrowRight.SetActive(false);
                NextRight.SetActive(true);
                NameRight.text = guideNode.Name;
                DialogLabelRight.text = guideNode.GuideText;
                DialogNpcRight.spriteName = "texture_bustphoto_tower_" + guideNode.TowerID;
            }
        }
        else if (guideNode.FrameType == GuideNodeFrameType.OperationDialog_Next) {
            Prompt.SetActive(true);
            Gesture.SetActive(false);
            BeiYing_.SetActive(true);
            AllCollider.SetActive(false);
            DialogLeft.SetActive(false);
            DialogRight.SetActive(false);
            NextPrompt.SetActive(true);
            PromptLabel.text = guideNode.GuideText;
        }

        // The target is copied under Control at the original's world position and named after the
        // node's Control key. If no object is registered under that key, nothing is cloned.
        GuideObj_ = ISingleton<CSystemNewbieGuideDataManager>.Instance().GetGuideObj(guideNode.Control);
        if (guideNode != null && GuideObj_ != null) {
            Obj_ = (GameObject)GameObject.Instantiate(GuideObj_);
            Obj_.SetActive(true);
            Obj_.name = guideNode.Control;
            Obj_.transform.parent = Control.transform;
            Obj_.transform.transform.localScale = Vector3.one;
            Obj_.transform.position = GuideObj_.transform.position;
        }
    }

    /// <summary>
    /// Shows the gesture pointer. OperationDialog adds the text prompt box while OperationText
    /// hides it, though the label text is set either way.
    /// </summary>
    void OnShowPrompt(CGuideNodeData guideNode) {
        DialogLeft.SetActive(false);
        DialogRight.SetActive(false);
        Gesture.SetActive(true);
        AllCollider.SetActive(false);
        BeiYing_.SetActive(true);
        NextPrompt.SetActive(false);
        if (guideNode.FrameType == GuideNodeFrameType.OperationText) {
            Prompt.SetActive(false);
        }
        else if (guideNode.FrameType == GuideNodeFrameType.OperationDialog) {
            Prompt.SetActive(true);
        }
        PromptLabel.text = guideNode.GuideText;
        GuideObj_ = ISingleton<CSystemNewbieGuideDataManager>.Instance().GetGuideObj(guideNode.Control);
        if (guideNode != null && GuideObj_ != null) {
            // Position is set before reparenting, so the clone keeps its world position, and its
            // localPosition is then read in Control's space.
            Obj_ = (GameObject)GameObject.Instantiate(GuideObj_);
            Obj_.SetActive(true);
            Obj_.name = guideNode.Control;
            Obj_.transform.position = GuideObj_.transform.position;
            Obj_.transform.parent = Control.transform;
            Obj_.transform.transform.localScale = Vector3.one;
            Vector3 V = Obj_.transform.localPosition;
            // The pointer sits 40 right and 40 below the clone, e.g. a clone at (100, 50) puts it
            // at (140, 10).
            Gesture.transform.localPosition = new Vector3(V.x + 40, V.y - 40);

            // Only the first MonoBehaviour found is removed, and only when it is neither a
            // UIButton nor a UISprite.
            MonoBehaviour mo = Obj_.GetComponent<MonoBehaviour>();
            if (mo != null && !(mo is UIButton) && !(mo is UISprite)) {
                Destroy(mo);
            }

            // Control takes over the clone's BoxCollider center and size and the clone's own
            // collider is destroyed, so the click lands on Control and goes through
            // OnButtonClickCallBack.
            BoxCollider col = Obj_.GetComponent<BoxCollider>();
            if (col == null) {
                NGUITools.AddWidgetCollider(Control);
                controlCol_ = Control.GetComponent<BoxCollider>();
            }
            else {
                controlCol_.center = col.transform.localPosition;
                controlCol_.size = col.size;
                Destroy(col);
            }
        }
        else {
            // Without a registered target the whole overlay is hidden and Control's collider
            // disabled.
            OnHideGuide();
        }
    }   

    /// <summary>
    /// Runs extra scene actions for specific node IDs at the current index. The numbers passed to
    /// the object data manager are lookup indices used as they stand.
    /// </summary>
    void SpecialSetting() {
        if (index < GuideModel_.GuideNodeList.Count) {
            if (GuideModel_.GuideNodeList[index] == 101) {
                CCrystalAction skill = ISingleton<CObjectDataManager>.Instance().GetCrystalByIndex(80);
                if (skill != null) {
                    skill.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 105) {
                CCrystalAction skill = ISingleton<CObjectDataManager>.Instance().GetCrystalByIndex(80);
                if (skill != null) {
                    skill.ResumeLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 108 || GuideModel_.GuideNodeList[index] == 305) {
                CTowerAction tower = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(33);
                if (tower != null) {
                    tower.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 203) {
                // Node 203 reads the skill manager from the clone, so it needs Obj_ from the node
                // just shown; the energy value is truncated to int.
                CSystemGameSkillManager skill = Obj_.GetComponent<CSystemGameSkillManager>();
                if (skill != null) {
                    skill.ShowSkillNumSprite((int)(ISingleton<CGameSceneControl>.Instance().EnergyNumber_));
                }
            }
            if (GuideModel_.GuideNodeList[index] == 204)
            {
                CTowerAction tower = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(5);
                if (tower != null)
                {
                    tower.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 304) {
                // Node 304 hides the registered game_IconNumber object itself, not a clone.
                GameObject iconNumber = ISingleton<CSystemNewbieGuideDataManager>.Instance().GetGuideObj("game_IconNumber");
                if (iconNumber != null) {
                    iconNumber.SetActive(false);
                }
            }
            if (GuideModel_.GuideNodeList[index] == 701) {
                CTowerAction tower = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(30);
                if (tower != null) {
                    tower.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 704) {
                CTowerAction tower = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(20);
                if (tower != null) {
                    tower.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 706) {
                CTowerAction tower = ISingleton<CObjectDataManager>.Instance().GetActionByIndex(47);
                if (tower != null) {
                    tower.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 1204) {
                CNatureAction tower = ISingleton<CObjectDataManager>.Instance().GetNatureActionByStatus(46);
                if (tower != null) {
                    tower.ReadSkillToSetLayer();
                }
            }
            if (GuideModel_.GuideNodeList[index] == 1907) {
                // Node 1907 asks the UI to show the recharge window.
                Messenger.Broadcast(EUIEventType.EN_UI_RECHARGE_SHOW);
            }
            if (GuideModel_.GuideNodeList[index] == 2604) {
                // Node 2604 nudges the clone by (30, 60), repeats the collider handling with the
                // shifted clone, then moves the pointer by (30, 30).
                Obj_.transform.localPosition = Obj_.transform.localPosition + new Vector3(30,60,0);
                BoxCollider col = Obj_.GetComponent<BoxCollider>();
                if (col == null) {
                    NGUITools.AddWidgetCollider(Control);
                    controlCol_ = Control.GetComponent<BoxCollider>();
                }
                else {
                    controlCol_.center = col.transform.localPosition;
                    controlCol_.size = col.size;
                    Destroy(col);
                }

                Gesture.transform.localPosition = Gesture.transform.localPosition + new Vector3(30, 30, 0);
            }
        }
    }
}
