using System;
using System.IO;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The shop, recharge and orders, as a player with an account finds them on the world map, with the game server and web
// stand-ins (the server's player: 500 diamonds, 4 strength): food and the lottery, the limited-time sale, the pay packs
// and their orders, strength and the premium gift; and the rules they rest on. Billing is the SDK stand-in, which answers
// every order unpaid: only the test's own SdkU3d.SetOrderPaidForTest pays one.
public class ShopTests
{
    // Job: the shop's food page: one fruit bought with diamonds draws from the lottery (the first draw a hero, shown in
    // the balance and the new hero's window); ten cost more than the diamonds left: refused, the order window offers
    // them for money instead, and the order, paid, draws ten. The limited-time sale, refreshed for 100 diamonds: an item
    // bought once, then sold out; an item dearer than the diamonds refused, and the dialog leads to the pay page.
    [Fact]
    public void TheShopSellsTheLotteryAndTheLimitedItemsForDiamonds()
    {
        using (var servers = new Game.Servers(Game.Replies("1075.json", "{ \"status\": 0, \"id\": \"ORDER-5\" }", "1076.json", "{ \"status\": 1 }")))
        {
            OnTheWorldMap();
            Game.Touch("prefab_ui_world_panel/ShopButton_");
            Game.Touch("prefab_ui_shop_panel/FoodButton");
            Game.StepUntil(() => Game.FindPath("FoodObj/BuyOnceButton") != null && Game.Label("prefab_ui_shop_panel/OnceLabel") != "", 600, "the shop's food page");
            Assert.Equal("100", Game.Label("prefab_ui_shop_panel/OnceLabel"));
            Assert.Equal("900", Game.Label("prefab_ui_shop_panel/TenLabel"));
            Assert.Equal("首次购买必得英雄", Game.Label("prefab_ui_shop_panel/OnceDesc"));
            int food = Game.Food(202), heroes = CGameData.Instance().TowerList_.Count(t => t.IsHave_);

            Game.Touch("FoodObj/BuyOnceButton");
            Game.StepUntil(() => Game.Shows("你获得了一个新英雄"), 600, "the new hero");
            Assert.Equal(400, CGameData.Instance().GetAllDiamond());
            Assert.Equal(food + 1, Game.Food(202));
            Assert.Equal("成功购买1个福寿果，赠送：", Game.Label("Balance/BuyLabel"));
            Assert.Single(Game.FindPath("Balance/DebrisGrid").GetComponentsInChildren<CSystemShopFoodItem>());
            Assert.Equal("赠送英雄或碎片", Game.Label("prefab_ui_shop_panel/OnceDesc"));
            Assert.Equal(heroes + 1, CGameData.Instance().TowerList_.Count(t => t.IsHave_));

            Game.Touch("Balance/SureButton");
            Game.Touch("FoodObj/BuyTenButton");
            Game.StepUntil(() => Game.FindPath("prefab_ui_order_panel") != null && Game.Label("prefab_ui_order_panel/PLabel") != "", 600, "the order window");
            Assert.Equal("购买10份粮草", Game.Label("prefab_ui_order_panel/PLabel"));
            Assert.Equal(400, CGameData.Instance().GetAllDiamond());
            Assert.Equal(food + 1, Game.Food(202));

            // The order confirmed: unpaid, nothing; paid by the test, the ten fruits' diamonds are granted and spent on
            // the ten draws at once, shown in the balance.
            Game.Touch("prefab_ui_order_panel/DetermineButton");
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1075), 600, "the order asked for");
            Engine.Step(300);
            Assert.Equal(food + 1, Game.Food(202));
            NtUniSdk.Unity3d.SdkU3d.SetOrderPaidForTest("ORDER-5");
            Game.StepUntil(() => Game.Food(202) == food + 11, 600, "the ten fruits delivered");
            Assert.Equal("成功购买10个福寿果，赠送：", Game.Label("Balance/BuyLabel"));
            Assert.Equal(10, Game.FindPath("Balance/DebrisGrid").GetComponentsInChildren<CSystemShopFoodItem>().Length);
            Assert.Equal(400, CGameData.Instance().GetAllDiamond());
            NtUniSdk.Unity3d.SdkU3d.SetOrderPaidForTest("ORDER-5");
            Engine.Step(300);
            Assert.Equal(food + 11, Game.Food(202));
            NtUniSdk.Unity3d.SdkU3d.removeCheckedOrders("ORDER-5");
            Game.StepUntil(() => Game.FindPath("Balance/SureButton") != null, 600, "the balance");
            Engine.Step(120);
            Game.Touch("Balance/SureButton");

