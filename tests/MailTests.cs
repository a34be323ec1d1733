using System;
using System.IO;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// Mail and achievements, as a new player finds them after the prologue: the mail list and a mail's details from the
// game server stand-in, an attachment taken, the mails that the server forces; achievements counted from play, the
// notice of one done, and its reward claimed; and the rules they rest on (claiming once, progress counting).
public class MailTests
{
    const string From = "西游取经委员会";

    // The mails whose taking the game's log holds.
    static long[] MailLogs()
    {
        return new[] { CGameData.Instance().GetReadGameLogMgr(), CGameData.Instance().GetWriteGameLogMgr() }.Distinct()
            .SelectMany(m => m.LogList).Select(l => l.GetLogData()).OfType<CMailDataLog>().Select(l => l.Mail_id).ToArray();
    }

    static void OpenTheMails()
    {
        Game.Touch("prefab_ui_world_panel/MailButton_");
        Game.StepUntil(() => Game.FindPath("ItemGridList/07") != null, 3000, "the mail list");
    }

    // Job: the mail list from the server (the shipped 1060: each mail's title, sender, date, the new-mail mark); a
    // notice's details (1061.email_id=7.json): its title and text, its link underlined, the link opened by a touch on
    // the text; read, it closes and is marked read.
    [Fact]
    public void TheMailListShowsTheServersMailsAndANoticesTextAndLink()
    {
        using (var servers = new Game.Servers())
        {
            Game.ANewPlayerOnTheWorldMap();
            OpenTheMails();
            Assert.Equal("更新公告", Game.Label("ItemGridList/07/MailTitle"));
            Assert.Equal(From, Game.Label("ItemGridList/07/MailFrom"));
            Assert.Equal("2015-01-01", Game.Label("ItemGridList/07/MailDate"));
            Assert.NotNull(Game.FindPath("ItemGridList/07/NewMail"));
            Assert.Equal("西游福利", Game.Label("ItemGridList/08/MailTitle"));

            Game.Touch("ItemGridList/07");
            Game.StepUntil(() => Game.Shows("新版本"), 3000, "the notice's details");
            Assert.NotNull(Game.FindPath("prefab_ui_mail_details_show_panel"));
            Assert.Equal("更新公告", Game.Label("prefab_ui_mail_details_show_panel/MailDetailsTitle"));
            Assert.Equal("[78491F]新版本 已经上线\n详情请看[0000FF][u]http://news.example/1[/u][-][-]", Game.Label("MailDetailsDec"));

            TextWriter log = Debug.writer;
            var written = new StringWriter();
            Debug.writer = written;
            try { Game.Touch("ItemOBj"); }
            finally { Debug.writer = log; }
            Assert.Contains("OnGotoURL(http://news.example/1)", written.ToString());

            Game.Touch("prefab_ui_mail_details_show_panel/ReceviceButton");
            Game.StepUntil(() => Game.FindPath("prefab_ui_mail_details_show_panel") == null, 3000, "the notice closed");
            Assert.NotNull(Game.FindPath("ItemGridList/1/MailTitle"));   // renamed by its sort flag, read
            Assert.Null(Game.FindPath("ItemGridList/1/NewMail"));
            Assert.Equal(new long[] { 7 }, servers.Server.Received.Where(r => r.Id == 1061).Select(r => ((pb_message.GetEmailReq)r.Message).email_id));
            Assert.Empty(Engine.errors);
        }
    }

