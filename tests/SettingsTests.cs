using System.IO;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    static void AtTheLogin()
    {
        Game.Start();
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess, 3000, "the login");
    }

    [Fact]
    public void ExploreLogs()
    {
        using (var servers = new Game.Servers())
        {
            AtTheLogin();
            Engine.Step(300);
            System.Console.WriteLine("RECV " + string.Join(",", servers.Server.Received.Select(r => r.Id)));
            System.Console.WriteLine("POJIE " + CGlobleConfig.IsPoJieThisApp_);
            System.Console.WriteLine("LOGS " + string.Join(",", CGameData.Instance().GetReadGameLogMgr().LogList.Select(l => l.LogType)) + " / " + string.Join(",", CGameData.Instance().GetWriteGameLogMgr().LogList.Select(l => l.LogType)));
            Game.Touch("EnterGameButton_");
            Game.PlayPrologue();
            Engine.Step(300);
            System.Console.WriteLine("RECV " + string.Join(",", servers.Server.Received.Select(r => r.Id)));
            System.Console.WriteLine("LOGS " + string.Join(",", CGameData.Instance().GetReadGameLogMgr().LogList.Select(l => l.LogType)) + " / " + string.Join(",", CGameData.Instance().GetWriteGameLogMgr().LogList.Select(l => l.LogType)));
            System.Console.WriteLine("FILES " + string.Join(",", Directory.GetFiles(Application.persistentDataPath).Select(Path.GetFileName)));
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void ExploreMap()
    {
        AtTheLogin();
        Game.Touch("EnterGameButton_");
        Game.PlayPrologue();
        for (int i = 0; i < 6; i++)
            CGameData.Instance().GetSceneProgress().UpdateLevelProcess(i / 3, i % 3, EMedalType.EN_MEDAL_NORMAL, new bool[3], true);
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_0/item") != null, 3000, "the chapter's levels");
        Game.Touch("prefab_ui_scenelevel_panel/ReturnButton_");
        Game.StepUntil(() => Game.FindPath("prefab_ui_world_panel/EnemyPreviewButton_") != null, 3000, "the world map again");
        Game.Touch("prefab_ui_world_panel/EnemyPreviewButton_");
        Game.StepUntil(() => Game.Find<CSystemEnemyPreviewUIManager>() != null, 600, "enemy book");
        Engine.Step(120);
        CSystemEnemyPreviewUIManager w = Game.Find<CSystemEnemyPreviewUIManager>();
        System.Console.WriteLine("ENEMY " + w.EnemyName.text + " | " + w.SkillName.text + " | " + string.Join(",", w.EnemyListGrid.GetComponentsInChildren<Transform>().Select(t => t.name)));
        System.Console.WriteLine("ERR1 " + string.Join("\n", Engine.errors));
        Game.Touch("EnemyListGrid/401");
        Engine.Step(120);
        System.Console.WriteLine("ENEMY " + w.EnemyName.text + " | " + w.SkillName.text + " | " + w.SkillDesc.text+ " | " + w.EnemyFE.spriteName + " | " + Game.Sprite("EnemyListGrid/401/Head") + " | " + w.SelectedFlag.transform.parent.name);
        Game.Touch("CloseButton");
        Engine.Step(60);
        CGameData.Instance().UserLife(1);
        Engine.Step(120);
        System.Console.WriteLine("LIFE " + CGameData.Instance().LifeNum + " " + CGameData.Instance().LifeRecoverTime + " " + Game.Label("prefab_ui_world_panel/LifeLabel_"));
        System.Console.WriteLine("ERR2 " + string.Join("\n", Engine.errors));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void ExploreGift()
    {
        string dir = Replies("1032.json", "{ \"status\": \"OK\", \"items\": \"101_20|201_2\" }");
        using (var servers = new Game.Servers(dir))
        {
            AtTheLogin();
            int diamonds = CGameData.Instance().GetAllDiamond();
            Game.Touch("SettingButton_");
            Game.Touch("ExchangeCode");
            Engine.Step(10);
            Game.Find<CSystemSettingUIManager>().Input.text = "TATA2015";
            Game.Touch("SureButton");
            Engine.Step(120);
            System.Console.WriteLine("RECV " + string.Join(",", servers.Server.Received.Select(r => r.Id)));
            System.Console.WriteLine("DIAM " + diamonds + " -> " + CGameData.Instance().GetAllDiamond());
            System.Console.WriteLine("LIST " + (Game.Find<CSystemGoodsListUiManager>() != null) + " " + string.Join(",", Engine.rootObjects.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Where(l => l.name == "Number").Select(l => l.text)));
            System.Console.WriteLine("ERR1 " + string.Join("\n", Engine.errors));
            CGlobleConfig.IsShowScreenShot_ = false;
            CGlobleConfig.IsWinScene_ = true;
            ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHARE_PANEL);
            Game.Touch("ShareHaoYouButton_");
            Engine.Step(60);
            System.Console.WriteLine("SHARE " + (Game.Find<CSystemShareUIManager>() != null) + " " + CGameData.Instance().GetDayTaskData()[6].IsComplete);
            System.Console.WriteLine("ERR2 " + string.Join("\n", Engine.errors));
            Assert.Empty(Engine.errors);
        }
    }

    static string Replies(string file, string json)
    {
        string dir = Path.Combine(Path.GetTempPath(), "tataxiyou-tests", System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string shipped in Directory.GetFiles(GameServer.Server.ShippedReplies))
            File.Copy(shipped, Path.Combine(dir, Path.GetFileName(shipped)));
        File.WriteAllText(Path.Combine(dir, file), json);
        return dir;
    }

    [Fact]
    public void Explore()
    {
        AtTheLogin();
        Game.Touch("SettingButton_");
        Game.StepUntil(() => Game.Find<CSystemSettingUIManager>() != null, 600, "settings");
        Engine.Step(60);
        System.Console.WriteLine("ERR1 " + string.Join("\n", Engine.errors));
        Game.Touch("CloseButton");
        Engine.Step(60);
        Game.Touch("HelpButton_");
        Game.StepUntil(() => Game.Find<CSystemHelpUIManager>() != null, 600, "help");
        Engine.Step(60);
        Game.Touch("RightButton");
        Engine.Step(60);
        System.Console.WriteLine("ERR2 " + string.Join("\n", Engine.errors));
        Game.Touch("CloseButton");
        Engine.Step(60);
        Game.Touch("CustomerService");
        Engine.Step(60);
        System.Console.WriteLine("CUSTOM " + (Game.Find<CSystemCustomUIManager>() != null));
        System.Console.WriteLine("ERR3 " + string.Join("\n", Engine.errors));
        Assert.Empty(Engine.errors);
    }
}
