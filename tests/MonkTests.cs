using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The monk Tang Seng's window (fed, digesting his food into exp, levelling up, his points added to the elements, his
// skills unlocked) and the heroes' book (the heroes owned and locked, a hero's info, a star advance paid with its chips),
// as a new player finds them on the world map after the prologue; and the rules they rest on. Without the server
// stand-ins: the game logs in offline as a guest and keeps its logs.
public class MonkTests
{
    // The heroes' book opens after 6 levels won: the progress as if won, the world map shown again.
    static void ANewPlayerWithSixLevelsWon()
    {
        Game.ANewPlayerOnTheWorldMap();
        for (int i = 0; i < 6; i++)
            CGameData.Instance().GetSceneProgress().UpdateLevelProcess(0, i, EMedalType.EN_MEDAL_NORMAL, new bool[3], true);
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_0/item") != null, 3000, "the chapter's levels");
        Game.Touch("prefab_ui_scenelevel_panel/ReturnButton_");
        Game.StepUntil(() => Game.FindPath("prefab_ui_world_panel/HeroPreviewButton_") != null, 3000, "the world map again");
    }

    static void OpenTheMonksWindow()
    {
        Game.Touch("prefab_ui_world_panel/DevelopButton_");
        Game.StepUntil(() => Game.Find<CSystemDevelopUIManager>() != null && Game.Label("LevelLabel") != "", 600, "the monk's window");
    }

    static CTowerData Hero(int id) { return CGameData.Instance().TowerList_.First(t => t.templeteID == id); }

    static bool Active(string path) { return Game.FindPath(path) != null; }

    static CTangSengData Monk { get { return CGameData.Instance().GetCrystalData(); } }

    static string[] Logs() { return CGameData.Instance().GetWriteGameLogMgr().LogList.Select(l => l.LogType).ToArray(); }

    // Job: Tang Seng fed: the world map's button opens his window (level, exp, satiation, the foods he has); a food
    // touched and given raises his satiation; each minute he digests one into 10 exp; 100 exp make level 2, its window
    // shows the reward (diamonds and foods) and a free point more; the strengthen page adds a point to an element.
    [Fact]
    public void TheMonkIsFedDigestsLevelsUpAndTakesAPoint()
    {
        Game.ANewPlayerOnTheWorldMap();
        OpenTheMonksWindow();
        Assert.Equal("1", Game.Label("LevelLabel"));
        Assert.Equal("0/100", Game.Label("ExpLabel"));
        Assert.Equal("0/12", Game.Label("SatiationLabel"));
        Assert.Equal("八豆糍肠", Game.Label("GoodsName"));
        int beans = Monk.GoodsList[0].Number;
        Assert.Equal(beans.ToString(), Game.Label("GoodsList0/Have/Label"));
        Assert.Equal("texture_goods_202_0", Game.Sprite("GoodsList1/Have/Icon"));

        // Fed all his beans; a 长番茄子 bought in the food shop (40 diamonds) and fed too.
        for (int i = 0; i < beans; i++) Game.Touch("FeedObj/AddPowerButton");
        Engine.Step(10);
        Assert.Equal(beans + "/12", Game.Label("SatiationLabel"));
        Assert.Equal("0", Game.Label("GoodsList0/Have/Label"));
        int diamonds = CGameData.Instance().GetAllDiamond();
        Game.Touch("FeedObj/GoodsList2");
        Game.StepUntil(() => Game.FindPath("FoodGrid/3/BuyButton") != null, 600, "the food shop");
        Game.Touch("FoodGrid/3/BuyButton");
        Engine.Step(30);
        Assert.Equal(diamonds - 40, CGameData.Instance().GetAllDiamond());
        Game.Touch("FoodCloseButton");
        Game.Touch("FeedObj/GoodsList2");
        Game.Touch("FeedObj/AddPowerButton");
        Engine.Step(10);
        Assert.Equal((beans + 5) + "/12", Game.Label("SatiationLabel"));

        // A minute: one digested into 10 exp.
        Engine.Step(60 * 30);
        Assert.Equal((beans + 4) + "/12", Game.Label("SatiationLabel"));
        Assert.Equal("10/100", Game.Label("ExpLabel"));
        Assert.Contains("CDigestionLog", Logs());

        // The rest digested: 100 exp make level 2.
        Game.StepUntil(() => Monk.Level == 2, 60 * 30 * 12, "level 2");
        Game.StepUntil(() => Game.Find<CSystemTangSengUpgradeUIManager>() != null, 600, "the level-up window");
        Assert.Contains("CLevelUpLog", Logs());
        Assert.Equal("2", Game.Label("LevelLabel"));
        Assert.Equal("1", Game.Label("OldLevel"));
        Assert.Equal("2", Game.Label("NewLevel"));
        Assert.Equal("14", Game.Label("NewSatiety"));
        Assert.Equal(diamonds - 40 + 20, CGameData.Instance().GetAllDiamond());
        Game.Touch("prefab_ui_develop_upgrade_panel/CloseButton");
        Game.StepUntil(() => Game.Find<CSystemTangSengUpgradeUIManager>() == null, 600, "the level-up window closed");
        Assert.Equal("1", Game.Label("GoodsList0/Have/Label"));
        Assert.Equal("1", Game.Label("GoodsList1/Have/Label"));

        // The strengthen page: two free points; one to fire.
        Game.Touch("StrengButton");
        Game.StepUntil(() => Game.FindPath("StrengObj/PropertyList4") != null, 600, "the strengthen page");
        Assert.Equal("2", Game.Label("PropertyNumber"));
        Game.Touch("StrengObj/PropertyList4");
        Game.Touch("StrengObj/StrengAdd");
        Engine.Step(10);
        Assert.Equal(1, Monk.PropertyAdd5);
        Assert.Equal("1/2", Game.Label("PropertyList4/PropertyLabel_"));
        Assert.Equal("1", Game.Label("PropertyNumber"));
        Assert.Contains("CAddPointLog", Logs());
        Assert.Empty(Engine.errors);
    }