    // Job: a mail's attachment taken (the shipped mail 8): its goods shown in its details, granted once at the touch on
    // the receive button (the server told), the mail gone from the list, the goods received shown; the taking logged.
    [Fact]
    public void AMailsAttachmentIsTakenOnce()
    {
        using (var servers = new Game.Servers())
        {
            Game.ANewPlayerOnTheWorldMap();
            OpenTheMails();
            int diamonds = CGameData.Instance().GetAllDiamond();
            int food = Game.Food(202);

            Game.Touch("ItemGridList/08");
            Game.StepUntil(() => Game.Shows("送给大家的福利"), 3000, "the mail's details");
            Assert.Equal("texture_goods_101", Game.Sprite("WelfareKind_0"));
            Assert.Equal("50", Game.Label("WelfareCount_0"));
            Assert.Equal("texture_goods_202", Game.Sprite("WelfareKind_1"));
            Assert.Equal("3", Game.Label("WelfareCount_1"));
            Assert.Null(Game.FindPath("WelfareKind_2"));

            // Two quick touches before the server answers: the goods are granted once.
            GameObject receive = Game.FindPath("prefab_ui_mail_details_recevice_panel/ReceviceButton");
            Engine.Step(30);
            Player.Touch.Click(receive);
            Player.Touch.Click(receive);
            Game.StepUntil(() => Game.FindPath("prefab_ui_goodslist_panel/Grid_/1") != null, 3000, "the goods received");
            Engine.Step(120);
            Assert.Equal(diamonds + 50, CGameData.Instance().GetAllDiamond());
            Assert.Equal(food + 3, Game.Food(202));
            Assert.Equal("钻石X50", Game.Label("prefab_ui_goodslist_panel/Grid_/0/Number"));
            Assert.Null(Game.FindPath("prefab_ui_mail_details_recevice_panel"));
            Assert.Null(Game.FindPath("ItemGridList/08"));
            Assert.NotNull(Game.FindPath("ItemGridList/07"));

            // The taking told to the server once, and logged (this build, marked cracked, keeps that log to itself).
            Assert.Equal(new long[] { 8 }, servers.Server.Received.Where(r => r.Id == 1002).Select(r => ((pb_message.GainEmaiAppendReq)r.Message).email_id).Distinct());
            Assert.Equal(new long[] { 8 }, MailLogs());
            Game.Touch("prefab_ui_goodslist_panel/CloseButton");
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the mails that the server forces: on entering the world map the game asks for each forced mail of the list,
    // grants its goods without a window, tells the server it took them, and logs it; the mail list leaves it out.
    [Fact]
    public void AMailThatTheServerForcesIsGrantedOnTheWorldMap()
    {
        string dir = Game.Replies("1061.email_id=9.json", "{ \"email_id\": 9, \"content\": \"维护补偿\", \"is_append\": true, \"append\": \"101_30|202_2\", \"force\": true }");
        using (var servers = new Game.Servers(dir))
        {
            Game.ANewPlayerOnTheWorldMap();
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1060), 3000, "the mails asked for");
            Engine.Step(60);
            int diamonds = CGameData.Instance().GetAllDiamond(), food = Game.Food(202);

            // The server now forces a mail (the list's file rewritten once the world map's first asking is answered); the world map, entered again from a chapter, asks for the list.
            File.WriteAllText(Path.Combine(dir, "1060.json"), "{ \"simple_email_msg_list\": [ { \"id\": 7 }, { \"id\": 8 }, { \"id\": 9, \"force\": true } ] }");
            Game.Touch("prefab_ui_world_panel/0");
            Game.StepUntil(() => Game.FindPath("prefab_ui_scenelevel_panel/ReturnButton_") != null, 3000, "the chapter");
            Game.Touch("prefab_ui_scenelevel_panel/ReturnButton_");
            Game.StepUntil(() => MailLogs().Any(), 3000, "the forced mail taken");
            Engine.Step(60);

            Assert.Equal(new long[] { 9 }, servers.Server.Received.Where(r => r.Id == 1002).Select(r => ((pb_message.GainEmaiAppendReq)r.Message).email_id));
            Assert.Equal(new long[] { 9 }, MailLogs());
            Assert.Empty(ISingleton<CSystemMailDataManager>.Instance().HindMailDataList);
            Assert.Equal(food + 2, Game.Food(202));
            Assert.Equal(diamonds + 30, CGameData.Instance().GetAllDiamond());
            Assert.Equal(CGameData.Instance().GetAllDiamond().ToString(), Game.Label("prefab_ui_world_panel/DiamondLabel_"));

            Assert.Equal(new long[] { 7, 8 }, ISingleton<CSystemMailDataManager>.Instance().MailDataList.Select(m => m.ID));
            Assert.Empty(Engine.errors);
        }
    }

