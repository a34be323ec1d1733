using System.Collections.Generic;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The world map, a chapter's levels, a level's tasks and enemies, and the tower selection before a battle, as a new
// player finds them after the prologue; and the rules they rest on. Without the server stand-ins: the game logs in
// offline as a guest.
public class MapTests
{
    static void OpenChapter(string index)
    {
        Game.Touch(index);
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_0/item") != null, 3000, "the chapter's levels");
    }

    static void OpenSelection(string level)
    {
        Game.Touch(level);
        Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null && Game.FindPath("LevelNumber").GetComponent<UILabel>().text != "", 3000, "the tower selection");
    }

    // Job: the world map after the prologue: the chapters of Map_config (花果山 open, 高老庄 locked), the player's
    // progress in each, diamonds and strength; the first chapter's levels from Scene_config.
    [Fact]
    public void TheWorldMapShowsTheChaptersTheirLevelsAndThePlayersNumbers()
    {
        Game.ANewPlayerOnTheWorldMap();

        Assert.Equal("texture_font_map_1", Game.Sprite("0/TitleDown_"));
        Assert.Equal("0/20", Game.Label("0/BattleRow/BattleLabel_"));
        Assert.Equal("0/60", Game.Label("0/TaskRow/TaskLabel_"));
        Assert.Equal("texture_font_map_2", Game.Sprite("1/TitleDown_"));
        Assert.Null(Game.FindPath("1/BattleRow"));
        Assert.Equal(CGameData.Instance().GetAllDiamond().ToString(), Game.Label("prefab_ui_world_panel/DiamondLabel_"));
        Assert.Equal("5/5", Game.Label("prefab_ui_world_panel/LifeLabel_"));

        Game.Touch("prefab_ui_world_panel/1");
        Engine.Step(60);
        Assert.Null(Game.Find<CSystemSceneUiManager>());

        OpenChapter("prefab_ui_world_panel/0");
        Assert.Equal("texture_Scenelevel_Mark_Atbattle", Game.Sprite("LevelList_0/item/LevelSprite_"));
        Assert.NotNull(Game.FindPath("LevelList_0/item/ChoseAtIndex_"));
        Assert.Equal("texture_Scenelevel_Mark_Lock", Game.Sprite("LevelList_1/item/LevelSprite_"));
        Assert.Equal("texture_Scenelevel_Mark_Lock", Game.Sprite("LevelList_2/item/LevelSprite_"));
        Assert.Equal(new[] { "-", "-", "-" }, Game.Stars("LevelList_0/item"));
        Assert.Equal(CGameData.Instance().GetAllDiamond().ToString(), Game.Label("prefab_ui_scenelevel_panel/DiamondLabel_"));
        Assert.Equal("5/5", Game.Label("prefab_ui_scenelevel_panel/LifeLabel_"));

        Game.Touch("LevelList_1/item");
        Engine.Step(60);
        Assert.Null(Game.Find<CSystemSelectTowerUIManager>());

        // A locked level's gift gives nothing; the level at battle then gives its own (Scene_config: 2 八豆糍肠).
        int food = Game.Food(201);
        Game.Touch("LevelList_1/item/GiftIcon_");
        Game.Touch("LevelList_0/item/GiftIcon_");
        Game.StepUntil(() => Game.Shows("八豆糍肠X2"), 600, "the level's gift");
        Assert.Equal(food + 2, Game.Food(201));
        Assert.Null(Game.FindPath("LevelList_0/item/GiftIcon_"));
        Assert.Empty(Engine.errors);
    }

    // Job: each button of the world map opens its window; the sign-in and the mail need the network (offline, a dialog
    // says so; a game server that a test beside this one runs on the port that the code names would open them).
    [Fact]
    public void EachButtonOfTheWorldMapOpensItsWindow()
    {
        Game.ANewPlayerOnTheWorldMap();
        TouchEach(new Dictionary<string, string>
        {
            { "ShopButton_", "prefab_ui_shop_panel" }, { "AddDemondButton_", "prefab_ui_shop_panel" },
            { "AddLifeButton_", "prefab_ui_energy_panel" }, { "DevelopButton_", "prefab_ui_develop_panel" },
            { "RechargeButton_", "prefab_ui_recharge_panel" }, { "NovicesRewardButton_", "prefab_ui_novicesreward_panel" },
            { "GiftButton_", "当前没有网络,不能进行签到!|prefab_ui_daycheck_panel" },
            { "MailButton_", "当前没有网络登录,不能进入邮件!|prefab_ui_mail_panel" },
        });

        // The buttons that the player's progress opens: the daily tasks after 4 won levels, the achievements after 5,
        // the heroes and the enemies after 6.
        Assert.Null(Game.FindPath("prefab_ui_world_panel/TaskButton_"));
        Assert.Null(Game.FindPath("prefab_ui_world_panel/AchievementButton_"));
        Assert.Null(Game.FindPath("prefab_ui_world_panel/HeroPreviewButton_"));
        for (int i = 0; i < 6; i++)
            CGameData.Instance().GetSceneProgress().UpdateLevelProcess(0, i, EMedalType.EN_MEDAL_NORMAL, new bool[3], true);
        OpenChapter("prefab_ui_world_panel/0");
        Game.Touch("prefab_ui_scenelevel_panel/ReturnButton_");
        Game.StepUntil(() => Game.FindPath("prefab_ui_world_panel/HeroPreviewButton_") != null, 3000, "the world map again");
        TouchEach(new Dictionary<string, string>
        {
            { "AchievementButton_", "prefab_ui_achievement_panel" }, { "HeroPreviewButton_", "prefab_ui_heropreview_panel" },
            { "EnemyPreviewButton_", "prefab_ui_enemypreview_panel" },
            { "TaskButton_", "当前没有网络登录,不能进入每日任务!|prefab_ui_daytask_panel" },
        });
    }

    // Touches each button of the world map; what it opens shows (a window, or a dialog's words); the window is closed
    // as its own close button does, and the world map takes touches again.
    static void TouchEach(Dictionary<string, string> opens)
    {
        foreach (KeyValuePair<string, string> button in opens)
        {
            Game.Touch("prefab_ui_world_panel/" + button.Key);
            Game.StepUntil(() => button.Value.Split('|').Any(w => Game.Shows(w) || Game.FindPath("UIRoot/" + w) != null), 600, button.Key + " opens " + button.Value);
            foreach (CBaseWindow window in Engine.rootObjects.SelectMany(r => r.GetComponentsInChildren<CBaseWindow>()).ToList())
                if (!(window is CSystemMainSceneUIManager || window is CSystemNewbieGuideUIManager))
                    CUIWindowManager.Instance().CloseWindow(window.windowID_, true);
            foreach (CSimpleDialog dialog in Engine.rootObjects.SelectMany(r => r.GetComponentsInChildren<CSimpleDialog>()).ToList())
                Object.Destroy(dialog.gameObject);
            ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
        }
    }

    // Job: a level chosen: its tasks on the selection's task page; in the battle, the task window with each task's
    // progress, and the enemies of its first wave coming. On the way, the prologue's boss was announced.
    [Fact]
    public void ALevelChosenShowsItsTasksAndTheEnemiesThatCome()
    {
        Game.ANewPlayerOnTheWorldMap(typeof(BossWatcher));
        Assert.True(BossWatcher.Announced.Contains(401), "the boss warning for 黄风怪 in the prologue");

        Game.Touch("prefab_ui_world_panel/0");
        Game.FollowGuide("选择第一关");
        Game.StepUntil(() => Game.Shows("选择孙悟空出战"), 3000, "the tower selection");
        Game.Touch("TaskBtn");
        Engine.Step(10);
        Assert.Equal(new[] { "300秒内通关", "300秒内砸碎1棵桃树", "把孙悟空升到3级" },
            new[] { 0, 1, 2 }.Select(i => Game.Label("TaskInfo/TaskItem" + i + "/Desc")));
        Assert.Equal(new[] { "5", "5", "10" }, new[] { 0, 1, 2 }.Select(i => Game.Label("TaskInfo/TaskItem" + i + "/Diamond")));

        Game.FollowGuide("选择孙悟空出战");
        Game.FollowGuide("开始战斗");
        Game.FollowGuide("在空地上召唤英雄", "AllCollider");
        Game.FollowGuide("点击空地");
        Game.Touch("TaskRoot/TaskButton");
        Game.StepUntil(() => Game.Find<CSystemSceneTaskUIManager>() != null, 600, "the task window");
        Assert.Equal("300秒内通关", Game.Label("TaskList_0/DescLabel_"));
        Assert.Equal("桃树:", Game.Label("TaskList_1/GoodsRow/GoodsNumberTitle_"));
        Assert.Equal("0/1", Game.Label("TaskList_1/GoodsRow/GoodsNumberLabel_"));
        Assert.Equal("孙悟空:", Game.Label("TaskList_2/GoodsRow/GoodsNumberTitle_"));
        Assert.Null(Game.FindPath("TaskList_2/TimeRow"));
        Assert.Equal(0f, Time.timeScale);
        Game.Touch("CloseButton_");
        Game.StepUntil(() => Game.Find<CSystemSceneTaskUIManager>() == null && Time.timeScale > 0f, 600, "the task window closed");

        // The first hero placed, the first wave's 小钻风 come.
        Game.Touch("TowerBoxRoot/30");
        Game.Touch("TowerRoot_/0");
        Game.StepUntil(() => ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList().Count > 0, 600, "the first wave");
        Assert.All(ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList(), e => Assert.Equal(201, e.Data_.templete_.ID_));
        Assert.Equal("01/03", Game.Label("WaveNumLabel"));
        Assert.Empty(Engine.errors);
    }

    // Records each boss that the warning window shows.
    class BossWatcher : MonoBehaviour
    {
        public static readonly List<int> Announced = new List<int>();
        void Awake() { Announced.Clear(); }
        void Update()
        {
            CSystemEnemyComeUIManager window = Game.Find<CSystemEnemyComeUIManager>();
            if (window != null && window.BossRoot_.activeSelf && !Announced.Contains(CSystemEnemyComeDataManager.Instance().GetEnemyID().ID_))
                Announced.Add(CSystemEnemyComeDataManager.Instance().GetEnemyID().ID_);
        }
    }

    // Job: the tower selection as the guide leads: the first level takes one hero; Sun Wukong's info, Sun Wukong taken,
    // the battle started with him.
    [Fact]
    public void TheTowerSelectionTakesAHeroAndStartsTheBattle()
    {
        Game.ANewPlayerOnTheWorldMap();
        Game.Touch("prefab_ui_world_panel/0");
        Game.FollowGuide("选择第一关");
        Game.StepUntil(() => Game.Shows("选择孙悟空出战"), 3000, "the tower selection");
        Assert.Equal("1-1", Game.Label("LevelNumber"));
        Assert.Equal("孙悟空", Game.Label("TowerInfo/ModelName"));
        Assert.Equal("五行：金（+0%）", Game.Label("TowerInfo/TowerElement"));
        Assert.Equal("texture_common_figure_2", Game.Sprite("SelectTowerItem0/Bg"));
        Assert.All(new[] { 1, 2, 3, 4, 5 }, i => Assert.Equal("texture_common_lock", Game.Sprite("SelectTowerItem" + i + "/Bg")));
        Assert.Equal(Color.black, Game.FindPath("StartBattleButton").GetComponent<UISprite>().color);

        Game.FollowGuide("选择孙悟空出战");
        Game.StepUntil(() => Game.FindPath("SelectTowerItem0/Tower") != null, 600, "Sun Wukong taken");
        Assert.Equal("texture_goods_1_0", Game.Sprite("SelectTowerItem0/Tower"));
        Assert.Equal("texture_selecttower_SelectFlag", Game.Sprite("Towers/TowerGrid/01/Selected"));
        Assert.Equal(Color.white, Game.FindPath("StartBattleButton").GetComponent<UISprite>().color);

        Game.FollowGuide("开始战斗");
        Game.StepUntil(() => Game.Shows("在空地上召唤英雄"), 3000, "the battle");
        Assert.Equal(1, CGameSceneControl.Instance().SceneData_.ID);
        Assert.Equal(new List<int> { 1 }, CGameSceneControl.Instance().SelectTowerList_);
        Assert.Null(Game.Find<CSystemSelectTowerUIManager>());
        Assert.Equal("400", Game.Label("TotalCoinLabel"));
        Assert.Equal(5, CGameData.Instance().LifeNum);
        Assert.Empty(Engine.errors);
    }

    // Rule: the second chapter opens by the server's record of levels won (1001's unlock_custom, 1053): with the first
    // chapter's twenty won, it shows its progress and, touched, offers the hero pack; with nineteen, it stays locked, a
    // touch does nothing, and the first chapter's twentieth level is the one to play. The first chapter lists twenty.
    [Theory]
    [InlineData(20)]
    [InlineData(19)]
    public void TheSecondChapterOpensWhenTheRecordHasTheFirstChapterWon(int won)
    {
        using (var servers = new Game.Servers(Game.RepliesOfLevelsWon(won)))
        {
            Game.AccountOnTheWorldMap(servers.Server);
            Assert.Equal(won + "/20", Game.Label("0/BattleRow/BattleLabel_"));
            Assert.Equal(won == 20, Game.FindPath("1/BattleRow") != null);

            OpenChapter("prefab_ui_world_panel/0");
            Assert.Null(Game.FindPath("LevelList_20"));
            Assert.Equal(won == 20 ? new[] { "*", "-", "-" } : new[] { "-", "-", "-" }, Game.Stars("LevelList_19/item"));
            Assert.Equal(won == 19, Game.FindPath("LevelList_19/item/ChoseAtIndex_") != null);
            Game.Touch("prefab_ui_scenelevel_panel/ReturnButton_");
            Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map again");

            Game.Touch("prefab_ui_world_panel/1");
            Game.Touch("prefab_ui_world_panel/1");
            Engine.Step(60);
            Assert.Equal(won == 20, Game.Shows("英雄资源包"));
            Assert.Null(Game.Find<CSystemSceneUiManager>());
            Assert.Empty(Engine.errors);
        }
    }

    // Rule: a level won takes its medal's stars and opens the next; the chapter's last (its twentieth) opens the next
    // chapter; a replay with fewer stars keeps the best. The world map and the chapter show it.
    [Fact]
    public void StarsAndUnlockingFollowTheProgress()
    {
        Game.ANewPlayerOnTheWorldMap();
        CPlayerSceneProgress progress = CGameData.Instance().GetSceneProgress();
        Assert.True(progress.GetChoseSceneMedal(0).unlock);
        Assert.False(progress.GetChoseSceneMedal(1).unlock);

        progress.UpdateLevelProcess(0, 0, EMedalType.EN_MEDAL_GOLD, new[] { true, true, false }, true);
        progress.UpdateLevelProcess(0, 1, EMedalType.EN_MEDAL_SILVER, new[] { false, false, false }, true);
        Assert.Equal(2, progress.WinLevel);
        Assert.Equal(2, progress.GetChoseSceneMedal(0).winlv);
        Assert.False(progress.GetChoseSceneMedal(1).unlock);
        progress.UpdateLevelProcess(0, 0, EMedalType.EN_MEDAL_NORMAL, new[] { true, true, false }, true);
        Assert.Equal(EMedalType.EN_MEDAL_GOLD, progress.GetLevelProgress(0, 0).isGM);
        Assert.Equal(2, progress.WinLevel);

        OpenChapter("prefab_ui_world_panel/0");
        Assert.Equal(new[] { "*", "*", "*" }, Game.Stars("LevelList_0/item"));
        Assert.Equal(new[] { "-", "*", "*" }, Game.Stars("LevelList_1/item"));
        Assert.Equal("texture_Scenelevel_Mark_Atbattle", Game.Sprite("LevelList_2/item/LevelSprite_"));
        Assert.NotNull(Game.FindPath("LevelList_2/item/ChoseAtIndex_"));

        for (int i = 2; i < 19; i++) progress.UpdateLevelProcess(0, i, EMedalType.EN_MEDAL_NORMAL, new[] { false, false, false }, true);
        Assert.False(progress.GetChoseSceneMedal(1).unlock);
        progress.UpdateLevelProcess(0, 19, EMedalType.EN_MEDAL_NORMAL, new[] { false, false, false }, true);
        Assert.True(progress.GetChoseSceneMedal(1).unlock);
        Assert.Equal(1, progress.WinScene);
        progress.UpdateLevelProcess(0, 19, EMedalType.EN_MEDAL_NORMAL, new[] { false, false, false }, true);
        Assert.Equal(1, progress.WinScene);
        Game.Touch("prefab_ui_scenelevel_panel/ReturnButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null && Game.FindPath("1/BattleRow") != null, 3000, "the world map again");
        Assert.Equal("20/20", Game.Label("0/BattleRow/BattleLabel_"));
        Assert.Equal("2/60", Game.Label("0/TaskRow/TaskLabel_"));
        Assert.Equal("0/20", Game.Label("1/BattleRow/BattleLabel_"));
        Assert.Empty(Engine.errors);
    }

    // Rule: the selection takes heroes up to the level's most (Scene_config: 2 in the second level); one more is
    // refused until one is put back.
    [Fact]
    public void TheSelectionStopsAtTheLevelsMost()
    {
        Game.ANewPlayerOnTheWorldMap();
        CGameData.Instance().GetSceneProgress().UpdateLevelProcess(0, 0, EMedalType.EN_MEDAL_GOLD, new[] { false, false, false }, true);
        CGameData.Instance().AddTower(2);
        CGameData.Instance().AddTower(3);
        OpenChapter("prefab_ui_world_panel/0");
        OpenSelection("LevelList_1/item");
        Assert.Equal("1-2", Game.Label("LevelNumber"));
        Assert.Equal("texture_common_figure_2", Game.Sprite("SelectTowerItem1/Bg"));
        Assert.Equal("texture_common_lock", Game.Sprite("SelectTowerItem2/Bg"));

        Game.Touch("TowerGrid/01");
        Game.Touch("TowerGrid/02");
        Game.Touch("TowerGrid/03");
        Engine.Step(30);
        Assert.Equal(new List<int> { 1, 2 }, CSystemSelectTowerDataManager.Instance().GetSelectTowerList());
        Assert.Null(Game.FindPath("TowerGrid/03/Selected"));
        Assert.Equal("texture_goods_2_0", Game.Sprite("SelectTowerItem1/Tower"));

        Game.Touch("TowerGrid/01");
        Game.Touch("TowerGrid/03");
        Engine.Step(30);
        Assert.Equal(new List<int> { 2, 3 }, CSystemSelectTowerDataManager.Instance().GetSelectTowerList());
        Assert.Empty(Engine.errors);
    }

    // Rule: a battle needs strength: with none, the start is refused and offers one for 50 diamonds; starting costs
    // nothing, a lost battle costs one.
    [Fact]
    public void ABattleNeedsStrengthAndALostOneCostsOne()
    {
        Game.ANewPlayerOnTheWorldMap();
        CGameData.Instance().UserLife(CGameData.Instance().LifeNum);
        Assert.Equal(0, CGameData.Instance().LifeNum);
        int diamonds = CGameData.Instance().GetAllDiamond();
        Game.Touch("prefab_ui_world_panel/0");
        Game.FollowGuide("选择第一关");
        Game.FollowGuide("选择孙悟空出战");
        Game.FollowGuide("开始战斗");
        Game.StepUntil(() => Game.Shows("体力不足，要花费50钻石购买1格体力吗？"), 600, "the strength refused");
        Assert.NotNull(Game.Find<CSystemSelectTowerUIManager>());

        Game.Touch("OkButton_");
        Game.StepUntil(() => Game.Shows("在空地上召唤英雄"), 3000, "the battle");
        Assert.Equal(1, CGameData.Instance().LifeNum);
        Assert.Equal(diamonds - 50, CGameData.Instance().GetAllDiamond());

        // One hero alone loses the first level; the player gives up the revival.
        Game.Touch("AllCollider");
        Game.FollowGuide("点击空地");
        Game.Touch("TowerBoxRoot/30");
        Game.Touch("TowerRoot_/0");
        Game.StepUntil(() => Game.Find<CSystemGetLifeUIManager>() != null, 6000, "the battle lost");
        Assert.Equal(1, CGameData.Instance().LifeNum);
        Game.Touch("prefab_ui_recover_panel/CloseButton_");
        Game.StepUntil(() => Game.Find<CSystemFailSettleUIManager>() != null, 600, "the settlement");
        Assert.Equal(0, CGameData.Instance().LifeNum);
    }
}