    // Rule: exp makes levels, each level's exp from TangSeng_Config (100, 200, 300, 400: 1000 from level 1 to 5), the
    // rest kept; he digests while the game is closed too; each level gives a free point and more satiation; level 5
    // unlocks his second skill (金钵), shown in his window and in the level-up window that the window opens.
    [Fact]
    public void ExpMakesLevelsAndUnlocksHisSkills()
    {
        Game.ANewPlayerOnTheWorldMap();
        Assert.Equal(new[] { true, false, false, false }, Monk.SkillUnlockList);

        // One meal in him and 1090 exp earned; the game closed, started again two minutes later: the meal digested
        // into 10 exp, 1100 make four levels and 100 over.
        Monk.Strength = 1;
        Monk.Exp = 1090;
        Monk.DataTime = System.DateTime.Now.AddMinutes(-2).ToString();
        CGameDataConfig.Instance().WriteCrystalData(Monk);
        Game.Restart();
        Game.LoginDone();
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
        Assert.Equal(5, Monk.Level);
        Assert.Equal(1 + 4, Monk.PropertyCount);
        Assert.Equal(new[] { true, true, false, false }, Monk.SkillUnlockList);
        Assert.Contains(CGameData.Instance().GetWriteGameLogMgr().LogList, l => l.LogType == "CLevelUpLog" && l.LogData.Contains("\"Level_num\":4"));

        OpenTheMonksWindow();
        Assert.Equal("5", Game.Label("LevelLabel"));
        Assert.Equal("100/500", Game.Label("ExpLabel"));
        Assert.Equal("0/20", Game.Label("SatiationLabel"));
        Assert.True(Active("SkillList1/skill"), "金钵 open at level 5");
        Assert.False(Active("SkillList1/lock"));
        Assert.False(Active("SkillList2/skill"));
        Assert.Equal("10级解锁", Game.Label("SkillList2/lock/Label"));

        Game.StepUntil(() => Game.Find<CSystemTangSengUpgradeUIManager>() != null, 600, "the level-up window");
        Assert.Equal("5", Game.Label("NewLevel"));
        Assert.Equal("解锁技能", Game.Label("prefab_ui_develop_upgrade_panel/Name"));
        Assert.Equal("texture_goods_302", Game.Sprite("SkillIcon"));
        Assert.Equal("范围2格，持续3秒", Game.Label("SkillDesc"));
        Assert.Empty(Engine.errors);
    }

    // Job: his skills used in a battle: a monk of level 5 in the first level, with no hero on the field (the guide's
    // hero built and sold at once): as the enemies come near, he casts 金钵 (his second skill), and again once its
    // 25 seconds' cooldown (TangSengSkill_Config) are over.
    [Fact]
    public void HeCastsHisSkillsInABattle()
    {
        Game.ANewPlayerOnTheWorldMap();
        Object.DontDestroyOnLoad(new GameObject("Watcher").AddComponent<SkillWatcher>().gameObject);
        Monk.Level = 5;
        Monk.InitTemplete();
        Game.TheFirstLevelsBattleWithNoHero();
        Game.StepUntil(() => SkillWatcher.Casts.Count >= 2, 9000, "two casts of 金钵");
        Assert.InRange(SkillWatcher.Casts[1] - SkillWatcher.Casts[0], 25f, 26f);
        Assert.Empty(Engine.errors);
    }