            // The limited-time sale: refreshed now for 100 diamonds, its four items on sale.
            Game.Touch("prefab_ui_shop_panel/LimitButton");
            Game.Touch("LimitObj/RefreshLimit");
            Game.StepUntil(() => Game.Shows("是否花费100钻石立即刷新特卖商品?"), 600, "the refresh's dialog");
            Game.Touch("prefab_ui_dialog_panel/OkButton_");
            Game.StepUntil(() => CGameData.Instance().GetAllDiamond() == 300, 600, "the refresh paid");
            CSystemShopLimitItem[] items = Game.FindPath("PromptGrid").GetComponentsInChildren<CSystemShopLimitItem>();
            Assert.Equal(4, items.Length);
            Assert.All(items, i => Assert.Equal("texture_shop_PanicBuyingNormal", i.PanicButtonBg.spriteName));

            // The second item bought: its diamonds paid, its goods granted, then sold out; touched again, nothing.
            int cost = int.Parse(items[1].Cost.text);
            string name = items[1].Name.text;
            Player.Touch.Click(items[1].PanicButton.gameObject);
            Game.StepUntil(() => Game.Shows(name.Replace(" x", "X")), 600, "the goods got");
            Assert.Equal(300 - cost, CGameData.Instance().GetAllDiamond());
            Assert.Equal((120, 180 - cost), (CGameData.Instance().BuyDiamond, CGameData.Instance().FreeDiamond));   // the free ones spent first
            Assert.Equal("texture_shop_SoldOut", items[1].PanicButtonBg.spriteName);
            Player.Touch.Click(items[1].PanicButton.gameObject);
            Engine.Step(60);
            Assert.Equal(300 - cost, CGameData.Instance().GetAllDiamond());

