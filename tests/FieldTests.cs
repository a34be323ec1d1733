using System.Collections.Generic;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The field of a battle: the levels of the first chapter after the first, built from their tables; the waves of enemies
// walking their roads to the monk, bosses and enemy skills, buffs, natures that drop gold; and the rules they rest on.
// A returning player (an account with the first chapter's first two levels won: the shipped replies) plays them.
public class FieldTests
{
    // From the program's start, the account login and the world map, into a level's battle with the account's first
    // two heroes (孙悟空, 白龙马), once the start's count is over and heroes may be built. The second chapter's first (the
    // time-limited level) through the hero pack, its start confirmed with fewer than its four heroes.
    static void ALevelsBattle(int level, int chapter = 1)
    {
        Game.Start();
        Object.DontDestroyOnLoad(new GameObject("Watcher").AddComponent<Watcher>().gameObject);
        Game.StepUntil(() => CGlobleConfig.IsLoginSuccess && Player.Touch.Find("EnterGameButton_") != null, 3000, "the login");
        Engine.Step(30);
        NtUniSdk.Unity3d.SdkU3d.ntLogout();
        Game.Touch("EnterYiXinGameButton_");
        Game.StepUntil(() => CGlobleConfig.IsLoginSuccess && Player.Touch.Find("EnterGameButton_") != null, 3000, "the account login");
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
        if (chapter == 2) Game.TakeTheHeroPack();
        Game.Touch("prefab_ui_world_panel/" + (chapter - 1));
        Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_0/item") != null, 3000, "the chapter's levels");
        Game.Touch("LevelList_" + (level - 1) + "/item");
        Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null && Game.Label("LevelNumber") != "", 3000, "the tower selection");
        Game.Touch("TowerGrid/01");
        Game.Touch("TowerGrid/02");
        Game.Touch("StartBattleButton");
        if (chapter == 2)
        {
            Game.StepUntil(() => Game.Shows("出战英雄个数不足4个"), 300, "the question of too few heroes");
            Game.Touch("OkButton_");
        }
        int id = (chapter - 1) * 20 + level;
        Game.StepUntil(() => CGameSceneControl.Instance().SceneData_ != null && CGameSceneControl.Instance().SceneData_.ID == id && Game.FindPath("WaveNumLabel") != null
            && CGlobleConfig.IsCreateTower_, 3000, "the battle");
    }

    // A hero built on a free place: the place touched, the hero (0 or 1 of the selection) touched in its ring.
    static void Build(int place, int hero)
    {
        Game.Touch("TowerBoxRoot/" + place);
        Game.Touch("TowerRoot_/" + hero);
    }

    // The player builds on the places in turn, as soon as the gold allows, until the battle ends.
    static void PlayToTheEnd(params int[] places)
    {
        int built = 0;
        for (int frame = 0; frame < 12000 && Game.Find<CSystemWinSettleUIManager>() == null && Game.Find<CSystemGetLifeUIManager>() == null; frame++)
        {
            if (frame % 100 == 0 && built < places.Length && CGameSceneControl.Instance().iGold >= 140)
            {
                Build(places[built], built % 2);
                built++;
            }
            Engine.Step();
        }
    }

    static CCrystalAction Monk { get { return ISingleton<CSceneDataManager>.Instance().CrystalAction_; } }

    // Job: the third level (花果山·黄风岭) played to a win: its five waves from LevelEnemy_config walk the road, each kind
    // with its skill from Enemy_config; the last wave's boss 黄风怪 comes as a boss; the win is saved and the level won.
    [Fact]
    public void TheThirdLevelIsWonAgainstItsWavesAndItsBoss()
    {
        using (new Game.Servers())
        {
            ALevelsBattle(3);
            Assert.Equal("00/05", Game.Label("WaveNumLabel"));
            Assert.Equal(10, (int)Monk.CurHp_);
            PlayToTheEnd(48, 8, 85, 5, 82, 2);

            Assert.NotNull(Game.Find<CSystemWinSettleUIManager>());
            Assert.Equal(new[] { 201, 202, 203, 204, 205, 206, 401 }, Watcher.Seen.Select(s => s.Id).Distinct().OrderBy(i => i));
            Watcher.Enemy boss = Watcher.Seen.Single(s => s.Id == 401);
            Assert.True(boss.Action is CBossAction, "黄风怪 comes as a boss");
            Assert.Equal(EnemyType.EnemyBoss, boss.Action.Data_.templete_.EnemyType_);
            Assert.Equal(new[] { 13, 11, 1, 15, 19, 3 }, new[] { 202, 203, 204, 205, 206, 401 }
                .Select(id => (int)Watcher.Seen.First(s => s.Id == id).Action.Data_.templete_.SkillId_));
            Assert.InRange((int)Monk.CurHp_, 1, 9);
            Assert.Equal(3, CGameData.Instance().GetSceneProgress().WinLevel);
            Assert.Empty(Engine.errors);
        }
    }

    // Job: a level past the third (1-4, of the first chapter's twenty) replayed by a player past the chapter and won: its
    // own three waves from LevelEnemy_config (奔波儿灞, 灞波儿奔, 白鹿精) walk the chapter's first road; the win settlement.
    [Fact]
    public void ALevelPastTheThirdIsPlayedToItsWin()
    {
        using (new Game.Servers(Game.RepliesOfLevelsWon(20)))
        {
            ALevelsBattle(4);
            Assert.Equal("00/03", Game.Label("WaveNumLabel"));
            PlayToTheEnd(30, 33, 29, 31, 35);

            Assert.Equal("1-4", Game.Find<CSystemWinSettleUIManager>().LevelNameLabel_.text);
            Assert.Equal(new[] { 202, 203, 206 }, Watcher.Seen.Select(s => s.Id).Distinct().OrderBy(i => i));
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the third level lost with no hero (the first built, so that the enemies come, and sold at once): the waves
    // walk their road from its start to the monk, and each enemy that reaches him takes his life; at none, the revival
    // is offered, then the fail settlement; the level stays unwon.
    // Rules: the monk loses the enemy's 伤害 (Enemy_config) for each that reaches him; waves come at their times
    // (LevelEnemy_config): the first 2.5 s after the first hero, a kind's enemies at its interval, the next wave 1 s
    // after the last enemy of the one before is gone, a kind at its appearance time in the wave.
    [Fact]
    public void TheThirdLevelIsLostWhenTheWavesReachTheMonk()
    {
        using (new Game.Servers())
        {
            ALevelsBattle(3);
            Build(40, 0);
            float start = CGameSceneControl.Instance().fStartTime_;
            Engine.Step(30);
            Player.Touch.Click(ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList()[0].Obj);
            Game.Touch("UpgradeRoot_/DestroyButton_");

            // Rule (an enemy's skill, EnemySkill_config): 蝙蝠精, hurt, jumps forward on his road by a tenth of the
            // road's length and one (传送 [0.1,1]: 25 * 0.1 + 1), once.
            Game.StepUntil(() => Watcher.Seen.Any(e => e.Id == 204), 6000, "a 蝙蝠精");
            CEnemyAction bat = Watcher.Seen.First(e => e.Id == 204).Action;
            float x = bat.Obj.transform.position.x;
            Hurt(bat);
            Assert.Equal(x + 3.5f, bat.Obj.transform.position.x, 2);
            Hurt(bat);
            Assert.Equal(x + 3.5f, bat.Obj.transform.position.x, 2);
            Game.StepUntil(() => Game.Find<CSystemGetLifeUIManager>() != null, 6000, "the battle lost");

            // The first wave: eight 小钻风 a second apart, from the road's start; each takes one life: 10 - 8.
            Watcher.Enemy[] first = Watcher.Seen.Take(8).ToArray();
            Assert.All(first, e => Assert.Equal(201, e.Id));
            Assert.InRange(first[0].Time - start, 2.5f, 2.8f);
            Assert.All(Gaps(first), gap => Assert.InRange(gap, 1f, 1.15f));
            Assert.All(first, e => Assert.Equal(new Vector3(-12, 0, 4), Round(e.Position)));
            Assert.Equal(Enumerable.Repeat(1, 8), Watcher.Hurts.Take(8).Select(h => h.Value));
            Assert.Equal(2, Watcher.Hurts[7].Life);

            // The second wave: 1 s after the last of the first reached the monk, six 奔波儿灞 a second apart, and four
            // 蝙蝠精 from 4 s, 1.5 s apart; two that reach the monk end his life.
            float waveStart = Watcher.Hurts[7].Time + 1;
            Watcher.Enemy[] second = Watcher.Seen.Skip(8).ToArray();
            Watcher.Enemy[] benbo = second.Where(e => e.Id == 202).ToArray(), bats = second.Where(e => e.Id == 204).ToArray();
            Assert.Equal(6, benbo.Length);
            Assert.InRange(benbo[0].Time - waveStart, 0f, 0.3f);
            Assert.All(Gaps(benbo), gap => Assert.InRange(gap, 1f, 1.15f));
            Assert.NotEmpty(bats);
            Assert.InRange(bats[0].Time - waveStart, 4f, 4.3f);
            Assert.All(Gaps(bats), gap => Assert.InRange(gap, 1.5f, 1.65f));
            Assert.Equal(0, (int)Monk.CurHp_);
            Assert.All(Watcher.Hurts, h => Assert.Equal(1, h.Value));

            Game.Touch("prefab_ui_recover_panel/CloseButton_");
            Game.StepUntil(() => Game.Find<CSystemFailSettleUIManager>() != null, 600, "the fail settlement");
            Assert.Equal(2, CGameData.Instance().GetSceneProgress().WinLevel);
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the second level (花果山·傲来国) and its field: its waves walk both its roads; its 桃树, touched, is hit by
    // the heroes beside it and falls: the nature's gold (Nature_config) and a drop, the hero hidden under it
    // (Scene_config: 白龙马) standing in its place; its 巨石 falls too and shows the scene goods hidden under it.
    // Rule: a nature's drop is one of DropOut_config's nature rows, given to the player (diamonds or foods).
    [Fact]
    public void TheSecondLevelsNatureFallsAndDropsGoldAndItsDrop()
    {
        using (new Game.Servers())
        {
            ALevelsBattle(2);
            Build(33, 0);
            Build(35, 0);
            int gold = CGameSceneControl.Instance().iGold;
            int diamonds = CGameData.Instance().GetAllDiamond();
            int[] foods = Foods();
            CNatureAction tree = ISingleton<CObjectDataManager>.Instance().GetNatureActionByStatus(20);
            Assert.Equal("桃树", tree.NatureData.Name_);
            Game.Touch("NatureRoot/20");
            Game.StepUntil(() => ISingleton<CObjectDataManager>.Instance().GetNatureActionByStatus(20) == null, 3000, "the tree fallen");
            Game.StepUntil(() => CGameSceneControl.Instance().iGold >= gold + 20, 300, "the tree's gold");
            Assert.Equal(gold + 20, CGameSceneControl.Instance().iGold);
            Game.StepUntil(() => CGameData.Instance().GetAllDiamond() > diamonds || !Foods().SequenceEqual(foods), 300, "the drop");
            Engine.Step(30);
            string drop = (CGameData.Instance().GetAllDiamond() - diamonds) + " " + string.Join(",", Foods().Select((n, i) => n - foods[i]));
            Assert.Contains(drop, new[] { "2 0,0,0,0", "0 1,0,0,0", "0 0,1,0,0" });
            Assert.Equal(2, ISingleton<CObjectDataManager>.Instance().GetActionByIndex(20).Data.templeteID);

            // The 巨石, touched, falls too and shows the bomb hidden under it (Scene_config HiddenGoods: goods 2).
            Build(59, 1);
            Game.Touch("NatureRoot/72");
            Game.StepUntil(() => ISingleton<CObjectDataManager>.Instance().GetNatureActionByStatus(72) == null, 6000, "the rock fallen");
            Game.StepUntil(() => GameObject.Find("prefab_goods_ZhaDan(Clone)") != null, 60, "the bomb");
            Assert.Equal(new Vector3(2, 0, -4.5f), GameObject.Find("prefab_goods_ZhaDan(Clone)").transform.position);

            Game.StepUntil(() => Watcher.Seen.Count >= 10, 3000, "the first wave");
            Assert.Equal(new[] { new Vector3(-6, 0, -6), new Vector3(-6, 0, 6) }, Watcher.Seen.Select(e => Round(e.Position)).Distinct().OrderBy(p => p.z));
            Assert.Empty(Engine.errors);
        }
    }

    // Rule: buffs on an enemy as BuffExist_Config rules: one of the same kind replaces the one it has (its time counted
    // anew), one of another kind stands beside it; each ends at its time, and the enemy walks at his speed again.
    [Fact]
    public void ABuffReplacesOneOfItsKindStandsBesideAnotherAndEnds()
    {
        using (new Game.Servers())
        {
            ALevelsBattle(2);
            Build(33, 0);
            Engine.Step(30);
            Player.Touch.Click(ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList()[0].Obj);
            Game.Touch("UpgradeRoot_/DestroyButton_");
            Game.StepUntil(() => Watcher.Seen.Count > 0, 600, "an enemy");
            CEnemyAction enemy = Watcher.Seen[0].Action;
            float speed = enemy.StartSpeed;
            Assert.Equal(speed, enemy.Speed_);

            Slow(enemy, EBuffContinueKind.SpeedDec_1, 0.3f, 2);
            Assert.Equal(speed * 0.7f, enemy.Speed_, 3);
            Engine.Step(30);
            Slow(enemy, EBuffContinueKind.SpeedDec_1, 0.3f, 2);
            Assert.Equal(speed * 0.7f, enemy.Speed_, 3);
            Slow(enemy, EBuffContinueKind.SpeedDec_2, 0.2f, 4);
            Assert.Equal(speed * 0.5f, enemy.Speed_, 3);

            // 1.5 s on, the first (replaced 1 s in) still holds; 2 s after its replacement it ends; then the second.
            StepSeconds(1.5f);
            Assert.Equal(speed * 0.5f, enemy.Speed_, 3);
            StepSeconds(0.6f);
            Assert.Equal(speed * 0.8f, enemy.Speed_, 3);
            StepSeconds(2f);
            Assert.Equal(speed, enemy.Speed_, 3);
            Assert.Empty(Engine.errors);
        }
    }

    // Its one wave (LevelEnemy_config 21011-21014), each kind at its own appearance time.
    static readonly int[] TheTimeLimitedLevelsEnemies = new[] { 202, 203, 204, 205 }
        .SelectMany(id => Enumerable.Repeat(id, id == 205 ? 3 : 6)).ToArray();

    // Job: the time-limited level won: heroes built along its road as the gold comes kill every enemy of its wave before
    // the time is out -> the win settlement; home, the second chapter shows its second level open.
    [Fact]
    public void TheTimeLimitedLevelIsWonWhenItsEnemiesAreKilledInTime()
    {
        using (new Game.Servers(Game.RepliesOfLevelsWon(20)))
        {
            ALevelsBattle(1, 2);
            Assert.Equal(ESceneType.EN_SCENE_LIMITTIME, CGameSceneControl.Instance().SceneData_.SceneType);
            PlayToTheEnd(44, 42, 46, 40, 20, 18, 22, 16);
            Assert.NotNull(Game.Find<CSystemWinSettleUIManager>());
            Assert.InRange(Time.time - CGameSceneControl.Instance().fStartTime_, 30f, 120f);
            Assert.Equal(TheTimeLimitedLevelsEnemies, Watcher.Seen.Select(e => e.Id));
            Assert.Equal(21, CGameData.Instance().GetSceneProgress().WinLevel);
            Game.Touch("HomeButton");
            Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
            Game.Touch("prefab_ui_world_panel/1");
            Game.Touch("prefab_ui_world_panel/1");
            Game.StepUntil(() => Game.Find<CSystemSceneUiManager>() != null && Game.FindPath("LevelList_1/item") != null, 3000, "the second chapter");
            Assert.Equal("texture_Scenelevel_Mark_Atbattle", Game.Sprite("LevelList_1/item/LevelSprite_"));
            Assert.Empty(Engine.errors);
        }
    }

    // Job: the time-limited level lost: its enemies come by the limited-time manager (CEnemyLimitTimeManager, not
    // CEnemyManager) once the first hero stands; that hero sold at once, they walk their road again and again and take
    // no life; at 120 s the time is over: the revival is offered, then the fail settlement, and the manager is gone.
    [Fact]
    public void TheTimeLimitedLevelIsLostWhenItsTimeIsOut()
    {
        using (new Game.Servers(Game.RepliesOfLevelsWon(20)))
        {
            ALevelsBattle(1, 2);
            Assert.Equal(ESceneType.EN_SCENE_LIMITTIME, CGameSceneControl.Instance().SceneData_.SceneType);
            Build(48, 0);
            GameObject scene = CGameSceneControl.Instance().SceneObj_.gameObject;
            Assert.NotNull(scene.GetComponent<CEnemyLimitTimeManager>());
            Assert.Null(scene.GetComponent<CEnemyManager>());
            Engine.Step(30);
            Player.Touch.Click(ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList()[0].Obj);
            Game.Touch("UpgradeRoot_/DestroyButton_");
            Game.StepUntil(() => Game.Find<CSystemGetLifeUIManager>() != null, 12000, "the time over");
            Assert.InRange(Time.time - CGameSceneControl.Instance().fStartTime_, 120.4f, 121f);
            Assert.Equal(TheTimeLimitedLevelsEnemies, Watcher.Seen.Select(e => e.Id));
            Assert.Equal(10, (int)Monk.CurHp_);
            Game.Touch("prefab_ui_recover_panel/CloseButton_");
            Game.StepUntil(() => Game.Find<CSystemFailSettleUIManager>() != null, 600, "the fail settlement");
            Engine.Step();
            Assert.True(scene.GetComponent<CEnemyLimitTimeManager>() == null, "the limited-time manager destroyed");
            Assert.Equal(20, CGameData.Instance().GetSceneProgress().WinLevel);
            Assert.Empty(Engine.errors);
        }
    }

    // A slowing buff as a hero's skill gives it, through the skills' own delivery.
    static void Slow(CEnemyAction enemy, EBuffContinueKind kind, float rate, float seconds)
    {
        CBuffData buff = new CBuffData();
        buff.Type_ = EBuffType.Continue;
        buff.BCKind_ = kind;
        buff.IsRate_ = true;
        buff.Rate_ = rate;
        buff.ContinueTime_ = seconds;
        buff.SkillContiPrefab_ = string.Empty;
        ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(enemy, buff, null);
    }

    // A hit of one life, through the skills' own delivery.
    static void Hurt(CEnemyAction enemy)
    {
        CBuffData buff = new CBuffData();
        buff.Type_ = EBuffType.Normal;
        buff.BCKind_ = EBuffContinueKind.LifeDec;
        buff.BuffValue_ = 1;
        buff.SkillHitPrefab_ = string.Empty;
        ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(enemy, buff, null);
    }

    static void StepSeconds(float seconds)
    {
        float end = Time.time + seconds;
        while (Time.time < end) Engine.Step();
    }

    static int[] Foods()
    {
        return new[] { 201, 202, 203, 204 }.Select(Game.Food).ToArray();
    }

    static Vector3 Round(Vector3 v) { return new Vector3((float)System.Math.Round(v.x), (float)System.Math.Round(v.y), (float)System.Math.Round(v.z)); }

    // The times between enemies that came one after another (each wait ends on a frame, and each enemy's making takes
    // a frame or two more).
    static IEnumerable<float> Gaps(Watcher.Enemy[] enemies)
    {
        return enemies.Skip(1).Select((e, i) => e.Time - enemies[i].Time);
    }

    // Records, frame by frame, each enemy as it appears (time, kind, place) and each life the monk loses.
    class Watcher : MonoBehaviour
    {
        public class Enemy { public float Time; public int Id; public Vector3 Position; public CEnemyAction Action; }
        public class Hurt { public float Time; public int Value; public int Life; }
        public static readonly List<Enemy> Seen = new List<Enemy>();
        public static readonly List<Hurt> Hurts = new List<Hurt>();
        int life_ = -1;

        void Awake() { Seen.Clear(); Hurts.Clear(); }

        void Update()
        {
            if (!CGlobleConfig.isStartGame_) return;
            foreach (CEnemyAction e in ISingleton<CObjectDataManager>.Instance().GetEnemyAcitonList())
                if (e.Obj != null && !Seen.Any(s => s.Action == e))
                    Seen.Add(new Enemy { Time = UnityEngine.Time.time, Id = e.Data_.templete_.ID_, Position = e.Obj.transform.position, Action = e });
            CCrystalAction monk = Monk;
            if (monk == null) return;
            if (life_ > monk.CurHp_) Hurts.Add(new Hurt { Time = UnityEngine.Time.time, Value = life_ - monk.CurHp_, Life = monk.CurHp_ });
            life_ = monk.CurHp_;
        }
    }
}