    static CAchievementCompleteData Achievement(int id) { return CGameData.Instance().GetAchievementData()[id]; }

    // Job: achievements counted from play, and the notice of one done: the prologue's hero built and upgraded count;
    // in the first level each hero built counts towards 初出茅庐 (build 10), whose notice shows once at the tenth;
    // a done achievement counts no further.
    [Fact]
    public void AchievementsAreCountedFromPlayAndOneDoneShowsItsNotice()
    {
        Game.ANewPlayerOnTheWorldMap();
        Assert.Equal(1, Achievement(1).Number);
        Assert.Equal(1, Achievement(2).Number);
        Assert.False(Achievement(1).IsComplete);
        GameObject notice = Game.Find<CUIPushManager>().AchievenmentPrefab.gameObject;
        Assert.False(notice.activeSelf);

        // As a player who has built eight heroes before, into the first level.
        Achievement(1).Number = 8;
        var done = new System.Collections.Generic.List<int>();
        Messenger.AddListener<int>(id => done.Add(id), ESystemEventType.EN_ACHIEVEMENT_COMPLETE);
        Game.TheFirstLevelsBattleFromTheWorldMap();
        Game.Touch("Control");
        Game.Build("30");
        Assert.Equal(9, Achievement(1).Number);
        Assert.False(notice.activeSelf);
        Game.Build("31");
        Assert.True(Achievement(1).IsComplete);
        Assert.True(notice.activeSelf);
        Assert.Equal("获得成就", Game.Label("AchievenmentPrefab/AchieveName"));
        Assert.Equal("初出茅庐", Game.Label("AchievenmentPrefab/AchieveDesc"));
        Game.Build("29");
        Assert.Equal(10, Achievement(1).Number);
        Assert.Equal(new[] { 1 }, done);
        Assert.Empty(Engine.errors);
    }

    // Job: a done achievement's reward claimed once: the achievements window (open after five won levels) shows it done
    // with its claim button and the kind's tip; the claim grants its diamonds, shows the goods received, and turns it
    // claimed; reopened, the window shows it claimed with no button; the claim is saved.
    [Fact]
    public void ADoneAchievementIsClaimedOnce()
    {
        Game.ANewPlayerOnTheWorldMap();
        for (int i = 0; i < 6; i++)
            CGameData.Instance().GetSceneProgress().UpdateLevelProcess(0, i, EMedalType.EN_MEDAL_NORMAL, new bool[3], true);
        for (int i = 0; i < 9; i++) ISingleton<CGameDataManager>.Instance().AddTowerHandleEvent();   // as nine heroes built in battles
        Assert.True(Achievement(1).IsComplete);
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.FindPath("prefab_ui_scenelevel_panel/ReturnButton_") != null, 3000, "the chapter");
        Game.Touch("prefab_ui_scenelevel_panel/ReturnButton_");

        OpenTheAchievements();
        Assert.Equal("初出茅庐", Game.Label("SummonerGrid/1011/Name"));
        Assert.Equal("（[C6FD20]10[FFFFFF]/10）", Game.Label("SummonerGrid/1011/ProgressLabel"));
        Assert.Equal("x10", Game.Label("SummonerGrid/1011/RewardCount"));
        Assert.Equal("（[C6FD20]1[FFFFFF]/20）", Game.Label("SummonerGrid/2021/ProgressLabel"));
        Assert.NotNull(Game.FindPath("SummonerGrid/2021/StatusList2"));
        Assert.Equal("1", Game.Label("SummonerButton/TipsList0/Label"));
        Assert.Equal("0/10", Game.Label("AllNumberLabel"));

