using System.Globalization;
using Calratec;
using UnityEngine;
using Xunit;

// The program starts: from the Unity player to the login window.
public class StartTests
{
    [Fact]
    public void TheGameStartsAfterTheLogoAtTheLoginWindowWithEveryConfigLoaded()
    {
        Game.Start();
        Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null, 2000);

        Assert.False(Game.Find<CSystemLogoUIManager>() != null, "the logo is gone");
        Assert.NotEmpty(ISingleton<COrderIosConfig>.Instance().GetOrderTable());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void TheTablesDecimalsAreReadAlikeOnAPhoneWhoseLocaleWritesACommaForThePoint()
    {
        CultureInfo was = CultureInfo.CurrentCulture;
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            Game.Start();
            Game.StepUntil(() => Game.Find<CSystemLoginUIManager>() != null, 2000);

            CTowerTemplete wukong = ISingleton<CTowerTempleteConfig>.Instance().GetTowerTempleteByItemID(1);
            Assert.Equal(2.5f, wukong.AtkRange_0_);
            Assert.Equal(0.9f, wukong.AttackInterval_1_);
            Assert.Equal(1.5f, ISingleton<CLevelEnemyConfig>.Instance().GetEnemyByItemID(21).IntervalTime_);
            Assert.Empty(Engine.errors);
        }
        finally
        {
            CultureInfo.CurrentCulture = was;
        }
    }

    [Fact]
    public void AConfigsTableIsReadIntoTheConfig()
    {
        Game.NewDevice();
        Player.Scene.MakeStreamingAssets();
        object done = null;
        Callback<object> complete = config => done = config;
        Messenger.AddListener<object>(complete, ESystemEventType.EN_CONFIG_COMPLETE);
        ISingleton<CGoodsTempleteConfig>.Instance().LoadResource();
        Game.StepUntil(() => done != null, 30);
        Messenger.RemoveListener<object>(complete, ESystemEventType.EN_CONFIG_COMPLETE);

        CGoodsTemplete hourglass = ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(104);
        Assert.Equal("沙漏", hourglass.StrName_);
        Assert.Equal(5, hourglass.Data_);
        Assert.Null(ISingleton<CGoodsTempleteConfig>.Instance().GetGoodsTempleteByItemID(999));
    }

    [Fact]
    public void GetCryptoUndoesSetCrypto()
    {
        byte[] plain = System.Text.Encoding.UTF8.GetBytes("塔塔西游 tower\tdefence");
        byte[] secret = CGlobleConfig.SetCrypto(plain);

        Assert.NotEqual(plain, secret);
        Assert.Equal(plain, CGlobleConfig.GetCrypto(secret));
    }

    [Fact]
    public void ThePlayersDataIsWrittenAndReadBack()
    {
        Game.NewDevice();
        CGameData data = new CGameData();
        data.SetAllDiamond(120, 30);
        ISingleton<CGameDataConfig>.Instance().WritePlayerData(data);

        CGameData read = ISingleton<CGameDataConfig>.Instance().ReadPlayerData();

        Assert.Equal(150, read.GetAllDiamond());
    }
}
