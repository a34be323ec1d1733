using System.Collections.Generic;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class FieldTests
{
    readonly ITestOutputHelper output;
    public FieldTests(ITestOutputHelper output) { this.output = output; }

    static void ALevelsBattle(int level)
    {
        Game.Start();
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess && Player.Touch.Find("EnterGameButton_") != null, 3000, "the login");
        Engine.Step(30);
        NtUniSdk.Unity3d.SdkU3d.ntLogout();
        Game.Touch("EnterYiXinGameButton_");
        Game.StepUntil(() => CGlobleConfig.IsLoginSuccess && Player.Touch.Find("EnterGameButton_") != null, 3000, "the account login");
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_0/item") != null, 3000, "the chapter's levels");
        Game.Touch("LevelList_" + (level - 1) + "/item");
        Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null && Game.FindPath("LevelNumber").GetComponent<UILabel>().text != "", 3000, "the tower selection");
        Game.Touch("TowerGrid/01");
        Game.Touch("TowerGrid/02");
        Game.Touch("StartBattleButton");
        Game.StepUntil(() => CGameSceneControl.Instance().SceneData_ != null && CGameSceneControl.Instance().SceneData_.ID == level && Game.FindPath("WaveNumLabel") != null && CGlobleConfig.IsCreateTower_, 3000, "the battle");
    }

    [Theory]
    [InlineData(2, "31,57,33,59,35,61,15,67")]
    [InlineData(3, "48,8,85,5,82,2")]
    public void Explore(int level, string boxes)
    {
        using (new Game.Servers())
        {
        try { ALevelsBattle(level); } catch (System.Exception ex) { output.WriteLine(ex.Message); foreach (var e in Engine.errors.Take(10)) output.WriteLine("ERR " + e); output.WriteLine(Player.Touch.Tree()); return; }
        Messenger.AddListener<SChoseType>(ESystemEventType.EN_CHOSE_THING_EVENT_UI, t => output.WriteLine("CHOSE " + t.type + " " + t.index));
        output.WriteLine("GOLD " + CGameSceneControl.Instance().iGold + " boxes " + string.Join(",", CGameSceneControl.Instance().TowerBoxList.Keys));
        int k = 0;
        var todo = new Queue<string>(boxes.Split(','));
        while (todo.Count > 0 && CGameSceneControl.Instance().iGold >= 140) { Game.Touch("TowerBoxRoot/" + todo.Dequeue()); Game.Touch("TowerRoot_/" + (k++ % 2)); }
        var seen = new HashSet<string>();
        for (int f = 0; f < 20000; f++)
        {
            Engine.Step();
            foreach (var e in ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList()) seen.Add(e.GetType().Name + e.Data_.templete_.ID_);
            if (f % 100 == 0 && todo.Count > 0 && CGameSceneControl.Instance().iGold >= 140) { Game.Touch("TowerBoxRoot/" + todo.Dequeue()); Game.Touch("TowerRoot_/" + (k++ % 2)); }
            if (f % 300 == 0)
                output.WriteLine(f + ": wave " + Game.Label("WaveNumLabel") + " enemies " + ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList().Count + " life " + ISingleton<CSceneDataManager>.Instance().CrystalAction_?.CurHp_ + " gold " + Game.Label("TotalCoinLabel") + " towers " + ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList().Count + " errors " + Engine.errors.Count);
            if (Game.Find<CSystemWinSettleUIManager>() != null || Game.Find<CSystemGetLifeUIManager>() != null) { output.WriteLine("end at " + f + " win " + (Game.Find<CSystemWinSettleUIManager>() != null)); break; }
        }
        output.WriteLine(string.Join(" ", seen));
        {
        }
        foreach (var e in Engine.errors.Take(10)) output.WriteLine(e.ToString());
        }
    }
}