        int diamonds = CGameData.Instance().GetAllDiamond();
        Game.Touch("SummonerGrid/1011/StatusList1");
        Game.StepUntil(() => Game.FindPath("prefab_ui_goodslist_panel/Grid_/0") != null, 600, "the goods received");
        Assert.Equal("钻石X10", Game.Label("prefab_ui_goodslist_panel/Grid_/0/Number"));
        Assert.Equal(diamonds + 10, CGameData.Instance().GetAllDiamond());
        Assert.NotNull(Game.FindPath("SummonerGrid/3011/StatusList0"));
        Assert.Null(Game.FindPath("SummonerGrid/3011/StatusList1"));
        Assert.Null(Game.FindPath("SummonerButton/TipsList0"));
        Assert.Equal("1", Game.Label("SummonerButton/Label_Left"));
        Assert.Equal("1/10", Game.Label("AllNumberLabel"));

        Game.Touch("prefab_ui_goodslist_panel/CloseButton");
        Game.Touch("prefab_ui_achievement_panel/CloseButton");
        Game.StepUntil(() => Game.FindPath("prefab_ui_achievement_panel") == null, 600, "the achievements closed");
        // The window's close leaves the world map's child-window flag set (its buttons then take no touch), as MapTests
        // finds for every window but the daily tasks and the gift's: cleared here as there.
        ISingleton<CSystemMainSceneDataManger>.Instance().IsOpenChildPanel_ = false;
        OpenTheAchievements();
        Assert.NotNull(Game.FindPath("SummonerGrid/3011/StatusList0"));
        Assert.Null(Game.FindPath("SummonerGrid/3011/StatusList1"));
        Assert.Equal(diamonds + 10, CGameData.Instance().GetAllDiamond());
        Assert.True(ISingleton<CGameDataConfig>.Instance().ReadAchievementData()[1].IsGetDiamond);
        Assert.Empty(Engine.errors);
    }

    // Rule: progress counting: each count that play makes adds to the achievements of its kind (a hero built, upgraded,
    // a nature smashed, hero chips won, a chapter's stars, diamonds gained) up to the goal; a done one counts no further
    // and is announced once.
    [Fact]
    public void AchievementProgressCountsEachKindUpToItsGoal()
    {
        Game.Start();
        Game.LoginDone();
        var done = new System.Collections.Generic.List<int>();
        Messenger.AddListener<int>(id => done.Add(id), ESystemEventType.EN_ACHIEVEMENT_COMPLETE);
        CGameDataManager play = ISingleton<CGameDataManager>.Instance();
        play.AddTowerHandleEvent();
        play.UpgradeTowerHandleEvent();
        play.UpgradeTowerHandleEvent();
        play.AddNatureHandleEvent();
        play.AddTowerChipHandleEvent(4);
        play.AddLevelHandleEvent(1, 2);
        play.AddLevelHandleEvent(2, 1);
        CGameData.Instance().AddDiamond(30, true);
        Assert.Equal(new[] { 1, 2, 1, 4, 2, 1, 30 }, new[] { 1, 2, 5, 8, 6, 7, 9 }.Select(id => Achievement(id).Number));
        Assert.Empty(done);

        play.AddLevelHandleEvent(1, 1);
        play.AddLevelHandleEvent(1, 3);
        Assert.Equal(3, Achievement(6).Number);
        Assert.True(Achievement(6).IsComplete);
        Assert.False(Achievement(7).IsComplete);
        Assert.Equal(new[] { 6 }, done);
        Assert.Empty(Engine.errors);
    }

    static void OpenTheAchievements()
    {
        Game.Touch("prefab_ui_world_panel/AchievementButton_");
        Game.StepUntil(() => Game.FindPath("SummonerGrid/2021") != null, 600, "the achievements");
    }
}
