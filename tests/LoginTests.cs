using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Login, as a new user would, with the game server and web stand-ins: the start, the login window, and a new player's
// way to the world map through the prologue that the newbie guide leads.
public class LoginTests
{
    // Each step of the guide: what it shows (its words, or the object it puts under its touch frame), then the object
    // that the player touches.
    static readonly string[][] Prologue =
    {
        new[] { "妖怪要来吃唐僧肉了", "AllCollider" }, new[] { "师父莫怕", "NextRight" },
        new[] { "Control/TowerBox_33", "Control" }, new[] { "Control/game_20", "Control" }, new[] { "看我乾坤圈", "NextRight" },
        new[] { "打败妖怪获得了能量", "AllCollider" }, new[] { "Control/game_skill", "Control" },
        new[] { "Control/game_SkillButton", "Control" }, new[] { "技能威力巨大", "NextRight" },
        new[] { "最后一个妖怪来了", "AllCollider" }, new[] { "Control/NatureRoot_57", "Control" }, new[] { "俺老孙来也", "NextRight" },
        new[] { "Control/TowerBox_33", "Control" }, new[] { "Control/game_Upgrade", "Control" },
        new[] { "升级后的英雄更厉害", "NextRight" }, new[] { "多谢两位徒儿", "NextLeft" },
    };

    static bool Shows(string what)
    {
        if (what.Contains("/")) return Player.Touch.Find(what) != null;
        return Engine.rootObjects.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Any(l => l.text.Contains(what));
    }

    // A person reads the screen for a moment, then touches.
    static void Touch(string name)
    {
        Engine.Step(30);
        Game.StepUntil(() => Player.Touch.Find(name) != null, 3000, name);
        Player.Touch.Click(Player.Touch.Find(name));
    }

    [Fact]
    public void ANewPlayerLogsInPlaysThePrologueAndReachesTheWorldMap()
    {
        var server = new GameServer.Server(GameServer.Server.DefaultPort, GameServer.Server.ShippedReplies);
        var web = new GameServer.WebServer(GameServer.WebServer.DefaultPort, GameServer.WebServer.ShippedWeb, server.Port);
        server.Start();
        web.Start();
        try
        {
            foreach (string host in GameServer.WebServer.Hosts) WWW.hostMap[host] = "127.0.0.1:" + web.Port;
            Game.Start();
            Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess, 3000, "the login");
            Touch("EnterGameButton_");
            foreach (string[] step in Prologue)
            {
                Game.StepUntil(() => Shows(step[0]), 6000, step[0]);
                Touch(step[1]);
            }
            Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000);

            Assert.True(Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4));
            Assert.Empty(Engine.errors);
        }
        finally
        {
            WWW.hostMap.Clear();
            Engine.Reset();
            web.Stop();
            server.Stop();
        }
    }
}
