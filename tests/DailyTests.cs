using System;
using System.IO;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// Sign-in, daily tasks, the every-day and novice rewards, and the newbie guide, as a new user finds them from the
// program's start; and the rules they rest on: one sign-in a day, a reward claimed once, progress counted from play,
// the guide's steps in their order.
public class DailyTests
{
    // Job: the sign-in (day check) from the world map's gift button, its tip showing today's sign-in until it is made:
    // the server's sign-in data (the shipped 1070: day 4 of the round, two days signed), today's sign-in sent and its
    // reward (day 3's 30 diamonds) granted; a make-up sign-in for the missed day, paid in diamonds, granting day 4's
    // goods; no second make-up past today, and no second sign-in on one day.
    [Fact]
    public void TheSignInGrantsTodaysRewardAndAMakeUpOnce()
    {
        string replies = Game.Replies();
        using (var servers = new Game.Servers(replies))
        {
            Game.AccountOnTheWorldMap(servers.Server);
            int diamonds = CGameData.Instance().GetAllDiamond();
            int food = Game.Food(202);
            Game.StepUntil(() => Game.FindPath("prefab_ui_world_panel/GiftButton_/Tips") != null, 600, "the gift's tip");
            Assert.Equal("1", Game.Label("prefab_ui_world_panel/GiftButton_/Tips/Label"));
            Game.Touch("prefab_ui_world_panel/GiftButton_");
            Game.StepUntil(() => Game.Find<CSystemDayCheckUIManager>() != null, 3000, "the sign-in window");
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1071), 3000, "today's sign-in");
            Game.StepUntil(() => CGameData.Instance().GetAllDiamond() == diamonds + 30, 3000, "today's reward");
            CSystemDayCheckUIManager window = Game.Find<CSystemDayCheckUIManager>();
            Assert.Equal("第三天", window.QianDaoItem_[2].Title_.text);
            Assert.Equal("30", window.QianDaoItem_[2].Number_.text);
            Assert.Equal(new[] { true, true, true, false, false, false, false }, window.QianDaoItem_.Select(i => i.isGetGift_.activeSelf));
            Assert.Equal("当前可补签1次", window.AddQiandaoLable_.text);
            Game.StepUntil(() => Game.Shows("钻石X30"), 600, "the reward shown");
            Game.Touch("prefab_ui_goodslist_panel/CloseButton");
            Game.StepUntil(() => Game.FindPath("prefab_ui_goodslist_panel") == null, 600, "the reward closed");

