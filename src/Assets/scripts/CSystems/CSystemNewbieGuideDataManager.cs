/*
 * Decides which newbie guide model, if any, should start for a given trigger. It also gives the
 * guide UI small helpers to pause and resume the game, find target objects and record completion.
 * InitNewbieGuide takes the models tied to the trigger from the guide config. It drops models
 * already completed or whose prerequisite is not complete, then checks a per-trigger condition
 * against crystal level, current scene and level, or wave. A model is broadcast as
 * EN_UI_NEWBIEGUIDE_INIT only when exactly one candidate passes; the UI manager listens for that
 * message and later calls SaveGuideData.
 */
using System.Collections.Generic;
using Calratec;
using UnityEngine;

public class CSystemNewbieGuideDataManager : ISingleton<CSystemNewbieGuideDataManager>
{
    /// <summary>
    /// Returns true only when a guide was broadcast; zero passing candidates, or two or more,
    /// return false and start nothing.
    /// </summary>
    public bool InitNewbieGuide(GuideModelTriggerType trigger)
    {
        List<CGuideModelData> guide = new List<CGuideModelData>();
        List<CGuideModelData> guideModels = ISingleton<CGuideModelConfig>.Instance().GetGuideModelToTrigger(trigger);
        if (guideModels != null)
        {
            for (int i = 0; i < guideModels.Count; i++) 
            {
                // Models already done are skipped, and so is any model whose PreTask is not
                // complete, so chained guides unlock one step at a time.
                if (Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(guideModels[i].ID))
                    continue;
                if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(guideModels[i].PreTask))
                    continue;
                switch (trigger)
                {
                    // Here Data is a minimum crystal level. Guide IDs 17, 19 and 21 also need
                    // their matching counter above zero, and 17 also needs network access.
                    case GuideModelTriggerType.MainScene_TSLevel:  
                        if (Calratec.CGameData.Instance().GetCrystalData().Level >= guideModels[i].Data)
						{
							if (guideModels [i].ID == 17)
							{
								if (CNetWorkManager.GetInstance ().IsHaveNetWork () == true && Calratec.CGameData.Instance().GetDayTaskCanDevelop() > 0)
									guide.Add (guideModels [i]);
							}
							else if (guideModels [i].ID == 19)
							{
								if (Calratec.CGameData.Instance().GetAchievementCanDevelop() > 0)
									guide.Add (guideModels [i]);
							}
							else if (guideModels [i].ID == 21)
							{
								if (Calratec.CGameData.Instance().GetTowerListCanDevelop(false) > 0)
									guide.Add (guideModels [i]);
							}
							else
								guide.Add (guideModels [i]);
						}
                        break;
                    // For these scene-based triggers Data is compared with the combined value from
                    // GetSceneLevel, e.g. scene 1 level 2 must match Data 23.
                    case GuideModelTriggerType.SceneLevel_Complete:
                        if (GetSceneLevel() == guideModels[i].Data)
						{
							guide.Add(guideModels[i]);
						}
                        break;
                    case GuideModelTriggerType.Settlement_Complete:
                        if (GetSceneLevel() == guideModels[i].Data)
                        {
							guide.Add(guideModels[i]);
                        }
                        break;
					case GuideModelTriggerType.Settlement_TSLevel:
						if (Calratec.CGameData.Instance().GetCrystalData().Level >= guideModels[i].Data)
						{
							guide.Add(guideModels[i]);
						}
						break;
                    // This trigger has no condition beyond completion and prerequisite.
                    case GuideModelTriggerType.Battle_GetEnergy:
                        guide.Add(guideModels[i]);
                        break;
                    case GuideModelTriggerType.SelectTower_Choice:
                        if (GetSceneLevel() == guideModels[i].Data)
                        {
                            guide.Add(guideModels[i]);
                        }
                        break;
                    case GuideModelTriggerType.LastEnemy_Come:
                        // Data is the wave number that must equal the current wave.
                        if (GetCurrWave() == guideModels[i].Data)
                        {
                            guide.Add(guideModels[i]);
                        }
                        break;
                    case GuideModelTriggerType.Level_Complete:
                        if (GetSceneLevel() == guideModels[i].Data)
                        {
                            guide.Add(guideModels[i]);
                        }
                        break;
					case GuideModelTriggerType.SceneLevel_Select:
						// Compares against the raw chosen scene ID, not the combined scene-level
						// value.
						if (GetScene() == guideModels[i].Data)
						{
							guide.Add(guideModels[i]);
						}
						break;
                }
            }
            // Exactly one match is required, and its completion flag is checked again just before
            // the broadcast.
            if (guide.Count == 1 && !Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(guide[0].ID))
            {
                Messenger.Broadcast(EUIEventType.EN_UI_NEWBIEGUIDE_INIT, guide[0]);
                return true;
            }
        }
        return false;
    }

    int GetCurrWave()
    {
        return ISingleton<CGameSceneControl>.Instance().iWave;
    }

    int GetScene()
    {
        return Calratec.CGameData.Instance().GetChoseSceneId();
    }

    /// <summary>
    /// Flattens scene and level into one number, sceneId*20 + levelId + 1, so scene 0 level 0 gives
    /// 1 and scene 2 level 4 gives 45.
    /// </summary>
    int GetSceneLevel()
    {
        int sceneId = Calratec.CGameData.Instance().GetChoseSceneId();
        int levelId = Calratec.CGameData.Instance().GetChoseLevelId();

        // While the guide is not over and guide 4 is unfinished, scene 0 level 0 yields 0 instead
        // of 1, so triggers with Data 0 can match only in that phase.
        if (!Calratec.CGameData.Instance().GetNewbieGuideProgress().IsOverNewbieGuide && !Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4))
        {
            if (sceneId == 0 && levelId == 0)
                return 0;
        }

        return sceneId*20 + levelId+1;
    }

    public bool IsStopGame()
    {
        // The game counts as stopped only when the scene control's speed is exactly zero.
        if (ISingleton<CGameSceneControl>.Instance().iGameSpeed == 0) {
            return true;
        }
        return false;
    }

    public void SetGameSpeed(int speed) {
        ISingleton<CGameSceneControl>.Instance().SetGameSpeed(speed);
    }

    public void ResumsGameSpeed() {
        ISingleton<CGameSceneControl>.Instance().ResumsGameSpeed();
    }

    public bool IsStartGame() {
        return CGlobleConfig.isStartGame_;
    }

    public GameObject GetGuideObj(string name)
    {
        // Linear search by key over the UI manager's registered guide objects; returns null when
        // the name is absent.
        foreach (KeyValuePair<string, GameObject> item in ISingleton<CUIWindowManager>.Instance().NewbieGuideObjList) {
            if (item.Key == name) {
                return item.Value;
            }
        }
        return null;
    }

    public void SaveGuideData(int id) {
        Calratec.CGameData.Instance().GetNewbieGuideProgress().SetNewbieGuideComplete(id);
    }
}
