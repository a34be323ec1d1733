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
    // A new player from the program's start through the prologue to the world map (a new device logs in as a guest).
    static void ANewPlayerOnTheWorldMap()
    {
        Game.Start();
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess, 3000, "the login");
        Game.Touch("EnterGameButton_");
        Game.PlayPrologue();
    }

    static CTangSengData Monk { get { return CGameData.Instance().GetCrystalData(); } }

    static string[] Logs() { return CGameData.Instance().GetWriteGameLogMgr().LogList.Select(l => l.LogType).ToArray(); }

    // Job: Tang Seng fed: the world map's button opens his window (level, exp, satiation, the foods he has); a food
    // touched and given raises his satiation; each minute he digests one into 10 exp; 100 exp make level 2, its window
    // shows the reward (diamonds and foods) and a free point more; the strengthen page adds a point to an element.
    [Fact]
    public void TheMonkIsFedDigestsLevelsUpAndTakesAPoint()
    {
        ANewPlayerOnTheWorldMap();
        Game.Touch("prefab_ui_world_panel/DevelopButton_");
        Game.StepUntil(() => Game.Find<CSystemDevelopUIManager>() != null && Game.Label("LevelLabel") == "1", 600, "the monk's window");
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
}
