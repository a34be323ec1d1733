/*
 * While enabled, listens for achievement-complete events and shows the banner for each completed
 * achievement.
 */
using UnityEngine;
using Calratec;
public class CUIPushManager : MonoBehaviour
{
    public CSystemAchievenmentAdManager AchievenmentPrefab;

	void OnEnable()
	{
        Messenger.AddListener<int>(new Callback<int>(OnAchievementCompleteHandleEvent), new System.Enum[] { ESystemEventType.EN_ACHIEVEMENT_COMPLETE });
	}

	void OnDisable()
	{
        Messenger.RemoveListener<int>(new Callback<int>(OnAchievementCompleteHandleEvent), new System.Enum[] { ESystemEventType.EN_ACHIEVEMENT_COMPLETE });
	}

    /// <summary>
    /// Looks up the id in the achievement config. If it is found, the banner is activated with a
    /// fixed heading as its name and the achievement's Name as its description; unknown ids show
    /// nothing.
    /// </summary>
    void OnAchievementCompleteHandleEvent(int id)
    {
        CAchievementModelData Data = ISingleton<CAchievementConfig>.Instance().GetAchievementByItemID(id);
        if (Data != null)
        {
            AchievenmentPrefab.gameObject.SetActive(true);
            AchievenmentPrefab.InitData(Data.Level, "获得成就", Data.Name);
        }
    }

}
