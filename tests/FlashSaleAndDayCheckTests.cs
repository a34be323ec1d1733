using System;
using System.IO;
using System.Linq;
using Calratec;
using UnityEngine;
using Xunit;

// The server's flash sale handed to the shop (CSystemShopDataManager.SetFlashSaleData), and the day check's part of the
// game data's load and of the world map's tips (CGameData.SetDayCheckData, GetDayCheckCanDevelop); and the rules they
// rest on.
public class FlashSaleAndDayCheckTests
{
    // Job: the server's flash sale: the world map asks the server for it (1065) beside the mails; the shop's limited-time
    // page shows the server's four items (not FlashSale_config's) with their prices and the sale's time left; an item
    // bought for its diamonds is then sold out, and touched again takes nothing.
    [Fact]
    public void TheServersFlashSaleIsShownInTheShopWithItsLimit()
    {
        string now = DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"), end = DateTime.Now.AddHours(2).ToString("yyyy-MM-dd HH:mm:ss");
        string replies = Game.Replies("1065.json", "{ \"begin_time\": \"" + now + "\", \"end_time\": \"" + end + "\", "
            + "\"item_id_1\": 309, \"item_num_1\": 1, \"item_price_1\": 450, \"remain_item_num_1\": 1, "
            + "\"item_id_2\": 410, \"item_num_2\": 10, \"item_price_2\": 120, \"remain_item_num_2\": 1, "
            + "\"item_id_3\": 203, \"item_num_3\": 3, \"item_price_3\": 40, \"remain_item_num_3\": 1, "
            + "\"item_id_4\": 104, \"item_num_4\": 5, \"item_price_4\": 60, \"remain_item_num_4\": 1 }");
        File.Delete(Path.Combine(replies, "1065.error.json"));
        using (var servers = new Game.Servers(replies))
        {
            Game.AccountOnTheWorldMap(servers.Server);
            Assert.Contains(servers.Server.Received, r => r.Id == 1065);
            Game.Touch("prefab_ui_world_panel/ShopButton_");
            Game.Touch("prefab_ui_shop_panel/LimitButton");
            Game.StepUntil(() => Game.FindPath("LimitObj/PromptTime") != null, 600, "the limited-time page");
            CSystemShopLimitItem[] items = Game.FindPath("PromptGrid").GetComponentsInChildren<CSystemShopLimitItem>();
            Assert.Equal(new[] { "450", "120", "40", "60" }, items.Select(i => i.Cost.text));
            Assert.Equal(new[] { "1", "10", "3", "5" }, items.Select(i => i.Number.text));
            Assert.All(items, i => Assert.Equal("texture_shop_PanicBuyingNormal", i.PanicButtonBg.spriteName));
            Assert.StartsWith("01:5", Game.Label("LimitObj/PromptTime"));

            int diamonds = CGameData.Instance().GetAllDiamond();
            string name = items[2].Name.text;
            Player.Touch.Click(items[2].PanicButton.gameObject);
            Game.StepUntil(() => Game.Shows(name.Replace(" x", "X")), 600, "the goods got");
            Assert.Equal(diamonds - 40, CGameData.Instance().GetAllDiamond());
            Assert.Equal("texture_shop_SoldOut", items[2].PanicButtonBg.spriteName);
            Player.Touch.Click(items[2].PanicButton.gameObject);
            Engine.Step(60);
            Assert.Equal(diamonds - 40, CGameData.Instance().GetAllDiamond());
            Assert.Equal("texture_shop_PanicBuyingNormal", items[1].PanicButtonBg.spriteName);
            Assert.Empty(Engine.errors);
        }
    }

    // Rules, on a new device offline: the server's flash sale is the shop's sale, its state by the time (not started,
    // selling, over), an empty one (the server's 806) no sale; the day check's tip counts today's sign-in until it is
    // made, and the game data's load opens it again once the day has turned (at 5 o'clock) since the last sign-in.
    [Fact]
    public void TheServersSaleByItsTimeAndOneSignInADayInTheTip()
    {
        Game.Start();
        Game.LoginDone();
        CSystemShopDataManager shop = ISingleton<CSystemShopDataManager>.Instance();
        DateTime now = CGameData.Instance().GetPlayerGameShopLog().NowDateTime;
        FlashSaleTime sale = new FlashSaleTime { StartTime = now.AddHours(1), EndTime = now.AddHours(3) };
        sale.PropDataList.Add(new PropData { ID_ = 203, Number_ = 3, Diamond_ = 40 });
        shop.SetFlashSaleData(sale);
        Assert.Equal(ShopFlashSaleType.UnSellStart, shop.GetFlashSaleData().Type);
        Assert.Same(sale, shop.GetFlashSaleData());
        sale.StartTime = now.AddHours(-1);
        Assert.Equal(ShopFlashSaleType.Selling, shop.GetFlashSaleData().Type);
        Assert.Equal(new[] { 203 }, shop.GetFlashSaleData().PropDataList.Select(p => p.ID_));
        sale.EndTime = now.AddMinutes(-1);
        Assert.Equal(ShopFlashSaleType.None, shop.GetFlashSaleData().Type);
        shop.SetFlashSaleData(new FlashSaleTime());
        Assert.Equal(ShopFlashSaleType.None, shop.GetFlashSaleData().Type);
        Assert.Empty(shop.GetFlashSaleData().PropDataList);

        CDayCheckDataProgress dayCheck = ISingleton<CSystemDayCheckDataManager>.Instance().DataProgress_;
        Assert.Equal(1, CGameData.Instance().GetDayCheckCanDevelop());
        dayCheck.AddQianDao();
        dayCheck.SetTodayIsGet();
        ISingleton<CSystemDayCheckDataManager>.Instance().SaveData();
        Assert.Equal(0, CGameData.Instance().GetDayCheckCanDevelop());
        CGameData.Instance().SetDayCheckData();
        Assert.Equal(0, CGameData.Instance().GetDayCheckCanDevelop());
        dayCheck.DayCheckTime = DateTime.Now.AddHours(-25).ToString();
        CGameData.Instance().SetDayCheckData();
        Assert.Equal(1, CGameData.Instance().GetDayCheckCanDevelop());
        Assert.Empty(Engine.errors);
    }
}
