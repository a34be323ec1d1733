using System;
using System.Collections.Generic;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The hero towers of a battle, as a player builds them: on a free place with enough gold, upgraded, sold; every hero of
// the tables attacking what comes in range with its own bullets and its skill; and the rules of a tower's hit.
public class TowerTests
{
    // From the program's start, through the prologue, the world map and the tower selection, into the first level's
    // battle, Sun Wukong built on the place that the guide frames (as BattleTests plays it).
    static CGameSceneControl TheFirstLevelWithSunWukong()
    {
        Game.Start();
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess, 3000, "the login");
        Game.Touch("EnterGameButton_");
        Game.PlayPrologue();
        Game.Touch("prefab_ui_world_panel/0");
        Game.FollowGuide("选择第一关");
        Game.FollowGuide("选择孙悟空出战");
        Game.FollowGuide("开始战斗");
        Game.FollowGuide("在空地上召唤英雄", "AllCollider");
        Game.FollowGuide("点击空地");
        Game.Touch("TowerBoxRoot/30");
        Game.Touch("TowerRoot_/0");
        return ISingleton<CGameSceneControl>.Instance();
    }

    static CTowerAction TowerAt(int place) { return ISingleton<CObjectDataManager>.Instance().GetActionByIndex(place); }

    // The tower menu of the tower at that place, as a touch on the hero opens it.
    static void TouchTower(int place)
    {
        Engine.Step(10);
        Player.Touch.Click(TowerAt(place).Obj);
        Game.StepUntil(() => Game.FindPath("UpgradeRoot_/UpgradeButton_") != null, 300, "the tower's menu");
    }

    // Job: a tower is built on a free place (its tower box's frame hidden while the tower stands) when the gold is enough
    // (孙悟空: 120), and refused when not; upgraded for the next level's price (200) once the gold is there, refused
    // before; sold for half of all it cost, its place free again. The battle paused meanwhile, so that no kill adds gold.
    [Fact]
    public void ATowerIsBuiltWithEnoughGoldUpgradedAndSoldForHalfItsCost()
    {
        CGameSceneControl scene = TheFirstLevelWithSunWukong();
        Assert.Equal("CWuKongTowerAction", TowerAt(30).GetType().Name);
        Assert.Equal(400 - 120, scene.iGold);
        Assert.Null(Game.FindPath("TowerBoxRoot/30/center"));
        Assert.NotNull(Game.FindPath("TowerBoxRoot/31/center"));
        Game.Touch("GamePauseButton");
        Assert.Equal(0, ISingleton<CSystemBattlenDataManager>.Instance().Speed_);

        Game.Touch("TowerBoxRoot/31");
        Game.Touch("TowerRoot_/0");
        Game.Touch("TowerBoxRoot/29");
        Game.Touch("TowerRoot_/0");
        Assert.Equal(40, scene.iGold);
        Assert.Equal("40", Game.Label("TotalCoinLabel"));
        Game.Touch("TowerBoxRoot/33");
        Assert.Equal(Color.red, Game.FindPath("TowerRoot_/0/Gold").GetComponent<UILabel>().color);
        Game.Touch("TowerRoot_/0");
        Assert.Null(TowerAt(33));
        Assert.Equal(40, scene.iGold);

        TouchTower(30);
        Assert.Equal("200", Game.Label("UpgradeGoldLabel_"));
        Game.Touch("UpgradeRoot_/UpgradeButton_");
        Assert.Equal(1, TowerAt(30).Level_);
        Assert.Equal(40, scene.iGold);

        // The kills bring the gold; paused again, the upgrade goes through.
        Game.Touch("GamePauseButton");
        Game.StepUntil(() => scene.iGold >= 200, 6000, "200 gold");
        Game.Touch("GamePauseButton");
        int gold = scene.iGold;
        TouchTower(30);
        Game.Touch("UpgradeRoot_/UpgradeButton_");
        Assert.Equal(2, TowerAt(30).Level_);
        Assert.Equal(gold - 200, scene.iGold);

        TouchTower(30);
        Assert.Equal("160", Game.Label("DestroyGoldLabel_"));
        Game.Touch("UpgradeRoot_/DestroyButton_");
        Assert.Null(TowerAt(30));
        Assert.Equal(gold - 200 + (120 + 200) / 2, scene.iGold);
        Assert.NotNull(Game.FindPath("TowerBoxRoot/30/center"));
        Game.Touch("TowerBoxRoot/30");
        Assert.NotNull(Game.FindPath("TowerRoot_/0"));
        Assert.Empty(Engine.errors);
    }

    // Rule: a tower aims at the enemy in its range that is nearest the monk (the least road left); a hit's damage is
    // its value times Attribute_config's factor of the tower's attack attribute (column) against the enemy's defence
    // attribute (row): on 小钻风 (土) 金 1, 木 1.5, 水 0.75, 火 1, 仙 1.2.
    [Fact]
    public void ATowerAimsAtTheEnemyInRangeNearestTheMonkAndItsHitsFollowTheAttributes()
    {
        CGameSceneControl scene = TheFirstLevelWithSunWukong();
        CObjectDataManager objects = ISingleton<CObjectDataManager>.Instance();
        CTowerAction wukong = TowerAt(30);
        Game.StepUntil(() => wukong.AimTarget != null && wukong.AttackList.AttackListCount() > 1, 3000, "two enemies in range");
        Assert.True(wukong.AttackList.IsExistsAttackObj(wukong.AimTarget));
        float aimed = objects.GetEnemyByObj(wukong.AimTarget).RemainDistance;
        Assert.All(wukong.AttackList.GetAttackObjList().Where(o => o != null && objects.GetEnemyByObj(o) != null),
            o => Assert.True(objects.GetEnemyByObj(o).RemainDistance >= aimed));

        Game.Touch("GamePauseButton");
        var heroes = new Dictionary<int, float> { { 1, 1f }, { 19, 1.5f }, { 2, 0.75f }, { 20, 1f }, { 6, 1.2f } };
        int[] places = { 30, 31, 29, 33, 35 };
        CEnemyAction enemy = objects.GetEnemyAcitonList().OrderByDescending(e => e.HP).First();
        Assert.True(enemy.HP > 26, "an enemy that outlives the five hits: " + enemy.HP);
        Assert.Equal(EDefenseAttribute.EN_ATTRIBUTE_TU, enemy.Data_.templete_.Attribute_);
        int k = 0;
        foreach (KeyValuePair<int, float> hero in heroes)
        {
            if (TowerAt(places[k]) == null)
            {
                scene.AddGold(200);
                CTowerData data = new CTowerData();
                data.templeteID = hero.Key;
                scene.CreateNewTower(data, places[k]);
            }
            CTowerAction tower = TowerAt(places[k++]);
            Assert.Equal(hero.Key, tower.Data.templeteID);
            CBuffData hit = new CBuffData();
            hit.Type_ = EBuffType.Normal;
            hit.RangeType_ = EBuffRangeType.Single;
            hit.BCKind_ = EBuffContinueKind.LifeDec;
            hit.BuffValue_ = 5;
            hit.ContinueTime_ = -1;
            hit.FromAction_ = tower;
            int hp = enemy.HP;
            ISingleton<CSkillDataManager>.Instance().DamageByRangeSinge(enemy, hit, tower);
            Assert.Equal(hp - (int)(5 * hero.Value), enemy.HP);
        }
        Assert.Empty(Engine.errors);
    }

    // The server's record of a player past the first chapter who owns every hero of the tables.
    static string RepliesOfAPlayerWithEveryHero()
    {
        return Game.RepliesOfLevelsWon(20, "1057.json", "{ \"playerHeros\": [" + string.Join(",", Enumerable.Range(1, 25)
            .Select(i => "{ \"player_id\": 10001, \"hero_id\": " + i + ", \"stat\": 1 }")) + "] }");
    }

    // The player signs in, and takes the hero pack that the second chapter asks for.
    static void ThePlayerWithEveryHeroDownloadsTheHeroPack()
    {
        Game.Start();
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null && CGlobleConfig.IsLoginSuccess, 3000, "the login");
        NtUniSdk.Unity3d.SdkU3d.ntLogout();
        Game.Touch("EnterYiXinGameButton_");
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
        Game.TakeTheHeroPack();
    }

    // Job: the fortress level (高老庄·捣毁妖洞, ESceneType fortress mode): the enemies' lair stands on the field (its life
    // half its Nature_config row's); touched, it is the target of the towers in range; their hits take its life, shown
    // in the battle's progress; destroyed, the level is won. Four heroes beside it.
    [Fact]
    public void TheFortressIsTheTowersTargetAndDestroyedWinsTheLevel()
    {
        using (new Game.Servers(RepliesOfAPlayerWithEveryHero()))
        {
            ThePlayerWithEveryHeroDownloadsTheHeroPack();
            CGameData.Instance().GetSceneProgress().UpdateLevelProcess(1, 0, EMedalType.EN_MEDAL_NORMAL, new bool[3], true);
            Game.Touch("prefab_ui_world_panel/1");
            Game.StepUntil(() => Game.FindPath("LevelList_1/item") != null, 3000, "the second chapter's levels");
            Game.Touch("LevelList_1/item");
            Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null && Game.Label("LevelNumber") != "", 3000, "the tower selection");
            Game.Touch("TowerGrid/01");
            Game.Touch("StartBattleButton");
            Game.StepUntil(() => Game.Shows("出战英雄个数不足4个"), 300, "the selection's question");
            Game.Touch("OkButton_");
            Game.StepUntil(() => Game.FindPath("TotalCoinLabel") != null, 3000, "the battle");
            Engine.Step(100);
            CGameSceneControl scene = ISingleton<CGameSceneControl>.Instance();
            Assert.Equal(ESceneType.EN_SCENE_FORTMODE, scene.SceneData_.SceneType);
            CFortressAction fortress = ISingleton<CSceneDataManager>.Instance().FortressAction_;
            Assert.NotNull(fortress);
            Assert.Equal(1500, fortress.HP);
            foreach (string place in new[] { "1", "27", "3", "29" })
            {
                Game.Touch("TowerBoxRoot/" + place);
                Game.Touch("TowerRoot_/0");
            }
            Engine.Step(30);
            Player.Touch.Click(fortress.Obj);
            Game.StepUntil(() => fortress.HP < 1500, 3000, "the fortress hit");
            Assert.Contains(ISingleton<CObjectDataManager>.Instance().GetTowerAcitonList(), t => t.AimTarget == fortress.Obj);
            Engine.Step(30);
            Assert.Equal(fortress.HP * 100 / 1500 + "%", Game.Label("FortressModeLabel"));
            Game.StepUntil(() => Game.Find<CSystemWinSettleUIManager>() != null || Game.Find<CSystemGetLifeUIManager>() != null, 12000, "the battle's end");
            Assert.Equal(0, fortress.HP);
            Assert.NotNull(Game.Find<CSystemWinSettleUIManager>());
            Assert.Empty(Engine.errors);
        }
    }

    // Each hero's bullets: the bullet classes that its attack and its skill fire.
    static readonly string[] Bullets =
    {
        "CLongMaTowerAction>CLongMaBulletAction", "CLongMaTowerAction>CLongMaSkillBullet",
        "CShaHeShangTowerAction>CShaHeShangBulletAction", "CWenShuTowerAction>CWenShuBulletAction",
        "CZhiZhuTowerAction>CZhiZhuBulletAction", "CJinYinTowerAction>CJinYinBulletAction",
        "CHeiXiongJingTowerAction>CHeiXiongJingBulletAction", "CHongHaiErTowerAction>CHongHaiErBulletAction",
        "CTuDiGongTowerAction>CTuDiGongBulletAction", "CMiLeFoTowerAction>CMiLeFoBulletAction",
        "CMiLeFoTowerAction>CMiLeFoSkillBulletAction", "CCaiShenTowerAction>CCaiShenBulletAction",
        "CKongQueTowerAction>CKongQueBulletAction", "CTieShanTowerAction>CTieShanBulletAction",
        "CTieShanTowerAction>CTieShanSkillBulletAction", "CDaPengTowerAction>CDaPengBulletAction",
        "CDaPengTowerAction>CDaPengSkillBullet", "CHuLiJingTowerAction>CHuLiJingBulletAction",
        "CNeZhaTowerActioncs>CNeZhaBulletAction", "CLeiZhenZiTowerAction>CLeiZhenZiBulletAction",
        "CErLangShenTowerAction>CErLangShenSkillBulletAction", "CGuanYinTowerAction>CGuanYinBulletAction",
    };

    // Job: every hero of the tables, built in a battle (the hero pack downloaded as the world map offers it), attacks
    // the enemies that come in range: its hits hurt them, its bullets are its own; its skill, released as the battle's
    // skill button releases it (when an enemy is in its range), goes off (its skill bullets among its bullets). Four heroes at a
    // time on the places beside the road of 花果山·黄风岭; each sold when its skill is done, the next hero built there.
    [Fact]
    public void EveryHeroTowerAttacksWithItsBulletsAndItsSkill()
    {
        using (new Game.Servers(RepliesOfAPlayerWithEveryHero()))
        {
            ThePlayerWithEveryHeroDownloadsTheHeroPack();
            Game.Touch("prefab_ui_world_panel/0");
            Game.Touch("prefab_ui_world_panel/0");
            Game.StepUntil(() => Game.FindPath("LevelList_2/item") != null, 3000, "the chapter's levels");
            Game.Touch("LevelList_2/item");
            Game.StepUntil(() => Game.Find<CSystemSelectTowerUIManager>() != null && Game.Label("LevelNumber") != "", 3000, "the tower selection");
            Game.Touch("TowerGrid/01");
            Game.Touch("TowerGrid/02");
            Game.Touch("StartBattleButton");
            Game.StepUntil(() => Game.FindPath("TowerBoxRoot/40") != null && Game.FindPath("TotalCoinLabel") != null, 3000, "the battle");
            Engine.Step(100);

            CGameSceneControl scene = ISingleton<CGameSceneControl>.Instance();
            scene.SceneData_.MapDiff = 3;   // the waves' blood tripled, so that they last while every hero has its turn
            CObjectDataManager objects = ISingleton<CObjectDataManager>.Instance();
            var hits = new List<SBattleDamage>();
            Messenger.AddListener<SBattleDamage>(d => hits.Add(d), ETowerEventType.EN_TOWER_SKILL_BUFF);
            Func<CTowerAction, bool, bool> hit = (t, skill) => hits.Any(h => h.FromAction == t && h.Buff.IsSKillBuff_ == skill);
            CTowerAction firing = null;
            var released = new HashSet<CTowerAction>();
            Messenger.AddListener<bool>(on => { if (!on && firing != null) released.Add(firing); }, ESystemEventType.EN_CHOSE_BIG_SKILL);
            var bullets = new HashSet<string>();
            var done = new List<CTowerAction>();
            var heroes = new Queue<int>(Enumerable.Range(1, 25));
            var onField = new Dictionary<int, CTowerAction>();
            int firedAt = 0;
            for (int i = 0; i < 12000 && (heroes.Count > 0 || onField.Count > 0); i++)
            {
                Engine.Step();
                foreach (CBulletAction b in objects.GetBulletAcitonList())
                    if (b.Data_ != null && b.Data_.FromAction_ != null) bullets.Add(b.Data_.FromAction_.GetType().Name + ">" + b.GetType().Name);
                if (firing != null && (released.Contains(firing) && (hit(firing, true) || Time.frameCount - firedAt > 250) || Time.frameCount - firedAt > 400))
                    firing = null;
                foreach (int place in new[] { 40, 42, 44, 46 })
                {
                    if (onField.TryGetValue(place, out CTowerAction tower))
                    {
                        if (done.Contains(tower) && tower != firing)
                        {
                            scene.OnUpgradeOrDestroyHandleEvent(true, place);
                            onField.Remove(place);
                        }
                        else if (firing == null && hit(tower, false) && tower.towerStatus != CTowerAction.TowerStatusType.ATTACKING
                            && tower.AttackList.GetAttackObjList().Any(o => o != null && objects.GetEnemyByObj(o) != null))
                        {
                            firing = tower;
                            firedAt = Time.frameCount;
                            done.Add(tower);
                            tower.GetType().GetMethod("AttackSkill").Invoke(tower, null);
                        }
                    }
                    else if (heroes.Count > 0)
                    {
                        CTowerData data = new CTowerData();
                        data.templeteID = heroes.Dequeue();
                        scene.AddGold(data.GetTemplete().CreatPrice_0_ > scene.iGold ? 1000 : 0);
                        scene.CreateNewTower(data, place);
                        onField[place] = TowerAt(place);
                    }
                }
            }

            Assert.Equal(25, done.Count);
            Assert.Equal(Enumerable.Range(1, 25), done.Select(t => t.Data.templeteID).OrderBy(id => id));
            Assert.All(done, t => Assert.True(hit(t, false), t.GetType().Name + " hurts what comes in range"));
            Assert.All(done, t => Assert.True(released.Contains(t), t.GetType().Name + "'s skill goes off"));
            Assert.All(Bullets, b => Assert.Contains(b, bullets));
            Assert.Empty(Engine.errors);
        }
    }
}
