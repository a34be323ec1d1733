using System;
using System.IO;
using Calratec;
using UnityEngine;
using Xunit;

// The downloads after the install: the resource pack that the world map offers (CSystemDownLoadResourceUIManager), from
// the web stand-in into the persistent data path, with its gift of diamonds; and the update check at login.
public class DownloadTests
{
    // The diamonds that the world map or a chapter's levels show.
    static string Diamonds()
    {
        return Player.Touch.Find("DiamondLabel_").GetComponent<UILabel>().text;
    }

    [Fact]
    public void TheHeroPackThatTheWorldMapOffersDownloadsFromTheWebAndGrantsItsDiamondsOnce()
    {
        using (new Game.Servers(Game.RepliesOfLevelsWon(20)))
        {
            Game.Start();
            Game.LoginDone();
            NtUniSdk.Unity3d.SdkU3d.ntLogout();    // the player leaves the guest in the SDK's own window, to sign in
            Game.Touch("EnterYiXinGameButton_");
            Game.Touch("EnterGameButton_");
            Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
            Assert.Equal("500", Diamonds());

            // The second chapter, touched twice (the first touch scrolls to it), asks for the hero pack.
            Game.Touch("prefab_ui_world_panel/1");
            Game.Touch("prefab_ui_world_panel/1");
            Game.StepUntil(() => Game.Shows("英雄资源包"), 300, "the offer");
            Game.Touch("OkButton_");
            Game.StepUntil(() => Game.Find<CSystemDownLoadResourceUIManager>() == null && Diamonds() == "800", 3000, "the download");
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "prefab_scene_201.sellelio")));
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Res1.zip")));

            // Touched again, the chapter opens without asking, and no more diamonds come; a level's map comes from the
            // downloaded bundles.
            Game.Touch("prefab_ui_world_panel/1");
            Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null, 3000, "the second chapter");
            Assert.False(Game.Shows("英雄资源包"));
            Assert.Equal("800", Diamonds());
            Game.Touch("LevelList_0/item");
            Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null
                && Game.Find<CSystemSelectTowerUIManager>().SmallMapTexture.mainTexture != null, 3000, "the level's map");
            Assert.Equal("Texture_SceneMap_Small_2_1", Game.Find<CSystemSelectTowerUIManager>().SmallMapTexture.mainTexture.name);

            // Started again, the game knows the pack is there and loads its heroes' voices from the persistent data path.
            Game.Restart();
            Game.LoginDone("the login again");
            Game.Touch("EnterGameButton_");
            Game.StepUntil(() => ISingleton<CSceneResourceDataManager>.Instance().GetAudioAssetBundleObj("select_huangpao") != null, 3000, "the pack's voices");
            Assert.True(CGameData.Instance().IsDownLoadTower);
            Assert.Empty(Engine.errors);
        }
    }

    // At login, with the network up, the update window checks for a newer version; its list of versions is empty (the
    // code reads none from anywhere), so it closes without asking, and the login goes on.
    [Fact]
    public void AtLoginTheUpdateCheckFindsNoNewerVersionAndClosesItsWindow()
    {
        using (new Game.Servers())
        {
            Game.Start();
            Game.StepUntil(() => Game.Find<CSystemUpdateUiManager>() != null, 3000, "the update check");
            Game.StepUntil(() => Game.Find<CSystemUpdateUiManager>() == null, 30, "the update window closed");
            Game.LoginDone();

            Assert.False(Game.Shows("更新"));
            Assert.Empty(Engine.errors);
        }
    }
}
