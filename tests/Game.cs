using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Calratec;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh device for each test: its own persistent data folder, a clean engine, and the game started as the Player
// starts it (the streaming assets made, the scene built), with frames stepped by the test.
public static class Game
{
    public static string NewDevice()
    {
        Engine.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "tataxiyou-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", Path.Combine(dir, "StreamingAssets"));
        NoSingletons();
        return dir;
    }

    // CGlobleConfig's global state (the login's flags, the tamper check's mark, ...) as a new process has it.
    static readonly FieldInfo[] Globals = typeof(CGlobleConfig).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
    static readonly object[] NewGlobals = Globals.Select(f => f.GetValue(null)).ToArray();

    // As a new process would: no game singleton left from the last run, no listener of its objects, CGlobleConfig's
    // global state as at first; the engine's random numbers the same each run, so that a battle plays alike.
    static void NoSingletons()
    {
        foreach (Type type in typeof(CGameMain).Assembly.GetTypes())
            if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == typeof(ISingleton<>))
                type.BaseType.GetMethod("Destroy").Invoke(null, null);
        for (int i = 0; i < Globals.Length; i++) Globals[i].SetValue(null, NewGlobals[i]);
        ((System.Collections.IDictionary)typeof(Messenger).GetField("eventTable_", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        UnityEngine.Random.seed = 1;
    }

    public static CGameMain Start()
    {
        NewDevice();
        Player.Scene.MakeStreamingAssets();
        return Player.Scene.Build();
    }

    // The program started again on the same device: the engine and the game's singletons new, the persistent data kept.
    public static CGameMain Restart()
    {
        Engine.Reset();
        NoSingletons();
        return Player.Scene.Build();
    }

    // Steps frames until the condition holds; fails after the limit. A frame lasts a millisecond at least, so that
    // replies over the loopback network have the time to come.
    public static void StepUntil(Func<bool> condition, int maxFrames = 600, string what = "")
    {
        for (int i = 0; i < maxFrames && !condition(); i++) { Engine.Step(); System.Threading.Thread.Sleep(1); }
        Assert.True(condition(), what + " not reached in " + maxFrames + " frames");
    }

    public static T Find<T>() where T : Component
    {
        return Engine.rootObjects.SelectMany(r => r.GetComponentsInChildren<T>()).FirstOrDefault();
    }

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

    public static bool Shows(string what)
    {
        if (what.Contains("/")) return Player.Touch.Find(what) != null;
        return Engine.rootObjects.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Any(l => l.text.Contains(what));
    }

    // A person reads the screen for a moment, then touches.
    public static void Touch(string name)
    {
        Engine.Step(30);
        StepUntil(() => Player.Touch.Find(name) != null, 3000, name);
        Player.Touch.Click(Player.Touch.Find(name));
    }

    // The prologue, as its guide leads a new player through it, to the world map.
    public static void PlayPrologue()
    {
        foreach (string[] step in Prologue)
        {
            StepUntil(() => Shows(step[0]), 6000, step[0]);
            Touch(step[1]);
        }
        StepUntil(() => Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
    }

    // The game server and web stand-ins on the ports that the code names, the web hosts mapped to them; disposing
    // ends the game and stops them.
    public sealed class Servers : IDisposable
    {
        public readonly GameServer.Server Server;
        public readonly GameServer.WebServer Web;

        public Servers() : this(GameServer.Server.ShippedReplies) { }

        // The game server answering from a replies folder of the test's own.
        public Servers(string repliesDir)
        {
            Server = new GameServer.Server(GameServer.Server.DefaultPort, repliesDir);
            Web = new GameServer.WebServer(GameServer.WebServer.DefaultPort, GameServer.WebServer.ShippedWeb, Server.Port);
            Server.Start();
            Web.Start();
            foreach (string host in GameServer.WebServer.Hosts) WWW.hostMap[host] = "127.0.0.1:" + Web.Port;
        }

        public void Dispose()
        {
            WWW.hostMap.Clear();
            Engine.Reset();
            Web.Stop();
            Server.Stop();
        }
    }

    // The guide's step: its words shown, the player touches what it frames.
    public static void FollowGuide(string words, string touch = "Control")
    {
        StepUntil(() => Shows(words), 3000, words);
        Touch(touch);
    }

    // The active object of that name or path, as the Player's touch finds it; its label's text, its sprite's name.
    public static GameObject FindPath(string path) { return Player.Touch.Find(path); }
    public static string Label(string path) { return FindPath(path).GetComponent<UILabel>().text; }
    public static string Sprite(string path) { return FindPath(path).GetComponent<UISprite>().spriteName; }

    // A level item's three stars, "*" lit and "-" not.
    public static string[] Stars(string level)
    {
        return Enumerable.Range(0, 3).Select(i => FindPath(level).transform.FindChild("StarList_" + i))
            .Select(t => t != null && t.gameObject.activeSelf ? "*" : "-").ToArray();
    }

    // The login window shown and its login done (a new device's, as a guest); its button to enter the game maybe not yet.
    public static void LoginDone(string what = "the login")
    {
        StepUntil(() => Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess, 3000, what);
    }

    // The login window, logged in: its button to enter the game shown.
    public static void LoggedIn()
    {
        StepUntil(() => Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess
            && Player.Touch.Find("EnterGameButton_") != null, 3000, "the login");
    }

    // A new player from the program's start through the prologue to the world map (a new device logs in as a guest).
    public static void ANewPlayerOnTheWorldMap(Type watcher = null)
    {
        Start();
        if (watcher != null) UnityEngine.Object.DontDestroyOnLoad(new GameObject("Watcher").AddComponent(watcher).gameObject);
        LoginDone();
        Touch("EnterGameButton_");
        PlayPrologue();
    }

    // An account that the server knows (1001.json: 500 diamonds, two levels won), logged in through the SDK, on the
    // world map, once the world map has asked for the mails (their reply would open the mail window in place of a
    // window asked for before it comes).
    public static void AccountOnTheWorldMap(GameServer.Server server)
    {
        Start();
        LoggedIn();
        Engine.Step(30);
        NtUniSdk.Unity3d.SdkU3d.ntLogout();
        Touch("EnterYiXinGameButton_");
        StepUntil(() => CGlobleConfig.IsLoginSuccess && Player.Touch.Find("EnterGameButton_") != null, 3000, "the account login");
        Touch("EnterGameButton_");
        StepUntil(() => Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
        StepUntil(() => server.Received.Any(r => r.Id == 1060), 3000, "the mails asked for");
        Engine.Step(30);
    }

    // From the world map, through the tower selection as the guide leads, into the first level's battle where the
    // guide says to touch a free place.
    public static void TheFirstLevelsBattleFromTheWorldMap()
    {
        Touch("prefab_ui_world_panel/0");
        FollowGuide("选择第一关");
        FollowGuide("选择孙悟空出战");
        FollowGuide("开始战斗");
        FollowGuide("在空地上召唤英雄", "AllCollider");
        StepUntil(() => Shows("点击空地"), 3000, "点击空地");
    }

    // From the program's start, through the prologue, the world map and the tower selection, into the first level's
    // battle where the guide says to touch a free place.
    public static void TheFirstLevelsBattle()
    {
        ANewPlayerOnTheWorldMap();
        TheFirstLevelsBattleFromTheWorldMap();
    }

    // From the world map into the first level's battle with no hero on the field: the guide's hero built and sold at once.
    public static void TheFirstLevelsBattleWithNoHero()
    {
        TheFirstLevelsBattleFromTheWorldMap();
        Touch("Control");
        Build("30");
        Engine.Step(30);
        Player.Touch.Click(ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList()[0].Obj);
        Touch("UpgradeRoot_/DestroyButton_");
    }

    // A hero built on a free place: the place touched, the first hero of the selection touched in its ring.
    public static void Build(string place)
    {
        Touch("TowerBoxRoot/" + place);
        Touch("TowerRoot_/0");
    }

    // A replies folder of the test's own: the shipped replies and the files given (name, JSON, ...).
    public static string Replies(params string[] files)
    {
        string dir = Path.Combine(Path.GetTempPath(), "tataxiyou-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string shipped in Directory.GetFiles(GameServer.Server.ShippedReplies))
            File.Copy(shipped, Path.Combine(dir, Path.GetFileName(shipped)));
        for (int i = 0; i < files.Length; i += 2) File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
        return dir;
    }

    // A replies folder of the server's record of a player with that many levels won, one star each: 1001's
    // unlock_custom one more, 1053 listing them (custom_id = (chapter - 1) * 20 + level); 20 is the first chapter won.
    // Then the files given.
    public static string RepliesOfLevelsWon(int won, params string[] files)
    {
        string player = File.ReadAllText(Path.Combine(GameServer.Server.ShippedReplies, "1001.json"))
            .Replace("\"unlock_custom\": 3", "\"unlock_custom\": " + (won + 1));
        string customs = "{ \"custom_msgs\": ["
            + string.Join(",", Enumerable.Range(1, won).Select(i => "{ \"custom_id\": " + i + ", \"star\": 1 }")) + "] }";
        return Replies(new[] { "1001.json", player, "1053.json", customs }.Concat(files).ToArray());
    }

    // The player's goods of that id (the monk's food, the lottery's fruits 202), over all their stacks.
    public static int Food(int id) { return CGameData.Instance().GetCrystalData().GoodsList.Where(g => g.ID == id).Sum(g => g.Number); }

    // The second chapter on the world map, touched twice (the first touch scrolls to it), asks for the hero pack: taken
    // and downloaded.
    public static void TakeTheHeroPack()
    {
        Touch("prefab_ui_world_panel/1");
        Touch("prefab_ui_world_panel/1");
        StepUntil(() => Shows("英雄资源包"), 300, "the offer");
        Touch("OkButton_");
        StepUntil(() => Find<CSystemDownLoadResourceUIManager>() == null && CGameData.Instance().IsDownLoadTower, 3000, "the download");
    }
}
