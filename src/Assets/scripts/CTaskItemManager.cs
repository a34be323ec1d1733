/*
 * Fills one task row with its description, a completed or uncompleted state and an icon chosen by
 * task type. SetTaskInfo first hides both marker objects, so the switch below decides which one,
 * if any, is shown.
 */
using UnityEngine;
using Calratec;

public class CTaskItemManager : MonoBehaviour {

	public UISprite TaskIcon_;
	public GameObject task_nature;
	public GameObject task_tower;
	
	public UILabel Desc;
	
	public GameObject Complete;
	public GameObject UnComplete;
	public UILabel Diamond;

	public CTaskItemManager () {}

	public void SetTaskInfo (string desc, ETaskType type, int diamond, int maxid, bool iscomplete) {	
		task_nature.SetActive(false);
		task_tower.SetActive(false);
		Desc.text = desc;
		// The diamond reward text is set only for uncompleted tasks; a completed row keeps
		// whatever the label already held.
		if (iscomplete == false) {
			Complete.SetActive(false);
			UnComplete.SetActive(true);
			Diamond.text = diamond.ToString();
		} else {
			Complete.SetActive(true);
			UnComplete.SetActive(false);
		}
		switch (type) {
		case ETaskType.EN_ENEMY_NUM:
			TaskIcon_.spriteName = "texture_scenetask_enemy";
			break;
		case ETaskType.EN_HIDDEN_TOWER:
			// Tower-based task icons come from maxid; for example, maxid 305 gives
			// "texture_goods_305_0".
			TaskIcon_.spriteName = "texture_goods_" + maxid + "_0";
			task_nature.SetActive(true);
			break;
		case ETaskType.EN_MONEY_NUM:
			TaskIcon_.spriteName = "texture_scenetask_getgold";
			break;
		case ETaskType.EN_NATURE_NUM:
			TaskIcon_.spriteName = "texture_scenetask_nature";
			task_nature.SetActive(true);
			break;
		case ETaskType.EN_TOWER_LESS:
			TaskIcon_.spriteName = "texture_goods_" + maxid + "_0";
			task_tower.SetActive(true);
			break;
		case ETaskType.EN_TOWER_OVER:
			TaskIcon_.spriteName = "texture_goods_" + maxid + "_0";
			break;
		case ETaskType.EN_WIN_SCENE:
			TaskIcon_.spriteName = "texture_scenetask_time";
			break;
		case ETaskType.EN_HIDDEN_GOODS:
			TaskIcon_.spriteName = "texture_scenetask_addtime";
			break;
		// An unlisted task type leaves the icon sprite unchanged.
		default:
			break;
		}
	}
}