    // Records when Tang Seng (the crystal) begins his second skill.
    class SkillWatcher : MonoBehaviour
    {
        public static readonly System.Collections.Generic.List<float> Casts = new System.Collections.Generic.List<float>();
        EStatusType last_;
        void Awake() { Casts.Clear(); }
        void Update()
        {
            GameObject crystal = GameObject.Find("Crystal");
            CAction action = crystal != null ? crystal.GetComponent<CAction>() : null;
            if (action == null) return;
            if (action.CurStatusType_ == EStatusType.Skill2 && last_ != EStatusType.Skill2) Casts.Add(Time.time);
            last_ = action.CurStatusType_;
        }
    }

    // Rule: points go only where they are free: a new monk has one; an element takes no more than his level allows
    // (the next needs level 2); with none free the add does nothing. A reset for 100 diamonds gives them back; without
    // the diamonds it is refused.
    [Fact]
    public void PointsGoOnlyWhereTheyAreFree()
    {
        Game.ANewPlayerOnTheWorldMap();
        OpenTheMonksWindow();
        Game.Touch("StrengButton");
        Game.StepUntil(() => Active("StrengObj/PropertyList0"), 600, "the strengthen page");
        Assert.Equal("1", Game.Label("PropertyNumber"));
        Assert.Equal(Color.black, Game.FindPath("StrengObj/ResetButton").GetComponent<UISprite>().color);
        Game.Touch("StrengObj/StrengAdd");
        Engine.Step(10);
        Assert.Equal("1/1", Game.Label("PropertyList0/PropertyLabel_"));
        Assert.False(Active("StrongObj"));
        Assert.Equal("2", Game.Label("StrongLevel"));

        // Nothing free: 木 takes none.
        Game.Touch("StrengObj/PropertyList1");
        Assert.Equal("0", Game.Label("PropertyNumber"));
        Assert.Equal(Color.black, Game.FindPath("StrengObj/StrengAdd").GetComponent<UISprite>().color);
        Game.Touch("StrengObj/StrengAdd");
        Engine.Step(10);
        Assert.Equal(0, Monk.PropertyAdd2);
        Assert.Equal(0, Monk.PropertyCount);

        // The reset: 100 diamonds (the prologue's drop may have added some), the point back.
        int diamonds = CGameData.Instance().GetAllDiamond();
        Assert.InRange(diamonds, 100, 199);
        Game.Touch("StrengObj/ResetButton");
        Game.StepUntil(() => Game.Shows("花费100钻石重置所有属性点"), 600, "the reset asked");
        Game.Touch("OkButton_");
        Engine.Step(10);
        Assert.Equal(diamonds - 100, CGameData.Instance().GetAllDiamond());
        Assert.Equal(0, Monk.PropertyAdd1);
        Assert.Equal(1, Monk.PropertyCount);
        Assert.Contains(CGameData.Instance().GetWriteGameLogMgr().LogList, l => l.LogType == "CAddPointLog" && l.LogData.Contains("\"RePoint\":1"));

        // Again, without the diamonds: refused, the shop offered.
        Game.Touch("StrengObj/PropertyList2");
        Game.Touch("StrengObj/StrengAdd");
        Game.Touch("StrengObj/ResetButton");
        Game.Touch("OkButton_");
        Game.StepUntil(() => Game.Shows("钻石不足,是否前往商城购买？"), 600, "the reset refused");
        Assert.Equal(1, Monk.PropertyAdd3);
        Assert.Equal(0, Monk.PropertyCount);
        Assert.Empty(Engine.errors);
    }

