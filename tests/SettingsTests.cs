using System;
using System.IO;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The windows around the battles as a new player finds them: the settings, help and customer service of the login
// window, gift codes from the server and the goods they give, the enemy book, strength recovering on the world map,
// the share through the SDK, the achievements' push notice; and the game logs kept until the server answers.
public class SettingsTests
{
    // From the program's start to the login window, logged in (offline as a guest, or through the server stand-in).
    static void AtTheLogin()
    {
        Game.Start();
        Game.LoggedIn();
    }

    // A new player through the prologue to the world map.
    static void OnTheWorldMap()
    {
        AtTheLogin();
        Game.Touch("EnterGameButton_");
        Game.PlayPrologue();
    }

    // The settings window's gift code typed and sent.
    static void SendGiftCode(string code)
    {
        Game.Touch("SettingButton_");
        Game.Touch("ExchangeCode");
        Game.StepUntil(() => Game.Find<CSystemSettingUIManager>().CodePanel.gameObject.activeSelf, 60, "the code panel");
        Player.Touch.Type(Game.FindPath("Input"), code);
        Game.Touch("SureButton");
    }

    // Job: the settings window from the login window: the player's record and ID; music and sound turned off and on
    // again (the audio manager follows, the switch shows it); closed. The account button stays hidden: the code hides it.
    [Fact]
    public void TheSettingsShowTheRecordAndTurnMusicAndSound()
    {
        AtTheLogin();
        Game.Touch("SettingButton_");
        Game.StepUntil(() => Game.Find<CSystemSettingUIManager>() != null && Game.FindPath("UserIDLabel") != null && Game.Label("UserIDLabel") != "", 600, "the settings");
        Assert.Equal("0/40", Game.Label("SceneCup"));
        Assert.Equal("0", Game.Label("KillEnemy"));
        Assert.Equal("ID:" + CGameData.Instance().GetPlayerDeviceData().UseID, Game.Label("UserIDLabel"));
        Assert.Null(Game.FindPath("Accounts"));
        Assert.True(ISingleton<CAudioManager>.Instance().IsOpenEffect_);
        Assert.Equal("texture_setting_open", Game.Sprite("MusicBar"));

        Game.Touch("MusicBar");
        Game.Touch("SoundBar");
        Engine.Step(10);
        Assert.False(ISingleton<CAudioManager>.Instance().IsOpenEffect_);
        Assert.False(ISingleton<CAudioManager>.Instance().IsOpenBackground_);
        Assert.Equal("texture_setting_close", Game.Sprite("MusicBar"));
        Assert.Equal("texture_setting_close", Game.Sprite("SoundBar"));
        Game.Touch("MusicBar");
        Engine.Step(10);
        Assert.True(ISingleton<CAudioManager>.Instance().IsOpenEffect_);
        Assert.Equal("texture_setting_open", Game.Sprite("MusicBar"));

        Game.Touch("CloseButton");
        Game.StepUntil(() => Game.Find<CSystemSettingUIManager>() == null, 600, "the settings closed");
        Assert.Empty(Engine.errors);
    }

    // Job: the help window from the login window: six pages turned by its arrows (none before the first, none after
    // the last); closed.
    [Fact]
    public void TheHelpTurnsItsPages()
    {
        AtTheLogin();
        Game.Touch("HelpButton_");
        Game.StepUntil(() => Game.Find<CSystemHelpUIManager>() != null && Game.FindPath("RightButton") != null && Game.FindPath("LeftButton") == null, 600, "the help");
        for (int i = 0; i < 5; i++) Game.Touch("RightButton");
        Engine.Step(10);
        Assert.Null(Game.FindPath("RightButton"));
        Assert.NotNull(Game.FindPath("LeftButton"));
        Game.Touch("LeftButton");
        Engine.Step(10);
        Assert.NotNull(Game.FindPath("RightButton"));

        Game.Touch("CloseButton");
        Game.StepUntil(() => Game.Find<CSystemHelpUIManager>() == null, 600, "the help closed");
        Assert.Empty(Engine.errors);
    }