            // The make-up sign-in: 20 diamonds for the missed day's goods (day 4: 2 香穗).
            Game.Touch("Retroactive_/AddQianDaoButton_");
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1072), 3000, "the make-up sign-in");
            Game.StepUntil(() => Game.Shows("香穗X2"), 600, "the make-up's goods shown");
            Assert.Equal(diamonds + 30 - 20, CGameData.Instance().GetAllDiamond());
            Assert.Equal(food + 2, CGameData.Instance().GetCrystalData().GoodsList.Single(g => g.ID == 202).Number);
            Assert.True(window.QianDaoItem_[3].isGetGift_.activeSelf);
            Assert.False(window.Retroactive_.activeSelf);
            Game.Touch("prefab_ui_goodslist_panel/CloseButton");
            Game.StepUntil(() => Game.FindPath("prefab_ui_goodslist_panel") == null, 600, "the goods closed");
            Game.Touch("prefab_ui_daycheck_panel/CloseButton_");
            Game.StepUntil(() => Game.Find<CSystemDayCheckUIManager>() == null, 600, "the sign-in window closed");

            // The world map takes touches again; the gift's tip is gone.
            Game.Touch("prefab_ui_world_panel/NovicesRewardButton_");
            Assert.Null(Game.FindPath("prefab_ui_world_panel/GiftButton_/Tips"));
            Game.StepUntil(() => Game.Find<CSystemNovicesRewardUIManager>() != null, 600, "the novice rewards");
            CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_NOVICESREWARD_PANEL, true);

            // The sign-in asked for again the same day (as the gift button does once the game's logs are up: this build,
            // marked cracked, keeps the reward's logs and never finishes the upload): the server says today is signed
            // and made up; the window shows the four days taken, and nothing is sent.
            string signed = File.ReadAllText(Path.Combine(replies, "1070.json"));
            File.WriteAllText(Path.Combine(replies, "1070.json"), signed.Replace("\"can_sign\": true, \"sign_times\": 2, \"suppl_sign_times\": 0", "\"can_sign\": false, \"sign_times\": 3, \"suppl_sign_times\": 1"));
            ISingleton<CNetWorkDataManager>.Instance().GetDayCheckData();
            Game.StepUntil(() => Game.Find<CSystemDayCheckUIManager>() != null, 3000, "the sign-in window again");
            Engine.Step(100);
            window = Game.Find<CSystemDayCheckUIManager>();
            Assert.Equal(4, window.QianDaoItem_.Count(i => i.isGetGift_.activeSelf));
            Assert.Single(servers.Server.Received, r => r.Id == 1071);
            Assert.Single(servers.Server.Received, r => r.Id == 1072);
            Assert.Equal(diamonds + 10, CGameData.Instance().GetAllDiamond());

            // Two days to make up and the make-up touched twice before the server answers: one is sent, for the first
            // missed day (day 3's 30 diamonds); the second touch takes no day.
            Game.Touch("prefab_ui_daycheck_panel/CloseButton_");
            Game.StepUntil(() => Game.Find<CSystemDayCheckUIManager>() == null, 600, "the sign-in window closed again");
            File.WriteAllText(Path.Combine(replies, "1070.json"), signed.Replace("\"can_sign\": true, \"sign_times\": 2, \"suppl_sign_times\": 0", "\"can_sign\": false, \"sign_times\": 1, \"suppl_sign_times\": 1"));
            ISingleton<CNetWorkDataManager>.Instance().GetDayCheckData();
            Game.StepUntil(() => Game.Find<CSystemDayCheckUIManager>() != null, 3000, "two days to make up");
            Game.Touch("Retroactive_/AddQianDaoButton_");
            Player.Touch.Click(Player.Touch.Find("Retroactive_/AddQianDaoButton_"));
            Game.StepUntil(() => Game.Shows("钻石X30"), 600, "the first missed day's goods");
            Assert.Equal(diamonds + 20, CGameData.Instance().GetAllDiamond());
            Assert.Equal(3, Game.Find<CSystemDayCheckUIManager>().QianDaoItem_.Count(i => i.isGetGift_.activeSelf));
            Assert.Equal(2, servers.Server.Received.Count(r => r.Id == 1072));
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the daily tasks: the first level won counts towards 闯关 (levels won) and, won without hurt, finishes 无伤闯关;
    // the task window (asked for as the task button does once the game's logs are up) lists the tasks that the server
    // says are unclaimed today, with their progress; the finished one is claimed: the server asked, its goods granted once, the task gone from the list.
    [Fact]
    public void TheDailyTasksCountThePlayAndAFinishedOneIsClaimedOnce()
    {
        using (var servers = new Game.Servers())
        {
            TheFirstLevelWon();
            // The play counted: a level won (1 of 3), won without hurt (1 of 1: finished), a peach tree broken.
            var tasks = CGameData.Instance().GetDayTaskData();
            Assert.Equal(new[] { 1, 1, 1, 0, 0, 0 }, tasks.Values.Select(t => t.CurNum));
            Assert.Equal(new[] { false, true, false, false, false, false }, tasks.Values.Select(t => t.IsComplete));

            // The tasks asked for (as the task button does once the game's logs are up): the server lists the six open
            // today (the shipped 1054.type=2.json).
            ISingleton<CNetWorkDataManager>.Instance().GetPlayerTaskData(2, 0);
            Game.StepUntil(() => Game.Find<CSystemDayTaskUIManger>() != null, 3000, "the task window");
            Engine.Step(60);
            CSystemDayTaskGridItemManager done = Game.FindPath("ItemGridList/0").GetComponent<CSystemDayTaskGridItemManager>();
            Assert.Equal("无伤闯关", done.Name.text);
            Assert.Equal("（[C6FD20]1[FFFFFF]/1）", done.ProgressLabel.text);
            Assert.Equal(new[] { "x10", "x1" }, done.RewardCount.Select(l => l.text));
            CSystemDayTaskGridItemManager levels = Game.FindPath("ItemGridList/2").GetComponent<CSystemDayTaskGridItemManager>();
            Assert.Equal("（[C6FD20]1[FFFFFF]/3）", levels.ProgressLabel.text);
            Assert.False(levels.StatusList[0].activeSelf);
            Assert.Equal(6, Game.Find<CSystemDayTaskUIManger>().ItemGridList.GetComponentsInChildren<CSystemDayTaskGridItemManager>().Length);

            // Claimed: the server asked (1004, task 2), 10 diamonds and a 八豆糍肠 granted, the task gone from the list.
            int diamonds = CGameData.Instance().GetAllDiamond();
            Game.Touch("ItemGridList/0/StatusList0");
            Game.StepUntil(() => Game.Shows("钻石X10"), 3000, "the task's goods shown");
            Assert.Equal(2, ((pb_message.GainTaskReq)servers.Server.Received.Single(r => r.Id == 1004).Message).task_id);
            Assert.Equal(diamonds + 10, CGameData.Instance().GetAllDiamond());
            Assert.True(tasks[2].IsGetDiamond);
            Engine.Step(10);
            Assert.Equal(5, Game.Find<CSystemDayTaskUIManger>().ItemGridList.GetComponentsInChildren<CSystemDayTaskGridItemManager>().Length);
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the every-day reward of a chapter (the chapter screen's reward button): an account with the first chapter's
    // twenty levels won, a star each; the server says none of today's three rewards is taken; the reward for the levels
    // won offers its heroes' chips (Map_config: 401, 402), one chosen and claimed: the server asked (1004, chapter 1's
    // first reward), two chips granted once, the reward shown taken; the rewards for the stars and the tasks, not
    // reached, show their progress.
    [Fact]
    public void TheEveryDayRewardOfAChapterIsClaimedOnce()
    {
        string replies = Game.RepliesOfLevelsWon(20,
            "1054.json", "{ \"task_msgs\": [ { \"task_id\": 11 }, { \"task_id\": 12 }, { \"task_id\": 13 } ] }");
        using (var servers = new Game.Servers(replies))
        {
            Game.AccountOnTheWorldMap(servers.Server);
            Game.Touch("prefab_ui_world_panel/0");
            Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null, 3000, "the chapter");
            Game.Touch("EveryDayRewardButton_");
            Game.StepUntil(() => Game.Find<CSystemEveryDayRewardUIManager>() != null, 3000, "the every-day reward");
            Engine.Step(30);
            CSystemRewardItem[] rewards = Game.Find<CSystemEveryDayRewardUIManager>().RewardGrid.GetComponentsInChildren<CSystemRewardItem>();
            Assert.Equal(new[] { true, false, false }, rewards.Select(r => r.Receive.activeSelf));
            Assert.Equal(new[] { "(20/60)", "(3/60)" }, rewards.Skip(1).Select(r => r.Schedule.text));
            Assert.Equal(new[] { "texture_goods_1_0", "texture_goods_2_0" }, rewards[0].DebrisGrid.GetComponentsInChildren<CSystemRewardDebrisItem>().Select(d => d.Hero.spriteName));

            // Nothing claimed before a hero's chips are chosen; Sun Wukong's chosen and claimed.
            int chips = CGameData.Instance().GetTowerData(1).ChipNumber_;
            Game.Touch("RewardItem(Clone)0/Receive");
            Engine.Step(30);
            Assert.DoesNotContain(servers.Server.Received, r => r.Id == 1004);
            Game.Touch("RewardItem(Clone)0/DebrisGrid/RewardDebrisItem(Clone)0");
            Game.Touch("RewardItem(Clone)0/Receive");
            Game.StepUntil(() => Game.Shows("X2"), 3000, "the chips shown");
            Assert.Equal(11, ((pb_message.GainTaskReq)servers.Server.Received.Single(r => r.Id == 1004).Message).task_id);
            Assert.Equal(chips + 2, CGameData.Instance().GetTowerData(1).ChipNumber_);
            Assert.True(rewards[0].Completed.activeSelf);
            Assert.False(rewards[0].Receive.activeSelf);
            Assert.Single(servers.Server.Received, r => r.Id == 1004);
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the novice rewards (the world map's gift for new players, NovicesReward_config): the login starts their
    // countdown (EN_UI_NOVICESREWARD_STARTTIME) and the game keeps it each second; the first (10 diamonds, a minute
    // from the last taken) claimed once; the second (3 八豆糍肠) with its five minutes running on the world map, not
    // claimable yet; the return to the login window (EN_UI_NOVICESREWARD_ENDTIME) stops the countdown.
    [Fact]
    public void TheNoviceRewardsAreClaimedOnceTheirTimeIsUp()
    {
        Game.ANewPlayerOnTheWorldMap();
        Game.StepUntil(() => Game.FindPath("prefab_ui_world_panel/NovicesRewardReceive_") != null, 600, "the reward ready");

        int diamonds = CGameData.Instance().GetAllDiamond();
        Game.Touch("prefab_ui_world_panel/NovicesRewardButton_");
        Game.StepUntil(() => Game.Find<CSystemNovicesRewardUIManager>() != null, 600, "the novice reward");
        Assert.Equal("10", Game.Label("prefab_ui_novicesreward_panel/GoodsNumber"));
        Assert.Equal("texture_goods_101", Game.Sprite("prefab_ui_novicesreward_panel/Icon"));
        Game.Touch("prefab_ui_novicesreward_panel/ReceiveButton");
        Game.StepUntil(() => Game.Shows("钻石X10"), 600, "the diamonds shown");
        Assert.Equal(diamonds + 10, CGameData.Instance().GetAllDiamond());
        Game.Touch("prefab_ui_goodslist_panel/CloseButton");
        Game.StepUntil(() => Game.Find<CSystemNovicesRewardUIManager>() == null && Game.FindPath("prefab_ui_goodslist_panel") == null, 600, "the windows closed");

        // The next one's five minutes run on the world map (the clock's seconds); its receive button does nothing yet.
        Game.StepUntil(() => Game.FindPath("prefab_ui_world_panel/NovicesRewardTime_") != null, 600, "the next one's time");
        string time = Game.Label("prefab_ui_world_panel/NovicesRewardTime_");
        Assert.Matches("^00:0[45]:[0-5][0-9]$", time);
        Game.StepUntil(() => Game.Label("prefab_ui_world_panel/NovicesRewardTime_") != time, 3000, "the time running");
        Game.Touch("prefab_ui_world_panel/NovicesRewardButton_");
        Game.StepUntil(() => Game.Find<CSystemNovicesRewardUIManager>() != null, 600, "the next novice reward");
        Assert.Equal("3", Game.Label("prefab_ui_novicesreward_panel/GoodsNumber"));
        Game.Touch("prefab_ui_novicesreward_panel/ReceiveButton");
        Engine.Step(60);
        Assert.NotNull(Game.Find<CSystemNovicesRewardUIManager>());
        Assert.Null(Game.FindPath("prefab_ui_goodslist_panel"));
        Assert.Equal(diamonds + 10, CGameData.Instance().GetAllDiamond());
        Assert.True(CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardComplete(1));
        Assert.False(CGameData.Instance().GetPlayerGameShopLog().GetNovicesRewardComplete(2));
        CUIWindowManager.Instance().CloseWindow(EUIWindowID.EN_UIWID_NOVICESREWARD_PANEL, true);

        // Back to the login window: the countdown stops.
        Game.Touch("prefab_ui_world_panel/ReturnButton_");
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null, 3000, "the login window");
        time = ISingleton<CSystemNovicesRewardDataManager>.Instance().TimeShow;
        for (int i = 0; i < 15; i++) { Engine.Step(10); System.Threading.Thread.Sleep(100); }
        Assert.Equal(time, ISingleton<CSystemNovicesRewardDataManager>.Instance().TimeShow);
        Assert.Empty(Engine.errors);
    }

    // Job: the newbie guide leads a new player through the prologue and the first level, each step shown once its
    // trigger comes and followed; its guides done in the table's order and saved; after a restart, the finished guides are not shown again (no prologue, no frame on the first level),
    // and the next one in the order (关卡任务, after 首关通关) shows at the second level's start.
    [Fact]
    public void TheNewbieGuideLeadsThroughTheFirstLevelAndIsNotShownAgain()
    {
        TheFirstLevelWon();
        CNewbieGuideProgress progress = CGameData.Instance().GetNewbieGuideProgress();
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 12, 17 }.Where(id => progress.GetNewbieGuideComplete(id)));

        Game.Restart();
        Game.LoginDone();
        progress = CGameData.Instance().GetNewbieGuideProgress();
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
        Game.Touch("prefab_ui_world_panel/0");
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_1/item") != null, 3000, "the chapter's levels");
        Engine.Step(60);
        Assert.False(Game.Shows("选择第一关"));
        Game.Touch("LevelList_1/item");
        Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null, 3000, "the tower selection");
        Engine.Step(60);
        Assert.False(Game.Shows("选择孙悟空出战"));
        Player.Touch.Click(Game.Find<CSystemSelectTowerUIManager>().TowerGrid.GetComponentsInChildren<CTowerItemManager>()[0].gameObject);
        Game.Touch("StartBattleButton");
        Game.StepUntil(() => Game.Shows("出战英雄个数不足2个"), 600, "the question");
        Game.Touch("prefab_ui_dialog_panel/OkButton_");
        Game.StepUntil(() => Game.Shows("完成关卡任务可以获得钻石"), 3000, "the level tasks' guide");
        Assert.False(Game.Shows("在空地上召唤英雄"));
        Game.Touch("AllCollider");
        Game.StepUntil(() => Game.Shows("查看关卡任务"), 3000, "the level tasks' button framed");
        Game.Touch("Control");
        Game.StepUntil(() => progress.GetNewbieGuideComplete(12), 600, "the guide done");
        Assert.Empty(Engine.errors);
    }

    // The rules that the jobs rest on. One sign-in a day: today's sign-in and make-ups never past today, none left to
    // make up once each day to today is signed. Progress counting: a task counts only its own kind, and stops at its
    // goal (finished once). The guide's order: a guide waits for the one before it in the table.
    [Fact]
    public void OneSignInADayProgressCountingAndTheGuidesOrder()
    {
        Game.Start();
        Game.LoginDone();

        CDayCheckDataProgress days = new CDayCheckDataProgress { NowIndex_ = 3, GetCount = 1 };
        Assert.True(days.CanAddQianDao());
        Assert.True(days.AddQianDao());
        days.SetTodayIsGet();
        Assert.True(days.CanAddQianDao());
        Assert.True(days.AddQianDao());
        Assert.False(days.CanAddQianDao());
        Assert.False(days.AddQianDao());
        Assert.Equal(3, days.GetCount);

        int finished = 0;
        Messenger.AddListener<int>(id => finished++, ESystemEventType.EN_DAYTASK_COMPLETE);
        CDayTaskDataManager tasks = ISingleton<CDayTaskDataManager>.Instance();
        for (int i = 0; i < 12; i++) tasks.AddDataforType(EDayTaskType.EN_NATURE_DESTROY);
        tasks.AddDataforType(EDayTaskType.EN_LEVEL);
        Assert.Equal(new[] { 1, 0, 10, 0, 0, 0 }, tasks.DayTaskList_.Values.Select(t => t.CurNum));
        Assert.True(tasks.DayTaskList_[3].IsComplete);
        Assert.Equal(1, finished);

        // 选择关卡 (6) waits for 序章通关 (4), which waits for 最后一波 (3).
        Engine.Step(5);
        CNewbieGuideProgress guide = CGameData.Instance().GetNewbieGuideProgress();
        Assert.False(ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.SceneLevel_Select));
        guide.SetNewbieGuideComplete(1);
        guide.SetNewbieGuideComplete(3);
        Assert.False(ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.SceneLevel_Select));
        guide.SetNewbieGuideComplete(4);
        Assert.True(ISingleton<CSystemNewbieGuideDataManager>.Instance().InitNewbieGuide(GuideModelTriggerType.SceneLevel_Select));
    }

    // A new player from the program's start (a guest's login), through the prologue and the first level, won with the guide's hero and two more, back on the world map.
    static void TheFirstLevelWon()
    {
        Game.TheFirstLevelsBattle();
        Game.Touch("Control");
        foreach (string place in new[] { "30", "31", "29" }) Game.Build(place);
        Game.StepUntil(() => Game.Find<CSystemWinSettleUIManager>() != null, 9000, "the win");
        Game.StepUntil(() => Game.Shows("回到大地图"), 3000, "回到大地图");
        Game.Touch("Control");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null && Game.FindPath("0/BattleRow/BattleLabel_") != null, 3000, "the world map");
    }
}
