/*
 * Builds the summary numbers for the settings screen. It adds up the per-scene cup and level
 * counts from saved scene progress and copies the lifetime gold, enemy and nature totals from the
 * game data. It returns them as display strings. InitData must run before the getters, or they
 * report zeros. The sums are added onto the current field values, so they start from zero only on
 * a fresh instance; the settings window destroys this singleton when it closes.
 */
using Calratec;

using CodeStage.AntiCheat.ObscuredTypes;

public class CSystemSettingDataManager : ISingleton<CSystemSettingDataManager> {
	
	private ObscuredInt SceneCup = 0;
	private ObscuredInt TaskCup = 0;
	private ObscuredInt MaxLevel = 0;
	
	private ObscuredInt AllGold = 0;
	private ObscuredInt KillEnemy = 0;
	private ObscuredInt DestroyNature = 0;

	private CPlayerSceneProgress SceneProgress_;

	public CSystemSettingDataManager () {}

	public void InitData () {
		// When no scene progress is saved, the three cup totals keep their current values, which
		// is zero on a fresh instance.
		if (ISingleton<CGameDataConfig>.Instance().ReadSceneProgressData() != null) {
			SceneProgress_ = ISingleton<CGameDataConfig>.Instance().ReadSceneProgressData();
			// MaxLevel adds up each scene's Maxlv, so it is the denominator for both cup ratios.
			for (int i = 0; i < SceneProgress_.ProgressList_.Count; ++i) {
				SceneCup += SceneProgress_.ProgressList_[i].winM;
				TaskCup += SceneProgress_.ProgressList_[i].winT;
				MaxLevel += SceneProgress_.ProgressList_[i].Maxlv;
			}
		}

		// These three totals are overwritten rather than added to, unlike the cup sums above.
		AllGold = (ObscuredInt)CGameData.Instance().TotalBattleGold;
		KillEnemy = (ObscuredInt)CGameData.Instance().TotalEnemyNumber;
		DestroyNature = (ObscuredInt)CGameData.Instance().TotalNatureNumber;
	}

	/// <summary>
	/// Formats as earned over maximum; for example, SceneCup 7 and MaxLevel 12 give "7/12".
	/// </summary>
	public string GetSceneCup() { return SceneCup.ToString() + "/" + MaxLevel.ToString();	}
	public string GetTaskCup() { return TaskCup.ToString() + "/" + MaxLevel.ToString();	}
	public string GetAllGold() { return AllGold.ToString(); }
	public string GetKillEnemy() { return KillEnemy.ToString(); }
	public string GetDestroyNature() { return DestroyNature.ToString(); }

}
