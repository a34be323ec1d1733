/*
 * Fills one task row on the win screen with its description, its completion state and its icon. A
 * completed task shows the completed sprite. An open task shows its diamond reward as text
 * instead. The icon is chosen by task type with the same mapping as the in-game task row.
 */
using UnityEngine;
using Calratec;

public class CSystemSettleTaskManager : MonoBehaviour {

	public UISprite TitleSp_;

    public GameObject Task_tower;

    public GameObject Task_nature;

	public UISprite CompleteSp_;

	public UILabel UnCompleteSp_;
	
	public UISprite TaskIconSp_;

	public UILabel Desc_;

	public void SetTaskInfo(string desc, ETaskType type, int diamond,int maxid,bool iscomplete)
	{
        // Both markers are reset first, so only the one matching the current type stays visible.
        Task_nature.SetActive(false);
        Task_tower.SetActive(false);
		Desc_.text = desc;


		if(iscomplete == true)
		{
			CompleteSp_.gameObject.SetActive(true);
			UnCompleteSp_.gameObject.SetActive(false);
			CompleteSp_.spriteName = "texture_selecttower_completed";
		}
		else
		{
			CompleteSp_.gameObject.SetActive(false);
			UnCompleteSp_.gameObject.SetActive(true);
			// Shows the diamond count as text, for example 20 gives "20".
			UnCompleteSp_.text = diamond.ToString();
		}

		// Tower-related types build the icon from maxid, so 12 gives "texture_goods_12_0". An
		// unlisted type keeps the previous icon.
		switch (type)
		{
			case ETaskType.EN_ENEMY_NUM:
                TaskIconSp_.spriteName = "texture_scenetask_enemy";
				break;
			case ETaskType.EN_HIDDEN_TOWER:
                TaskIconSp_.spriteName = "texture_goods_"+maxid + "_0";
                Task_nature.SetActive(true);
				break;
			case ETaskType.EN_MONEY_NUM:
                TaskIconSp_.spriteName = "texture_scenetask_getgold";
				break;
			case ETaskType.EN_NATURE_NUM:
                TaskIconSp_.spriteName = "texture_scenetask_nature";
                Task_nature.SetActive(true);
				break;
			case ETaskType.EN_TOWER_LESS:
                TaskIconSp_.spriteName = "texture_goods_" + maxid + "_0";
                Task_tower.SetActive(true);
				break;
			case ETaskType.EN_TOWER_OVER:
                TaskIconSp_.spriteName = "texture_goods_" + maxid + "_0";
				break;
			case ETaskType.EN_WIN_SCENE:
                TaskIconSp_.spriteName = "texture_scenetask_time";
				break;
            case ETaskType.EN_HIDDEN_GOODS:
                TaskIconSp_.spriteName = "texture_scenetask_addtime";
                break;

		}

	}

}