            // The first, dearer than the diamonds left: refused; the dialog's OK turns to the pay page.
            Assert.True(int.Parse(items[0].Cost.text) > 300 - cost);
            Player.Touch.Click(items[0].PanicButton.gameObject);
            Game.StepUntil(() => Game.Shows("钻石不足，是否充值"), 600, "the dialog");
            Game.Touch("prefab_ui_dialog_panel/OkButton_");
            Game.StepUntil(() => Game.FindPath("PayObj/PayPanel") != null, 600, "the pay page");
            Assert.Equal("texture_shop_PanicBuyingNormal", items[0].PanicButtonBg.spriteName);
            Assert.Equal(300 - cost, CGameData.Instance().GetAllDiamond());
            Assert.Empty(Engine.errors);
        }
    }

    // Job: recharge: a pack of the shop's pay page chosen, the order window confirms it; the server gives the order id
    // (1075) and the SDK checks it: unpaid, nothing is granted and the window stays. Paid by the test: the server checks
    // the order id (1076), the pack's diamonds are granted once with the code's message; the first-recharge gift is then
    // received, once. Undelivered orders that the server names at the next login (1077) are delivered when the shop opens.
    [Fact]
    public void ARechargeOrderIsDeliveredOnceWhenPaidAndNeverWhileUnpaid()
    {
        string replies = Game.Replies("1075.json", "{ \"status\": 0, \"id\": \"ORDER-1\" }", "1076.json", "{ \"status\": 1 }");
        using (var servers = new Game.Servers(replies))
        {
            OnTheWorldMap();
            Game.Touch("prefab_ui_world_panel/ShopButton_");
            Game.Touch("prefab_ui_shop_panel/PayButton");
            Game.StepUntil(() => Game.FindPath("PayGrid/02") != null, 600, "the pay page");
            Assert.Equal("300钻石", Game.Label("PayGrid/02/Name"));
            Assert.Equal("￥30", Game.Label("PayGrid/02/Price"));
            Game.Touch("PayGrid/02");
            Game.StepUntil(() => Game.FindPath("prefab_ui_order_panel/DetermineButton") != null && Game.Label("prefab_ui_order_panel/PLabel") != "", 600, "the order window");
            Assert.Equal("购买300钻石", Game.Label("prefab_ui_order_panel/PLabel"));

            Game.Touch("prefab_ui_order_panel/DetermineButton");
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1075), 600, "the order asked for");
            Assert.Equal("10", ((pb_message.PayInitReq)servers.Server.Received.First(r => r.Id == 1075).Message).goodsid);
            Engine.Step(300);
            Assert.Equal(500, CGameData.Instance().GetAllDiamond());
            Assert.NotNull(Game.FindPath("prefab_ui_order_panel/DetermineButton"));
            Assert.DoesNotContain(servers.Server.Received, r => r.Id == 1076);

            // Paid: checked by the server under its id, delivered: 300 diamonds and the first purchase's 300 more.
            NtUniSdk.Unity3d.SdkU3d.SetOrderPaidForTest("ORDER-1");
            Game.StepUntil(() => Game.Shows("成功充值600钻石"), 600, "the recharge's message");
            Assert.Equal("ORDER-1", ((pb_message.MapyResultReq)servers.Server.Received.Single(r => r.Id == 1076).Message).sn);
            Assert.Equal(1100, CGameData.Instance().GetAllDiamond());
            Assert.Equal(120 + 600, CGameData.Instance().BuyDiamond);
            Assert.Null(Game.FindPath("prefab_ui_order_panel/DetermineButton"));
            Assert.True(CGameData.Instance().GetPlayerGameShopLog().IsRecharge);
            NtUniSdk.Unity3d.SdkU3d.SetOrderPaidForTest("ORDER-1");
            Engine.Step(300);
            Assert.Equal(1100, CGameData.Instance().GetAllDiamond());
            Assert.Single(servers.Server.Received, r => r.Id == 1076);
            NtUniSdk.Unity3d.SdkU3d.removeCheckedOrders("ORDER-1");   // the SDK's memory is the process's: not the next test's

            // The first-recharge gift, now open to receive: Tang Seng's hero (19) and goods, once.
            Game.Touch("prefab_ui_shop_panel/CloseButton");
            Game.StepUntil(() => Game.FindPath("prefab_ui_shop_panel") == null, 600, "the shop closed");
            Game.Touch("prefab_ui_world_panel/RechargeButton_");
            Game.Touch("prefab_ui_recharge_panel/ReceiveButton");
            Game.StepUntil(() => Game.FindPath("prefab_ui_goodslist_panel") != null || Game.FindPath("prefab_ui_goods_panel") != null, 600, "the gift's goods");
            Assert.True(CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge);
            Assert.True(CGameData.Instance().IsHaveTower(19));

            // The next login: the server names an order paid and not delivered (1077); the shop opens on its pay page
            // and delivers it once: 60 diamonds and the first purchase's 60 more.
            File.WriteAllText(Path.Combine(replies, "1077.json"),
                "{ \"noget_pay_list\": [ { \"sn\": \"ORDER-2\", \"pay_channel\": \"zenvalor\", \"goodsid\": \"9\", \"goodscount\": 1, \"ordermoney\": 6 } ] }");
            Game.Restart();
            Game.LoggedIn();
            Game.Touch("EnterGameButton_");
            Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
            int diamonds = CGameData.Instance().GetAllDiamond();
            Game.Touch("prefab_ui_world_panel/ShopButton_");
            Game.StepUntil(() => CGameData.Instance().GetAllDiamond() != diamonds, 600, "the undelivered order delivered");
            Assert.Equal(2, servers.Server.Received.Count(r => r.Id == 1077));
            Assert.NotNull(Game.FindPath("PayObj/PayPanel"));
            Assert.Equal(diamonds + 120, CGameData.Instance().GetAllDiamond());
            Game.Touch("prefab_ui_shop_panel/CloseButton");
            Game.StepUntil(() => Game.FindPath("prefab_ui_shop_panel") == null, 600, "the shop closed");
            Game.Touch("prefab_ui_world_panel/ShopButton_");
            Engine.Step(100);
            Assert.Equal(diamonds + 120, CGameData.Instance().GetAllDiamond());

            Assert.Empty(Engine.errors);
        }
    }

    // Job: the premium gift, which a player who has recharged and received the first-recharge gift finds on the world
    // map: its pack's order, unpaid, grants nothing; paid, its goods (diamonds 60, goods and a hero's chips) once, and
    // the next gift takes its place. Strength: three for 150 diamonds; twenty cost more than the diamonds left: the
    // order window offers them for money, and the order, paid, gives them once.
    [Fact]
    public void ThePremiumGiftAndStrengthAreBoughtByPaidOrdersOrDiamonds()
    {
        string replies = Game.Replies("1075.json", "{ \"status\": 0, \"id\": \"ORDER-3\" }", "1076.json", "{ \"status\": 1 }");
        using (var servers = new Game.Servers(replies))
        {
            OnTheWorldMap(() =>
            {
                CGameData.Instance().GetPlayerGameShopLog().IsRecharge = true;
                CGameData.Instance().GetPlayerGameShopLog().IsReceiveRecharge = true;
            });
            Game.Touch("prefab_ui_world_panel/PremiumGiftButton_");
            Game.StepUntil(() => Game.FindPath("prefab_ui_premiumgift_panel/BuyButton") != null && Game.Label("prefab_ui_premiumgift_panel/PayValue") != "", 600, "the premium gift");
            Assert.Equal("￥6", Game.Label("prefab_ui_premiumgift_panel/PayValue"));
            Assert.Equal(new[] { "60", "5", "10", "5" }, Enumerable.Range(0, 4).Select(i => Game.Label("GoodsList" + i + "/number")));
            Game.Touch("prefab_ui_premiumgift_panel/BuyButton");
            Game.StepUntil(() => Game.FindPath("prefab_ui_order_panel/DetermineButton") != null && Game.Label("prefab_ui_order_panel/PLabel") != "", 600, "the order window");
            Game.Touch("prefab_ui_order_panel/DetermineButton");
            Game.StepUntil(() => servers.Server.Received.Any(r => r.Id == 1075), 600, "the order asked for");
            Engine.Step(300);
            Assert.Equal(500, CGameData.Instance().GetAllDiamond());
            Assert.False(CGameData.Instance().GetPlayerGameShopLog().GetPremiumGiftComplete(15));

            NtUniSdk.Unity3d.SdkU3d.SetOrderPaidForTest("ORDER-3");
            Game.StepUntil(() => CGameData.Instance().GetPlayerGameShopLog().GetPremiumGiftComplete(15), 600, "the gift delivered");
            Assert.Equal(560, CGameData.Instance().GetAllDiamond());
            Assert.Null(Game.FindPath("prefab_ui_premiumgift_panel"));
            NtUniSdk.Unity3d.SdkU3d.SetOrderPaidForTest("ORDER-3");
            Engine.Step(300);
            Assert.Equal(560, CGameData.Instance().GetAllDiamond());
            Assert.Equal(16, ISingleton<CPremiumGiftDataManager>.Instance().GetPremiumGiftData().ID);
            NtUniSdk.Unity3d.SdkU3d.removeCheckedOrders("ORDER-3");

            // Strength, from a chapter's levels: 3 for 150 diamonds; 20 for 800, more than the diamonds left.
            Game.Touch("prefab_ui_world_panel/0");
            Game.Touch("prefab_ui_scenelevel_panel/AddLifeButton_");
            Game.StepUntil(() => Game.FindPath("prefab_ui_energy_panel/PayButton1") != null && Game.Label("prefab_ui_energy_panel/EnergyNum1") != "", 600, "the strength window");
            Assert.Equal(new[] { "体力x3", "体力x5", "体力x20" }, new[] { 1, 2, 3 }.Select(i => Game.Label("prefab_ui_energy_panel/EnergyNum" + i)));
            Assert.Equal(new[] { "150", "250", "800" }, new[] { 1, 2, 3 }.Select(i => Game.Label("prefab_ui_energy_panel/EnergyPrice" + i)));
            int life = CGameData.Instance().LifeNum;
            Game.Touch("prefab_ui_energy_panel/PayButton1");
            Engine.Step(30);
            Assert.Equal(life + 3, CGameData.Instance().LifeNum);
            Assert.Equal(410, CGameData.Instance().GetAllDiamond());

            File.WriteAllText(Path.Combine(replies, "1075.json"), "{ \"status\": 0, \"id\": \"ORDER-4\" }");
            Game.Touch("prefab_ui_energy_panel/PayButton3");
            Game.StepUntil(() => Game.FindPath("prefab_ui_order_panel/DetermineButton") != null, 600, "the order window");
            Game.Touch("prefab_ui_order_panel/DetermineButton");
            Game.StepUntil(() => servers.Server.Received.Count(r => r.Id == 1075) == 2, 600, "the order asked for");
            Assert.Equal("8", ((pb_message.PayInitReq)servers.Server.Received.Last(r => r.Id == 1075).Message).goodsid);
            Engine.Step(300);
            Assert.Equal(life + 3, CGameData.Instance().LifeNum);
            NtUniSdk.Unity3d.SdkU3d.SetOrderPaidForTest("ORDER-4");
            Game.StepUntil(() => CGameData.Instance().LifeNum == life + 23, 600, "the strength delivered");
            NtUniSdk.Unity3d.SdkU3d.SetOrderPaidForTest("ORDER-4");
            Engine.Step(300);
            Assert.Equal(life + 23, CGameData.Instance().LifeNum);
            Assert.Equal(410, CGameData.Instance().GetAllDiamond());
            NtUniSdk.Unity3d.SdkU3d.removeCheckedOrders("ORDER-4");

            Assert.Empty(Engine.errors);
        }
    }

    // Job: the order configs of each channel: on a device of the China Mobile MM channel, the order tables of that
    // channel; a pack's order needs the channel's SIM card, which this device lacks: refused with the code's message,
    // nothing asked of the server or the SDK.
    [Fact]
    public void AnOrderOfACarrierChannelWithoutItsSimCardIsRefused()
    {
        string channel = NtUniSdk.Unity3d.SdkU3d.appChannel, payChannel = NtUniSdk.Unity3d.SdkU3d.payChannel;
        NtUniSdk.Unity3d.SdkU3d.appChannel = NtUniSdk.Unity3d.SdkU3d.payChannel = "mm_10086";
        try
        {
            using (var servers = new Game.Servers())
            {
                OnTheWorldMap();
                Assert.Equal("30000885318810", ISingleton<COrderConfig>.Instance().GetOrderByItemID(10).OrderName);
                Game.Touch("prefab_ui_world_panel/AddDemondButton_");
                Game.StepUntil(() => Game.FindPath("PayGrid/02") != null, 600, "the pay page");
                Game.Touch("PayGrid/02");
                Game.StepUntil(() => Game.FindPath("prefab_ui_order_panel/DetermineButton") != null && Game.Label("prefab_ui_order_panel/PLabel") != "", 600, "the order window");
                Game.Touch("prefab_ui_order_panel/DetermineButton");
                Game.StepUntil(() => Game.Shows("请更换sim卡"), 600, "the message");
                Assert.DoesNotContain(servers.Server.Received, r => r.Id == 1075);
                Assert.Equal(500, CGameData.Instance().GetAllDiamond());
                Assert.Empty(Engine.errors);
            }
        }
        finally
        {
            NtUniSdk.Unity3d.SdkU3d.appChannel = channel;
            NtUniSdk.Unity3d.SdkU3d.payChannel = payChannel;
        }
    }

    // The rules that the shop rests on, on a new device offline: a price is paid only from a balance that covers it; a
    // limited item, once bought, is sold out in its sale (the automatic one and a refreshed one apart), open again in the
    // next; the sales of FlashSale_config follow the days from the game's start, a sale a day at its hour for its
    // minutes, and begin again after the last; the order tables of every channel name the same packs.
    [Fact]
    public void PricesAgainstBalancesTheLimitedItemsLimitTheSalesDaysAndTheOrderTables()
    {
        Game.Start();
        Game.LoginDone();
        CSystemShopDataManager shop = ISingleton<CSystemShopDataManager>.Instance();
        int diamonds = CGameData.Instance().GetAllDiamond();
        Assert.True(shop.CheckDiamond(diamonds));
        Assert.False(shop.CheckDiamond(diamonds + 1));

        shop.IsLimitAuto = true;
        Assert.False(shop.GetLimit(1402));
        shop.AddLimit(1402);
        Assert.True(shop.GetLimit(1402));
        Assert.False(shop.GetLimit(2402));
        shop.IsLimitAuto = false;
        Assert.False(shop.GetLimit(1402));
        shop.IsLimitAuto = true;
        shop.ClearLimit();
        Assert.False(shop.GetLimit(1402));

        CPlayerGameShopLog log = CGameData.Instance().GetPlayerGameShopLog();
        DateTime start = new DateTime(2015, 4, 2);
        Func<DateTime, FlashSaleTime> saleAt = now => { log.GameStartDateTime = start; log.NowDateTime = now; return shop.GetFlashSaleData(); };
        Assert.Equal((1, ShopFlashSaleType.UnSellStart), (saleAt(start.AddHours(11)).ID, saleAt(start.AddHours(11)).Type));
        Assert.Equal((1, ShopFlashSaleType.Selling), (saleAt(start.AddHours(13)).ID, saleAt(start.AddHours(13)).Type));
        Assert.Equal((2, ShopFlashSaleType.UnSellStart), (saleAt(start.AddHours(14)).ID, saleAt(start.AddHours(14)).Type));
        Assert.Equal((3, ShopFlashSaleType.Selling), (saleAt(start.AddDays(2).AddHours(21)).ID, saleAt(start.AddDays(2).AddHours(21)).Type));
        Assert.Equal((1, ShopFlashSaleType.Selling), (saleAt(start.AddDays(3).AddHours(13)).ID, saleAt(start.AddDays(3).AddHours(13)).Type));
        FlashSaleTime sale = saleAt(start.AddHours(13));
        Assert.Equal(new[] { 305, 402, 201, 204 }, sale.PropDataList.Select(p => p.ID_));
        Assert.Equal(new[] { 300, 100, 50, 80 }, sale.PropDataList.Select(p => p.Diamond_));
        Assert.Equal("01:00:00", shop.DateDiff(sale));

        // Each channel's order table: the same sixteen packs, each of the same product type (the zenvalor channel's,
        // which this SDK's channel picks).
        var types = ISingleton<COrderConfig>.Instance().GetOrderTable().ToDictionary(o => o.Key, o => o.Value.PType);
        Assert.Equal(Enumerable.Range(1, 16), types.Keys.OrderBy(k => k));
        Assert.Equal(ProductType.Diamond, types[10]);
        Assert.Equal(ProductType.Power, types[8]);
        Assert.Equal(ProductType.PrepaidPack, types[15]);
        foreach (var table in new[] { ISingleton<COrderMMConfig>.Instance().GetOrderTable(), ISingleton<COrderWoConfig>.Instance().GetOrderTable(),
            ISingleton<COrderEgameConfig>.Instance().GetOrderTable(), ISingleton<COrderG10086Config>.Instance().GetOrderTable(),
            ISingleton<COrderIosConfig>.Instance().GetOrderTable() })
            Assert.Equal(types, table.ToDictionary(o => o.Key, o => o.Value.PType));
        Assert.Empty(Engine.errors);
    }

    // The player with an account on the world map: the start's guest login, the SDK's own logout, the account login
    // through the SDK and the server, and the game entered.
    static void OnTheWorldMap(Action loggedIn = null)
    {
        Game.Start();
        Game.LoggedIn();
        Engine.Step(30);
        NtUniSdk.Unity3d.SdkU3d.ntLogout();
        Game.Touch("EnterYiXinGameButton_");
        Game.LoggedIn();
        if (loggedIn != null) loggedIn();
        Game.Touch("EnterGameButton_");
        Game.StepUntil(() => Game.Find<CSystemMainSceneUIManager>() != null, 3000, "the world map");
    }
}
