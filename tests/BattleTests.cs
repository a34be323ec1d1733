using System.Collections.Generic;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The first level played to its end as a new player plays it after the prologue, without the server stand-ins: won
// with the guide's hero and two more beside him, lost with none; the settlement window, the progress saved and shown.
// The battle screen on the way (gold, wave, the monk's life, blood bars, speed, pause, settings, the big skill, the
// new-enemy notice) and the rules of the end (stars by the monk's life, tasks paid once, the best stars kept).
public class BattleTests
{
    // Job: the first level won with Sun Wukong on the guide's place and two more beside him: the win settlement shows
    // the level, its stars and tasks; the progress is saved, and the world map shows the level's stars and the next
    // level open.
    [Fact]
    public void TheFirstLevelIsWonAndTheMapShowsIt()
    {
        Game.TheFirstLevelsBattle();
        Game.Touch("Control");
        Game.Build("30");
        Game.Build("31");
        Game.Build("29");
        Assert.Equal(3, ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList().Count);
        Game.StepUntil(() => Game.Find<CSystemWinSettleUIManager>() != null || Game.Find<CSystemGetLifeUIManager>() != null, 9000, "the battle's end");
        CSystemWinSettleUIManager win = Game.Find<CSystemWinSettleUIManager>();
        Assert.NotNull(win);
        Assert.Equal("1-1", win.LevelNameLabel_.text);
        Assert.Equal(new[] { "300秒内通关", "300秒内砸碎1棵桃树", "把孙悟空升到3级" }, win.TaskList.Select(t => t.Desc_.text));
        Assert.True(win.TaskList[0].CompleteSp_.gameObject.activeSelf, "the task won in time done");

        // The progress saved: the level won, its medal by the monk's life (a star each: normal, silver, gold), lit in
        // the window; the next level open.
        CPlayerSceneProgress progress = CGameData.Instance().GetSceneProgress();
        Assert.Equal(1, progress.WinLevel);
        int stars = (int)progress.GetLevelProgress(0, 0).isGM;
        Assert.InRange(stars, 1, 3);
        Game.StepUntil(() => win.WinStarList[stars - 1].activeSelf, 600, "the stars");
        Assert.Equal(stars, win.WinStarList.Count(w => w.activeSelf));

        // The guide frames the way home; the world map and the chapter show the level won and the next one open.
        Game.StepUntil(() => Game.Shows("回到大地图"), 3000, "回到大地图");
        Game.Touch("Control");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null && Game.FindPath("0/BattleRow/BattleLabel_") != null, 3000, "the world map");
        Assert.Equal("1/20", Game.Label("0/BattleRow/BattleLabel_"));
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_1/item") != null, 3000, "the chapter's levels");
        Assert.Equal(stars, Game.Stars("LevelList_0/item").Count(x => x == "*"));
        Assert.Equal("texture_Scenelevel_Mark_Atbattle", Game.Sprite("LevelList_1/item/LevelSprite_"));
        Assert.Empty(Engine.errors);
    }

    // Job: the first level lost with no hero on the field: the guide's hero built (the enemies come) and sold at once;
    // the monk's life runs out, the revival declined, the fail settlement shows; the level stays unwon. Its retry goes
    // back to the level's tower selection (once), the hero kept.
    [Fact]
    public void TheFirstLevelIsLostWithNoHero()
    {
        Game.TheFirstLevelsBattle();
        Game.Touch("Control");
        Game.Build("30");
        Engine.Step(30);
        Player.Touch.Click(ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList()[0].Obj);
        Game.Touch("UpgradeRoot_/DestroyButton_");
        Engine.Step(30);
        Assert.Empty(ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList());
        Game.StepUntil(() => Game.Find<CSystemGetLifeUIManager>() != null || Game.Find<CSystemWinSettleUIManager>() != null, 9000, "the battle's end");
        Assert.NotNull(Game.Find<CSystemGetLifeUIManager>());
        Game.Touch("prefab_ui_recover_panel/CloseButton_");
        Game.StepUntil(() => Game.Find<CSystemFailSettleUIManager>() != null, 600, "the fail settlement");
        Assert.Equal(0, CGameData.Instance().GetSceneProgress().WinLevel);

        Game.Touch("ReBackButton");
        Game.StepUntil(() => Game.FindPath("SelectTowerItem0/Tower") != null && Game.Label("LevelNumber") != "", 3000, "the selection again");
        Engine.Step(60);
        Assert.Equal("1-1", Game.Label("LevelNumber"));
        Assert.Null(Game.Find<CSystemFailSettleUIManager>());
        Assert.Empty(Engine.errors);
    }
    // Job: the battle screen: the level's gold, wave and the monk's life (his blood bar's number) shown and kept up
    // as a hero is built; an enemy hurt gets a blood bar over it that follows its life and goes with it, a peach tree
    // that the player sets the heroes on gets one too; the speed button doubles the game's speed and back, the pause
    // button stops the game and goes on; the settings window shows the level, stops the game, its continue button
    // closes it and goes on, its home button leaves the level unwon for the world map, a strength spent.
    [Fact]
    public void TheBattleScreenShowsGoldWaveAndLifeAndTakesSpeedPauseAndSettings()
    {
        Game.TheFirstLevelsBattle();
        Assert.Equal("400", Game.Label("prefab_ui_game_panel/TotalCoinLabel"));
        Assert.Equal("10", Game.Label("BloodRoot/CrystalBlood_/BloodNumberLabel_"));
        Game.Touch("Control");
        Game.Build("30");
        Game.StepUntil(() => Game.Label("prefab_ui_game_panel/TotalCoinLabel") == ISingleton<CGameSceneControl>.Instance().iGold.ToString(), 60, "the gold shown");
        Assert.Equal("280", Game.Label("prefab_ui_game_panel/TotalCoinLabel"));
        Game.StepUntil(() => Game.Label("prefab_ui_game_panel/WaveNumLabel") == "01/03", 3000, "the first wave");

        // Blood bars: one over each enemy hurt, its fill its life; gone with it.
        Game.StepUntil(() => Game.FindPath("BloodRoot/EnemyBlood_") != null, 3000, "an enemy's blood bar");
        CBattleBloodUIItemManager bar = Game.FindPath("BloodRoot/EnemyBlood_").GetComponent<CBattleBloodUIItemManager>();
        CEnemyAction enemy = (CEnemyAction)CBattleBloodDataManager.Instance().GetActionByGameObject(bar.gameObject);
        Engine.Step(2);
        Assert.Equal(enemy.HP * 1f / enemy.HPMax, bar.BloodUp_.fillAmount);
        Assert.True(bar.BloodUp_.fillAmount < 1);
        Game.StepUntil(() => enemy.HP == 0, 3000, "the enemy killed");
        Game.StepUntil(() => bar == null, 600, "the bar gone with its enemy");
        Assert.Null(CBattleBloodDataManager.Instance().GetGameObjectByAction(enemy));
        Game.Touch("NatureRoot/17");
        Game.StepUntil(() => Game.FindPath("BloodRoot/NatureBlood_") != null, 3000, "the peach tree's blood bar");
        CNatureAction tree = (CNatureAction)CBattleBloodDataManager.Instance().GetActionByGameObject(Game.FindPath("BloodRoot/NatureBlood_"));
        Game.StepUntil(() => tree.HP < tree.HPMax, 600, "the peach tree hit");
        Engine.Step(2);
        Assert.Equal(tree.HP * 1f / tree.HPMax, Game.FindPath("BloodRoot/NatureBlood_").GetComponent<CBattleBloodUIItemManager>().BloodUp_.fillAmount);

        // Speed, pause.
        Game.Touch("GameSpeedButton");
        Assert.Equal(1.6f, Time.timeScale);
        Assert.Equal("texture_battle_system_speedup_button_x2", Game.Sprite("GameSpeedSprite"));
        Game.Touch("GameSpeedButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("texture_battle_system_speedup_button_x1", Game.Sprite("GameSpeedSprite"));
        Game.Touch("GamePauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("texture_battle_system_again_small_button", Game.Sprite("GamePauseSprite"));
        float time = Time.time;
        Engine.Step(60);
        Assert.Equal(time, Time.time);
        Game.Touch("GamePauseButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("texture_battle_system_pause_button", Game.Sprite("GamePauseSprite"));

        // The settings window.
        Game.Touch("OptionButton");
        Game.StepUntil(() => Game.Find<CSystemGameSettingUIManager>() != null, 600, "the settings window");
        Assert.Equal("1-1", Game.Find<CSystemGameSettingUIManager>().LevelText.text);
        Assert.Equal(0f, Time.timeScale);
        Game.Touch("ContinueButton");
        Game.StepUntil(() => Game.Find<CSystemGameSettingUIManager>() == null, 600, "the settings window closed");
        Assert.Equal(1f, Time.timeScale);

        // Quit to the map from the settings: the level left unwon, a strength spent.
        Game.Touch("OptionButton");
        Game.Touch("HomeButton");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null && Game.FindPath("prefab_ui_world_panel/LifeLabel_") != null, 3000, "the world map");
        Assert.Null(Game.Find<CSystemGameUIManager>());
        Assert.Equal("4/5", Game.Label("prefab_ui_world_panel/LifeLabel_"));
        Assert.Equal(0, CGameData.Instance().GetSceneProgress().WinLevel);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.errors);
    }
    // Job: the big skill: the hero's skill item lit once he stands on the field; the energy that killed enemies drop
    // fills the skill bar's pips; the skill button stops the game for the choice of a hero, the hero touched casts his
    // skill and an energy is spent. Then the battle restarted from its settings.
    [Fact]
    public void TheBigSkillFillsWithEnergyAndAHeroCastsIt()
    {
        Game.TheFirstLevelsBattle();
        Game.Touch("Control");
        Game.Build("30");
        CSystemGameSkillItemManager item = Game.Find<CSystemBattlenUIManager>().GetComponentsInChildren<CSystemGameSkillItemManager>().First(i => i.SkillId == 1);
        Assert.Equal(Color.white, item.Icon_.color);

        CGameSceneControl control = ISingleton<CGameSceneControl>.Instance();
        Game.StepUntil(() => control.EnergyNumber_ >= 1, 6000, "an energy");
        int energy = control.EnergyNumber_;
        Assert.True(Game.FindPath("ChoseSkillManager/SpriteList0") != null, "a pip lit");
        Assert.Equal(energy, Enumerable.Range(0, 5).Count(i => Game.FindPath("ChoseSkillManager/SpriteList" + i) != null));

        CTowerAction hero = ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList()[0];
        var skillHits = new List<bool>();
        Callback<SBattleDamage> hit = d => { if (d.FromAction == hero) skillHits.Add(d.Buff.IsSKillBuff_); };
        Messenger.AddListener<SBattleDamage>(hit, ETowerEventType.EN_TOWER_SKILL_BUFF);
        Game.Touch("ChoseSkillManager/SKillButton");
        Assert.True(ISingleton<CSceneDataManager>.Instance().IsChoseSkill_);
        Assert.Equal(0f, Time.timeScale);
        Player.Touch.Click(hero.Obj);
        Game.StepUntil(() => control.EnergyNumber_ == energy - 1, 600, "the energy spent");
        Assert.False(ISingleton<CSceneDataManager>.Instance().IsChoseSkill_);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(energy - 1, Enumerable.Range(0, 5).Count(i => Game.FindPath("ChoseSkillManager/SpriteList" + i) != null));
        // His hits after the skill's are his normal ones again, not the skill's.
        Game.StepUntil(() => skillHits.SkipWhile(skill => !skill).Any(skill => !skill), 1200, "a normal hit after the skill");
        Messenger.RemoveListener<SBattleDamage>(hit, ETowerEventType.EN_TOWER_SKILL_BUFF);

        Assert.Empty(Engine.errors);

        // Restarted from the battle's settings: back to the level's tower selection (once), the hero kept, a strength
        // spent.
        Game.Touch("OptionButton");
        Game.Touch("RestartButton");
        Game.StepUntil(() => Game.FindPath("SelectTowerItem0/Tower") != null && Game.Label("LevelNumber") != "", 3000, "the selection again");
        Engine.Step(60);
        Assert.Equal("1-1", Game.Label("LevelNumber"));
        Assert.Null(Game.Find<CSystemGameUIManager>());
        Assert.Equal(4, CGameData.Instance().LifeNum);
        Assert.Empty(Engine.errors);
    }
    // Job: an enemy never met before: when it first comes, the battle screen's notice shows it; touched, the new-enemy
    // window shows its name, element and skill with the game stopped, and its close button goes on. Met in the first
    // level's sequel (1-2), after the first level won.
    [Fact]
    public void ANewEnemyIsAnnouncedAndShown()
    {
        Game.TheFirstLevelsBattle();
        Game.Touch("Control");
        WinWithTheMonkHurt(0, 5);
        Game.StepUntil(() => Game.Shows("回到大地图"), 3000, "回到大地图");
        Game.Touch("Control");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null && Game.FindPath("0/BattleRow/BattleLabel_") != null, 3000, "the world map");
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_1/item") != null, 3000, "the chapter's levels");
        Game.Touch("LevelList_1/item");
        Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null, 3000, "the tower selection");
        Game.Touch("TowerGrid/01");
        Game.Touch("StartBattleButton");
        Game.Touch("OkButton_");
        Game.StepUntil(() => Game.FindPath("BloodRoot/CrystalBlood_") != null && CGlobleConfig.IsCreateTower_, 3000, "the battle");
        Game.Build("31");
        Game.Build("33");
        Game.Build("57");
        ISingleton<CSceneDataManager>.Instance().CrystalAction_.SetSuper(true);
        Assert.False(CGameData.Instance().IsGetLookEnemy(206));
        Game.StepUntil(() => Game.FindPath("BossCome") != null, 9000, "the notice");
        Assert.Equal("texture_enemy_6", Game.Sprite("BossCome/Hero"));
        Assert.True(CGameData.Instance().IsGetLookEnemy(206));
        Game.Touch("BossCome");
        Game.StepUntil(() => Game.Find<CSystemNewEnemyUIManager>() != null, 600, "the new enemy's window");
        CSystemNewEnemyUIManager window = Game.Find<CSystemNewEnemyUIManager>();
        Assert.Equal("白鹿精", window.Name_.text);
        Assert.Equal("木", window.Property_.text);
        Assert.StartsWith("[e9de5c]" + CSystemEnemyComeDataManager.Instance().GetEnemyID().SkillName_ + "：[-]", window.Skill_.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Game.FindPath("BossCome"));
        Game.Touch("CloseButton");
        Game.StepUntil(() => Game.Find<CSystemNewEnemyUIManager>() == null, 600, "the window closed");
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.errors);
    }

    // Rules: the stars of a win follow the monk's life (all of it: three, half or more: two, less: one); a level's
    // task is done by its condition (in time; a peach tree broken) and pays its diamonds the first time only, the
    // diamonds found in the battle each time; a level replayed keeps its best stars and its tasks done.
    [Fact]
    public void StarsFollowTheMonksLifeAndAReplayKeepsTheBestAndPaysTheTasksOnce()
    {
        Game.TheFirstLevelsBattle();
        Game.Touch("Control");
        CSystemWinSettleUIManager win = WinWithTheMonkHurt(3, 5);
        Assert.Equal(2, win.WinStarList.Count(w => w.activeSelf));
        Assert.Equal(new[] { true, false, false }, win.TaskList.Select(t => t.CompleteSp_.gameObject.activeSelf));
        Assert.Equal("texture_goods_101", win.GoodsList[1].Icon.spriteName);
        Assert.Equal(ISingleton<CGameSceneControl>.Instance().BattleData.get_free_yuanbao.ToString(), win.GoodsList[1].Number.text);
        Assert.Equal(EMedalType.EN_MEDAL_SILVER, CGameData.Instance().GetSceneProgress().GetLevelProgress(0, 0).isGM);
        Game.StepUntil(() => Game.Shows("回到大地图"), 3000, "回到大地图");
        Game.Touch("Control");

        // Replayed with the monk hurt more than half: one star, the level keeps its two; the task done again pays
        // nothing, the peach tree broken this time pays its task's.
        ReplayTheFirstLevel();
        win = WinWithTheMonkHurt(6, 5, "NatureRoot/17");
        Assert.Equal(1, win.WinStarList.Count(w => w.activeSelf));
        Assert.Equal(new[] { true, true, false }, win.TaskList.Select(t => t.CompleteSp_.gameObject.activeSelf));
        Assert.Equal("10", win.TaskList[2].UnCompleteSp_.text);
        Assert.Equal(new[] { true, true, false }, CGameData.Instance().GetSceneProgress().GetLevelProgress(0, 0).Task);
        Assert.Equal(EMedalType.EN_MEDAL_SILVER, CGameData.Instance().GetSceneProgress().GetLevelProgress(0, 0).isGM);
        Game.Touch("HomeButton");
        Assert.Equal(new[] { "-", "*", "*" }, ReplayTheFirstLevel());

        // Replayed with the monk unhurt: three stars, kept.
        win = WinWithTheMonkHurt(0, 0);
        Assert.Equal(3, win.WinStarList.Count(w => w.activeSelf));
        Assert.Equal(EMedalType.EN_MEDAL_GOLD, CGameData.Instance().GetSceneProgress().GetLevelProgress(0, 0).isGM);
        Assert.Equal(1, CGameData.Instance().GetSceneProgress().WinLevel);
        Game.Touch("HomeButton");
        Assert.Equal(new[] { "*", "*", "*" }, ReplayTheFirstLevel());
        Assert.Empty(Engine.errors);
    }

    // Three heroes built (and set on a target, if one is given), the monk hurt as an enemy that reaches him hurts him, then made unhurtable (his own SetSuper) so
    // that the enemies that get past the heroes leave his life as it is; the level won: the settlement with its
    // stars lit; the diamonds paid: the tasks' that the test expects, and those found in the battle.
    static CSystemWinSettleUIManager WinWithTheMonkHurt(int hurt, int taskDiamonds, string target = null)
    {
        Game.Build("30");
        Game.Build("31");
        Game.Build("29");
        if (target != null) Game.Touch(target);
        int diamonds = CGameData.Instance().GetAllDiamond();
        if (hurt > 0) Messenger.Broadcast<int>(ECrystalEventType.EN_ENEMY_ATTACK_CRYSTAL, hurt);
        ISingleton<CSceneDataManager>.Instance().CrystalAction_.SetSuper(true);
        Game.StepUntil(() => Game.Label("BloodRoot/CrystalBlood_/BloodNumberLabel_") == (10 - hurt).ToString(), 60, "the monk's life");
        Game.StepUntil(() => Game.Find<CSystemWinSettleUIManager>() != null, 9000, "the win");
        CSystemWinSettleUIManager win = Game.Find<CSystemWinSettleUIManager>();
        Game.StepUntil(() => win.StarEffect.activeSelf, 600, "the stars");
        Engine.Step(60);
        Assert.Equal(diamonds + taskDiamonds + ISingleton<CGameSceneControl>.Instance().BattleData.get_free_yuanbao, CGameData.Instance().GetAllDiamond());
        return win;
    }

    // From the world map: the first level's stars in its chapter; the level chosen again with Sun Wukong, its battle.
    static string[] ReplayTheFirstLevel()
    {
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null && Game.FindPath("0/BattleRow/BattleLabel_") != null, 3000, "the world map");
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_0/item") != null, 3000, "the chapter's levels");
        string[] stars = Game.Stars("LevelList_0/item");
        Game.Touch("LevelList_0/item");
        Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null, 3000, "the tower selection");
        Game.Touch("TowerGrid/01");
        Game.Touch("StartBattleButton");
        Game.StepUntil(() => Game.FindPath("BloodRoot/CrystalBlood_") != null && CGlobleConfig.IsCreateTower_, 3000, "the battle");
        return stars;
    }
}
