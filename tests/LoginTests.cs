using System;
using System.IO;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// Login, as a new user would, with the game server and web stand-ins: the start, the login window, and a new player's
// way to the world map through the prologue that the newbie guide leads; the account login through the SDK, a second
// start, a refused login, logout, and the server's errors as CNetWorkErrorCallBack handles them.
public class LoginTests
{
    [Fact]
    public void ANewPlayerLogsInPlaysThePrologueAndReachesTheWorldMap()
    {
        using (new Game.Servers())
        {
            Game.ANewPlayerOnTheWorldMap();

            Assert.True(Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4));
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void AnAccountLogsInThroughTheSdkWithThePlayerThatTheServerSends()
    {
        using (var servers = new Game.Servers())
        {
            Game.Start();
            AccountLogin();
            EnterTheWorldMap();

            // 1001.json: 120 diamonds bought and 380 free, Tang Seng at level 4.
            Assert.Equal("500", Player.Touch.Find("DiamondLabel_").GetComponent<UILabel>().text);
            Assert.Equal(10001, CGameData.Instance().GetPlayerDeviceData().UseID);
            Assert.Equal(4, CGameData.Instance().GetCrystalData().Level);
            Assert.Equal(new[] { 1012, 1001 }, servers.Server.Received.Select(r => r.Id).Where(id => id == 1012 || id == 1001));
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void ASecondStartLogsInWithTheSavedAccountAndReachesTheWorldMap()
    {
        using (var servers = new Game.Servers())
        {
            Game.Start();
            AccountLogin();
            EnterTheWorldMap();

            Game.Restart();
            EnterTheWorldMap();

            Assert.Equal("500", Player.Touch.Find("DiamondLabel_").GetComponent<UILabel>().text);
            Assert.Equal(10001, CGameData.Instance().GetPlayerDeviceData().UseID);
            // No second check nor player from the server: the account and its data are the saved ones.
            Assert.Single(servers.Server.Received, r => r.Id == 1012);
            Assert.Single(servers.Server.Received, r => r.Id == 1001);
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void ALoginThatTheServerRefusesStaysOnTheLoginWindow()
    {
        using (var servers = new Game.Servers(Game.Replies("1012.json", "{ \"code\": \"401\", \"status\": \"1\", \"player_id\": \"-1\" }")))
        {
            Game.Start();
            AccountLogin();
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1012), 3000, "the check");

            // The code shows no message for it: the window keeps its account button, and the user can try again.
            Game.Touch("EnterYiXinGameButton_");
            Game.StepUntil(() => servers.Server.Received.Count(r => r.Id == 1012) == 2, 3000, "the second check");
            Assert.Null(Player.Touch.Find("EnterGameButton_"));
            Assert.False(CGlobleConfig.IsLoginSuccess);
            Assert.DoesNotContain(servers.Server.Received, r => r.Id == 1001);
            Assert.Empty(Engine.errors);
        }
    }

    [Fact]
    public void LogoutReturnsToTheLoginWindow()
    {
        using (var servers = new Game.Servers())
        {
            Game.Start();
            AccountLogin();
            EnterTheWorldMap();
            Game.Touch("ReturnButton_");
            Game.LoggedIn();

            SdkLogout();
            Game.StepUntil(() => Player.Touch.Find("EnterYiXinGameButton_") != null, 3000, "the account login button");

            Assert.Null(Player.Touch.Find("EnterGameButton_"));
            Assert.False(CGlobleConfig.IsLoginSuccess);
            Assert.Equal(0, ISingleton<CGameDataConfig>.Instance().ReadLastLoginData().UserID);
            Assert.Empty(Engine.errors);
        }
    }

    // CNetWorkErrorCallBack: codes 4, 12, 201, 203 forget the player's save and the last login, and load the level again
    // (the tests load no scene: the level's objects are gone).
    [Fact]
    public void TheServersCheckFailureForgetsTheSavedAccountAndReloadsTheLevel()
    {
        using (new Game.Servers(Game.Replies("1077.error.json", "{ \"code\": 12 }")))
        {
            Game.Start();
            AccountLogin();
            Game.LoggedIn();
            Game.Touch("EnterGameButton_");   // with an account, the game first asks for the undelivered orders (1077)
            Game.StepUntil(() => GameObject.Find("UIRoot") == null, 3000, "the level loaded again (the scene's objects gone)");

            Assert.Equal(0, ISingleton<CGameDataConfig>.Instance().ReadLastLoginData().UserID);
            Assert.False(ISingleton<CGameDataConfig>.Instance().isPlayerFileExist());
            Assert.Empty(Engine.errors);
        }
    }

    // CNetWorkErrorCallBack: code 902 shows its message in a dialog without buttons that a touch closes.
    [Fact]
    public void TheServersError902ShowsItsMessageUntilTouched()
    {
        using (new Game.Servers(Game.Replies("1043.error.json", "{ \"code\": 902 }")))
        {
            Game.Start();
            Game.StepUntil(() => Game.Shows("补签次数超过上限！"), 3000, "the message");
            Assert.Null(Player.Touch.Find("prefab_ui_dialog_panel/OkButton_"));

            Game.Touch("prefab_ui_dialog_panel");
            Game.StepUntil(() => !Game.Shows("补签次数超过上限！"), 100, "the message closed");
            Assert.Empty(Engine.errors);
        }
    }

    // The account login as a user reaches it: the login window after the start's guest login; the SDK's own logout turns
    // it back to its account button; touching that signs in through the SDK, and the server checks the account (1012).
    static void AccountLogin()
    {
        Game.LoggedIn();
        SdkLogout();
        Game.Touch("EnterYiXinGameButton_");
    }

    // The SDK's own logout (the user's choice in its float button, which the game shows once logged in), a moment after
    // the screen shows.
    static void SdkLogout()
    {
        Engine.Step(30);
        NtUniSdk.Unity3d.SdkU3d.ntLogout();
    }

    static void EnterTheWorldMap()
    {
        Game.LoggedIn();
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
    }
}