    // Job: the heroes' book: Sun Wukong owned with his star, 猪八戒 collected in part, the others unknown; Sun Wukong's
    // info with his 10 chips of 10, the star advanced with them: the advance shown (one star, then two), the chips
    // spent, the book showing two stars.
    [Fact]
    public void TheHeroesBookShowsTheHeroesAndAStarIsAdvancedWithChips()
    {
        ANewPlayerWithSixLevelsWon();
        CGameData.Instance().AddTowerChip(1, 10);
        CGameData.Instance().AddTowerChip(3, 4);
        Game.Touch("prefab_ui_world_panel/HeroPreviewButton_");
        Game.StepUntil(() => Active("HeroListGrid/200001"), 600, "the heroes' book");
        Assert.Equal("孙悟空", Game.Label("HeroListGrid/200001/TowerName"));
        Assert.True(Active("HeroListGrid/200001/Bg_Guang"), "Sun Wukong can advance");
        Assert.True(Active("HeroListGrid/200001/StarGrid/StarList0"));
        Assert.False(Active("HeroListGrid/200001/StarGrid/StarList1"));
        Assert.Equal(Color.black, Game.FindPath("HeroListGrid/406003/Head").GetComponent<UISprite>().color);
        Assert.Equal(0.4f, Game.FindPath("HeroListGrid/406003/Progress").GetComponent<UISprite>().fillAmount, 3);
        Assert.Equal("texture_common_figure_4", Game.Sprite("HeroListGrid/500002/Bg"));
        Assert.Null(Game.FindPath("HeroListGrid/500002/Head"));

        Game.Touch("HeroListGrid/200001");
        Game.StepUntil(() => Active("ModelShow/prefab_tower_wukong_3(Clone)"), 600, "Sun Wukong's info");
        Assert.Equal("孙悟空", Game.Label("HeroName"));
        Assert.Equal("10/10", Game.Label("DebrisValue"));
        Assert.Equal(Color.white, Game.FindPath("AdvancedButton").GetComponent<UISprite>().color);

        Game.Touch("AdvancedButton");
        Game.StepUntil(() => Active("AdvancedPanel"), 600, "the advance");
        Assert.True(Active("StarList_10") && !Active("StarList_11"), "one star before");
        Assert.True(Active("StarList_21") && !Active("StarList_22"), "two stars after");
        Assert.Equal(2, Hero(1).TowerStar);
        Assert.Equal(0, Hero(1).ChipNumber_);
        Assert.Equal("0/20", Game.Label("DebrisValue"));
        Assert.Contains(CGameData.Instance().GetWriteGameLogMgr().LogList, l => l.LogType == "CEvolutionLog" && l.LogData.Contains("\"star\":2"));

        Game.Touch("AdvancedPanel/CloseBtn");
        Game.Touch("prefab_ui_heroinfo_panel/CloseButton");
        Game.StepUntil(() => Active("HeroListGrid/300001/StarGrid/StarList1"), 600, "the book with two stars");
        Assert.False(Active("HeroListGrid/300001/Bg_Guang"));
        Assert.Empty(Engine.errors);
    }

    // Rule: a star takes the chips of its step (10, 20, 50, 100; none past 5 stars). Short of them, the advance offers
    // the missing chips for 100 diamonds each: taken when the diamonds are there, refused when not.
    [Fact]
    public void AStarTakesItsChips()
    {
        Assert.Equal(new[] { 10, 20, 50, 100 }, new[] { 1, 2, 3, 4 }.Select(CGlobleConfig.GetHeroDebrisMax));
        ANewPlayerWithSixLevelsWon();
        CTowerData wukong = Hero(1);
        Assert.False(wukong.CanAdvanced());
        CGameData.Instance().AddTowerChip(1, 9);
        Assert.False(wukong.CanAdvanced());
        Assert.Equal(HeroPreviewState.Possess, CSystemHeroPreviewDataManager.Instance().GetHeroState(wukong));

        Game.Touch("prefab_ui_world_panel/HeroPreviewButton_");
        Game.Touch("HeroListGrid/300001");
        Game.StepUntil(() => Active("ModelShow/prefab_tower_wukong_3(Clone)"), 600, "Sun Wukong's info");
        Assert.Equal("9/10", Game.Label("DebrisValue"));
        Assert.Equal(Color.black, Game.FindPath("AdvancedButton").GetComponent<UISprite>().color);

        // One chip short: bought for 100 of the player's diamonds, the star advanced.
        int diamonds = CGameData.Instance().GetAllDiamond();
        Game.Touch("AdvancedButton");
        Game.StepUntil(() => Game.Shows("是否花费100钻石立即补充1个碎片?"), 600, "the chip offered");
        Game.Touch("OkButton_");
        Game.StepUntil(() => Active("AdvancedPanel"), 600, "the advance");
        Assert.Equal(2, wukong.TowerStar);
        Assert.Equal(diamonds - 100, CGameData.Instance().GetAllDiamond());
        Game.Touch("AdvancedPanel/CloseBtn");

        // 20 short, no diamonds: refused.
        Game.Touch("AdvancedButton");
        Game.StepUntil(() => Game.Shows("是否花费2000钻石立即补充20个碎片?"), 600, "the chips offered");
        Game.Touch("OkButton_");
        Game.StepUntil(() => Game.Shows("钻石不足，是否充值"), 600, "refused");
        Assert.Equal(2, wukong.TowerStar);

        // Five stars: no more advance, whatever the chips.
        wukong.TowerStar = 5;
        CGameData.Instance().AddTowerChip(1, 100);
        Assert.False(wukong.CanAdvanced());
        Assert.Equal(HeroPreviewState.Possess, CSystemHeroPreviewDataManager.Instance().GetHeroState(wukong));
        Assert.Empty(Engine.errors);
    }
}