    // Job: customer service and gift codes with the server: the customer service window (a guest's); the shipped gift
    // code sent (1032), the server's goods given (20 diamonds, 2 foods) and shown in the goods list; another code, which
    // the server refuses (CodeError), shows its reason.
    [Fact]
    public void AGiftCodeFromTheServerGivesItsGoods()
    {
        using (var servers = new Game.Servers())
        {
            AtTheLogin();
            Game.Touch("CustomerService");
            Game.StepUntil(() => Game.Find<CSystemCustomUIManager>() != null, 600, "customer service");
            Game.Touch("CloseButton_");
            Game.StepUntil(() => Game.Find<CSystemCustomUIManager>() == null, 600, "customer service closed");

            int diamonds = CGameData.Instance().GetAllDiamond();
            int foods = CGameData.Instance().GetCrystalData().GoodsList.Single(g => g.ID == 201).Number;
            SendGiftCode("TATA2015");
            Game.StepUntil(() => Game.Find<CSystemGoodsListUiManager>() != null && Game.FindPath("Grid_/1/Number") != null, 600, "the goods list");
            Assert.Equal("TATA2015", servers.Server.Received.Last(r => r.Id == 1032).Message is pb_message.GiftCodeReq req ? req.code : null);
            Assert.Equal("钻石X20", Game.Label("Grid_/0/Number"));
            Assert.Equal("texture_goods_101", Game.Sprite("Grid_/0/Icon"));
            Assert.Equal("八豆糍肠X2", Game.Label("Grid_/1/Number"));
            Assert.Equal(diamonds + 20, CGameData.Instance().GetAllDiamond());
            Assert.Equal(foods + 2, CGameData.Instance().GetCrystalData().GoodsList.Single(g => g.ID == 201).Number);
            Game.Touch("prefab_ui_goodslist_panel/CloseButton");
            Game.StepUntil(() => Game.Find<CSystemGoodsListUiManager>() == null, 600, "the goods list closed");

            Player.Touch.Type(Game.FindPath("Input"), "WRONG");
            Game.Touch("SureButton");
            Game.StepUntil(() => Game.Shows("礼包码错误，请重新输入！"), 600, "the refusal");
            Assert.Equal(diamonds + 20, CGameData.Instance().GetAllDiamond());
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the goods info: heroes from a gift code shown one by one: a new hero (白龙马) taken; a hero already owned
    // (孙悟空) turned into his chips, as a touch shows; the last touch closes it.
    [Fact]
    public void HeroesFromAGiftCodeShowInTheGoodsInfo()
    {
        using (new Game.Servers(Game.Replies("1032.json", "{ \"status\": \"OK\", \"items\": \"302_1|301_1\" }")))
        {
            AtTheLogin();
            int chips = CGameData.Instance().GetTowerData(1).ChipNumber_;
            SendGiftCode("HEROES");
            Game.StepUntil(() => Game.Find<CSystemGoodsInfoUiManager>() != null, 600, "the goods info");
            CSystemGoodsInfoUiManager info = Game.Find<CSystemGoodsInfoUiManager>();
            Engine.Step(150);
            Assert.Equal("你获得了一个新英雄", info.TitleLabel_.text);
            Assert.Equal("白龙马", info.TowerName_.text);
            Assert.True(CGameData.Instance().IsHaveTower(2));

            Player.Touch.Click(info.gameObject);
            Engine.Step(150);
            Assert.Equal("孙悟空", info.TowerName_.text);
            Assert.False(info.TowerTips_.gameObject.activeSelf);
            Player.Touch.Click(info.gameObject);
            Engine.Step(150);
            Assert.Equal("已拥有此英雄，转化为10个碎片\n碎片可用于英雄进阶", info.TowerTips_.text);
            Assert.Equal(chips + 10, CGameData.Instance().GetTowerData(1).ChipNumber_);

            Player.Touch.Click(info.gameObject);
            Game.StepUntil(() => Game.Find<CSystemGoodsInfoUiManager>() == null, 600, "the goods info closed");
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the revival bought in a lost battle (the battle's recover window): the first level with no hero, the
    // monk's life gone; 500 diamonds pay for his revival: the enemies on the field gone, the monk's life back, the
    // battle goes on; the revival was the only one.
    [Fact]
    public void ARevivalBoughtWithDiamondsGoesOnWithTheBattle()
    {
        OnTheWorldMap();
        CGameData.Instance().AddDiamond(500);
        int diamonds = CGameData.Instance().GetAllDiamond();
        Game.TheFirstLevelsBattleWithNoHero();
        Game.StepUntil(() => Game.Find<CSystemGetLifeUIManager>() != null, 9000, "the monk's life gone");
        Assert.Equal("500", Game.Label("prefab_ui_recover_panel/PriceLabel"));
        Assert.Equal("texture_font_y1", Game.Sprite("prefab_ui_recover_panel/FuHuoLabel_"));

        Game.Touch("prefab_ui_recover_panel/RecoverButton_");
        Game.StepUntil(() => Game.Find<CSystemGetLifeUIManager>() == null, 600, "the recover window closed");
        Assert.Equal(diamonds - 500, CGameData.Instance().GetAllDiamond());
        Assert.Equal(0, CGameSceneControl.Instance().GetRecoverNum());
        Assert.Empty(ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList());
        Assert.True((int)CSceneDataManager.Instance().CrystalAction_.CurHp_ > 0);
        Assert.True(Time.timeScale > 0f);
        Engine.Step(60);
        Assert.Null(Game.Find<CSystemFailSettleUIManager>());
        Assert.Empty(Engine.errors);
    }

    // Job: the enemy book from the world map (open after 6 levels won): the enemies of Enemy_config that the book shows
    // (the creeps 2xx and the bosses 4xx), the first chosen and shown; another touched and shown.
    [Fact]
    public void TheEnemyBookShowsTheEnemyTouched()
    {
        OnTheWorldMap();
        for (int i = 0; i < 6; i++)
            CGameData.Instance().GetSceneProgress().UpdateLevelProcess(0, i, EMedalType.EN_MEDAL_NORMAL, new bool[3], true);
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.FindPath("prefab_ui_scenelevel_panel/ReturnButton_") != null, 3000, "the chapter");
        Game.Touch("prefab_ui_scenelevel_panel/ReturnButton_");
        Game.Touch("prefab_ui_world_panel/EnemyPreviewButton_");
        Game.StepUntil(() => Game.Find<CSystemEnemyPreviewUIManager>() != null && Game.FindPath("EnemyListGrid/401") != null, 600, "the enemy book");
        CSystemEnemyPreviewUIManager book = Game.Find<CSystemEnemyPreviewUIManager>();
        Assert.Equal(new[] { "201", "202", "203", "204", "205", "206", "401", "406" },
            book.EnemyListGrid.transform.Cast<Transform>().Select(t => t.name));
        Assert.Equal("texture_enemy_1", Game.Sprite("EnemyListGrid/201/Head"));
        Assert.Equal("texture_boss_1", Game.Sprite("EnemyListGrid/401/Head"));
        Assert.Equal("小钻风", book.EnemyName.text);
        Assert.Equal("巡山的小妖", book.SkillDesc.text);
        Assert.Equal("201", book.SelectedFlag.transform.parent.name);
        Engine.Step(30);
        Assert.NotNull(Game.FindPath("ModelShow/prefab_enemy_xiaozuanfeng_1(Clone)"));

        Game.Touch("EnemyListGrid/401");
        Game.StepUntil(() => book.EnemyName.text == "黄风怪", 600, "the boss shown");
        Assert.Equal("黄风岭的大王，死后掉落金币", book.SkillDesc.text);
        Assert.Equal("401", book.SelectedFlag.transform.parent.name);
        Game.StepUntil(() => Game.FindPath("ModelShow/prefab_enemy_huangfengguai(Clone)") != null, 600, "the boss's model");

        Game.Touch("prefab_ui_enemypreview_panel/CloseButton");
        Game.StepUntil(() => Game.Find<CSystemEnemyPreviewUIManager>() == null, 600, "the book closed");
        Assert.Empty(Engine.errors);
    }

    // Rule: strength recovers with time, one in 30 minutes up to 5: on the world map the countdown runs each second and
    // gives one when it ends; the time away, counted at the next start, gives one for each 30 minutes past.
    [Fact]
    public void StrengthRecoversWithTime()
    {
        OnTheWorldMap();
        CGameData.Instance().UserLife(2);
        Game.StepUntil(() => Game.Label("prefab_ui_world_panel/LifeLabel_") == "3/5", 120, "3/5");
        Assert.Equal(1800, CGameData.Instance().LifeRecoverTime, 0);
        Engine.Step(300);
        Assert.InRange(CGameData.Instance().LifeRecoverTime, 1790, 1799);

        CGameData.Instance().LifeRecoverTime = 3;
        Game.StepUntil(() => Game.Label("prefab_ui_world_panel/LifeLabel_") == "4/5", 600, "one recovered");
        Assert.Equal(4, CGameData.Instance().LifeNum);
        Assert.InRange(CGameData.Instance().LifeRecoverTime, 1795, 1800);

        // An hour away with 1 strength: the time counted at the next start gives two (one each 30 minutes).
        CGameData.Instance().UserLife(3);
        CGameData.Instance().DataTime = DateTime.Now.AddHours(-1).ToString();
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
        Game.Restart();
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && Game.FindPath("EnterGameButton_") != null, 3000, "the login");
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null && Game.FindPath("prefab_ui_world_panel/LifeLabel_") != null, 3000, "the world map");
        Game.StepUntil(() => Game.Label("prefab_ui_world_panel/LifeLabel_") == "3/5", 120, "3/5");
        Assert.Equal(3, CGameData.Instance().LifeNum);

        // 58 minutes away with 4, the next due in 100 s: two would come, but no more than 5.
        CGameData.Instance().AddLife(1);
        CGameData.Instance().LifeRecoverTime = 100;
        CGameData.Instance().DataTime = DateTime.Now.AddMinutes(-58).ToString();
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(CGameData.Instance());
        Game.Restart();
        Game.LoggedIn();
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
        Assert.Equal(5, CGameData.Instance().LifeNum);
        Assert.Empty(Engine.errors);
    }

    // Job: a share through the SDK (the daily task's share: no screenshot, the game's icon; the window opened as the
    // daily task's share item opens it): the SDK answers that it is done; the daily share task is complete and saved,
    // and the share window closes.
    [Fact]
    public void AShareThroughTheSdkCompletesTheDailyShare()
    {
        OnTheWorldMap();
        Assert.False(CGameData.Instance().GetDayTaskData()[6].IsComplete);
        CGlobleConfig.IsShowScreenShot_ = false;
        CGlobleConfig.IsWinScene_ = true;
        ISingleton<CUIWindowManager>.Instance().AddShowWindow(EUIWindowType.EN_UI_Other, EUIWindowID.EN_UIWID_SHARE_PANEL);
        Game.StepUntil(() => Game.Find<CSystemShareUIManager>() != null, 600, "the share window");
        Game.Touch("ShareHaoYouButton_");
        Game.StepUntil(() => Game.Find<CSystemShareUIManager>() == null, 600, "the share window closed");
        Assert.True(CGameData.Instance().GetDayTaskData()[6].IsComplete);
        Assert.Equal(1, ISingleton<CGameDataConfig>.Instance().ReadDayTaskData()[6].CurNum);
        Assert.True(File.Exists(ISingleton<CSceneShootManager>.Instance().GetScreenIconPath()));
        Assert.Empty(Engine.errors);
    }

    // Job: the push notice: an achievement completed (500 diamonds got, here from a gift code) shows its banner.
    [Fact]
    public void AnAchievementCompletedPushesItsBanner()
    {
        using (new Game.Servers(Game.Replies("1032.json", "{ \"status\": \"OK\", \"items\": \"101_500\" }")))
        {
            AtTheLogin();
            Assert.Null(Game.FindPath("UIPush/AchievenmentPrefab"));
            SendGiftCode("TATA500");
            Game.StepUntil(() => Game.FindPath("UIPush/AchievenmentPrefab") != null, 600, "the banner");
            Assert.Equal("获得成就", Game.Label("UIPush/AchievenmentPrefab/AchieveName"));
            Assert.Equal("财源广进", Game.Label("UIPush/AchievenmentPrefab/AchieveDesc"));
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the game logs written as the player acts and sent: at the login window a gift code's logs (its goods, 1083;
    // its diamonds, 1018) are sent and dropped once answered. Entering the game, the tamper check marks this build
    // cracked (no genuine md5 here); from then on the code withholds most logs: a strength recovered on the world map
    // writes its log (ReStamina), which stays in the save unsent, while the login log still goes (1043).
    [Fact]
    public void TheLogsAreWrittenAsThePlayerActsAndSent()
    {
        using (var servers = new Game.Servers())
        {
            AtTheLogin();
            SendGiftCode("TATA2015");
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1018), 600, "the gift's logs sent");
            Assert.Contains(servers.Server.Received, r => r.Id == 1083);
            Game.StepUntil(() => CGameData.Instance().GetReadGameLogMgr().LogList.Count == 0, 600, "the logs dropped");
            Game.Touch("prefab_ui_goodslist_panel/CloseButton");
            Game.Touch("CloseButton");

            Game.Touch("EnterGameButton_");
            Game.PlayPrologue();
            Assert.True(CGlobleConfig.IsPoJieThisApp_);
            Assert.Equal(2, servers.Server.Received.Count(r => r.Id == 1043));
            int sent = servers.Server.Received.Count();
            CGameData.Instance().UserLife(1);
            CGameData.Instance().LifeRecoverTime = 1;
            Game.StepUntil(() => CGameData.Instance().LifeNum == 5, 600, "a strength recovered");
            Engine.Step(60);
            Assert.Contains(ISingleton<CGameDataConfig>.Instance().ReadGameLog(0).LogList, l => l.LogType == "CResourceChangeLog" && l.LogData.Contains("ReStamina"));
            Assert.DoesNotContain(servers.Server.Received.Skip(sent), r => r.Id == 1083);
            Assert.Empty(Engine.errors);
        }
    }

    // Rule: a log is kept in the save until the server answers it: written offline (the start's login log), kept
    // through a start whose server does not accept it (LogMsg status 1), sent again at the next start and dropped
    // once the server accepts it (status 0).
    [Fact]
    public void ALogIsKeptUntilTheServerAnswers()
    {
        AtTheLogin();
        Assert.Contains(ISingleton<CGameDataConfig>.Instance().ReadGameLog(0).LogList, l => l.LogType == "CLoginRoleLog");

        using (var servers = new Game.Servers(Game.Replies("1043.json", "{ \"status\": 1 }")))
        {
            Game.Restart();
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1043), 3000, "the login log sent");
            Engine.Step(60);
            Assert.Equal("CLoginRoleLog", CGameData.Instance().GetReadGameLogMgr().LogList[0].LogType);
            Assert.Single(servers.Server.Received, r => r.Id == 1043);
        }
        Assert.Equal("CLoginRoleLog", ISingleton<CGameDataConfig>.Instance().ReadGameLog(0).LogList[0].LogType);

        using (var servers = new Game.Servers())
        {
            Game.Restart();
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1043), 3000, "the login log sent again");
            Game.StepUntil(() => CGameData.Instance().GetReadGameLogMgr().LogList.Count == 0, 600, "the logs dropped");
            Assert.Empty(ISingleton<CGameDataConfig>.Instance().ReadGameLog(0).LogList);
            Assert.Empty(Engine.errors);
        }
    }
}
