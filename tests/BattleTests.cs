using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The first level played to its end as a new player plays it after the prologue, without the server stand-ins: won
// with the guide's hero and two more beside him, lost with none; the settlement window, the progress saved and shown.
public class BattleTests
{
    // From the program's start, through the prologue, the world map and the tower selection, into the first level's
    // battle where the guide says to touch a free place.
    static void TheFirstLevelsBattle()
    {
        Game.Start();
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess, 3000, "the login");
        Game.Touch("EnterGameButton_");
        Game.PlayPrologue();
        Game.Touch("prefab_ui_world_panel/0");
        Game.FollowGuide("选择第一关");
        Game.FollowGuide("选择孙悟空出战");
        Game.FollowGuide("开始战斗");
        Game.FollowGuide("在空地上召唤英雄", "AllCollider");
        Game.StepUntil(() => Game.Shows("点击空地"), 3000, "点击空地");
    }

    static void Build(string place)
    {
        Game.Touch("TowerBoxRoot/" + place);
        Game.Touch("TowerRoot_/0");
    }

    // Job: the first level won with Sun Wukong on the guide's place and two more beside him: the win settlement shows
    // the level, its stars and tasks; the progress is saved, and the world map shows the level's stars and the next
    // level open.
    [Fact]
    public void TheFirstLevelIsWonAndTheMapShowsIt()
    {
        TheFirstLevelsBattle();
        Game.Touch("Control");
        Build("30");
        Build("31");
        Build("29");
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
        Assert.Equal("1/3", Game.Label("0/BattleRow/BattleLabel_"));
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_1/item") != null, 3000, "the chapter's levels");
        Assert.Equal(stars, Game.Stars("LevelList_0/item").Count(x => x == "*"));
        Assert.Equal("texture_Scenelevel_Mark_Atbattle", Game.Sprite("LevelList_1/item/LevelSprite_"));
        Assert.Empty(Engine.errors);
    }

    // Job: the first level lost with no hero on the field: the guide's hero built (the enemies come) and sold at once;
    // the monk's life runs out, the revival declined, the fail settlement shows; the level stays unwon.
    [Fact]
    public void TheFirstLevelIsLostWithNoHero()
    {
        TheFirstLevelsBattle();
        Game.Touch("Control");
        Build("30");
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
        Assert.Empty(Engine.errors);
    }
}
