using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Login, as a new user would, with the game server and web stand-ins: the start, the login window, and a new player's
// way to the world map through the prologue that the newbie guide leads.
public class LoginTests
{
    [Fact]
    public void ANewPlayerLogsInPlaysThePrologueAndReachesTheWorldMap()
    {
        using (new Game.Servers())
        {
            Game.Start();
            Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess, 3000, "the login");
            Game.Touch("EnterGameButton_");
            Game.PlayPrologue();

            Assert.True(Calratec.CGameData.Instance().GetNewbieGuideProgress().GetNewbieGuideComplete(4));
            Assert.Empty(Engine.errors);
        }
    }
}
