using IXDENIA.CardRW.Base;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Helper;
using IXDENIA.Interface;
using IXDENIA.Models;
using IXDENIA.Sql;

namespace EvleNex.Tests;

/// <summary>
/// 在自己的目录里，像自助机一样：Assembly.configs 配置两个演示卡插件，插件放在 c:\EvleNex\Development\名称\ 下
/// </summary>
public class CardPluginFixture
{
    public static readonly string SlotFile = Path.Combine("c:\\EvleNexConfig", "CardRSDemo\\db.txt");
    public static readonly string RoomsFile = Path.Combine("c:\\EvleNexConfig", "CardRWDemo", "db.txt");

    public CardPluginFixture()
    {
        var dir = Path.Combine(Path.GetTempPath(), "EvleNexCardTests" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir);

        var configs = new List<YKAssembly>
        {
            new("IXDENIA.CardRS.Demo2", EAssemblyStatus.Development),
            new("IXDENIA.CardRW.Demo3", EAssemblyStatus.Development),
        };
        Directory.CreateDirectory(ConstHelper.PathConfig);
        File.WriteAllText(ConstHelper.FilenameAssemblyConfigs, configs.ToJsonString());
        foreach (var c in configs)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(c.Filename));
            File.Copy(Path.Combine(AppContext.BaseDirectory, c.AssemblyName + ".dll"), c.Filename, true);
        }
        AssemblyHelper.ConfigInit();

        RW = AssemblyHelper.GetMain<ICardRW>();
        RW.InitAsync().Wait();
        RS = AssemblyHelper.GetMain<ICardRS>();
    }

    public ICardRW RW { get; }
    public ICardRS RS { get; }
}

[CollectionDefinition("工作目录", DisableParallelization = true)]
public class WorkingDirectoryCollection : ICollectionFixture<CardPluginFixture>;

[Collection("工作目录")]
public class CardPluginTests(CardPluginFixture f)
{
    static TOrder Order(string roomNo, int quantity, bool isMate) => new()
    {
        ReferenceNo = "R" + roomNo,
        RoomNo = roomNo,
        RoomCardQuantity = quantity,
        IsMate = isMate,
        InfoIdCards = [new InfoIdCard { TrueName = "张三" }, new InfoIdCard { TrueName = "李四" }],
    };

    [Fact]
    public async Task WrittenCardsReadBackTheOrdersRoom()
    {
        var cards = await f.RW.WriteAsync(Order("8808", 2, false));

        Assert.Equal(new[] { "张三", "李四" }, cards.Select(ii => ii.GuestName));
        Assert.Equal(new[] { true, false }, cards.Select(ii => ii.IsMain));
        Assert.Equal("8808", (await f.RW.ReadAsync()).RoomNo);
    }

    [Fact]
    public async Task OneCardForAMateIsNotMain()
    {
        var cards = await f.RW.WriteAsync(Order("8809", 1, true));

        Assert.False(Assert.Single(cards).IsMain);
    }

    [Fact]
    public async Task ReadWithNothingRecordedGives1001()
    {
        File.Delete(CardPluginFixture.RoomsFile);

        var card = await f.RW.ReadAsync();

        Assert.Equal("1001", card.RoomNo);
        Assert.Equal("1001", card.LockNo);
    }

    [Fact]
    public async Task WaitForInsertEndsOnACardAndRecyclingOrEjectingEmptiesTheSlot()
    {
        File.WriteAllText(CardPluginFixture.SlotFile, "");
        Assert.True(await f.RS.WaitForInsertAsync());

        f.RS.Rec();
        Assert.False(File.Exists(CardPluginFixture.SlotFile));

        File.WriteAllText(CardPluginFixture.SlotFile, "");
        Assert.True(await f.RS.SendToTakeAsync());
        Assert.False(File.Exists(CardPluginFixture.SlotFile));

        var wait = f.RS.WaitForInsertAsync();
        f.RS.Close();
        Assert.False(await wait);
    }

    [Fact]
    public void GetMainWithoutAnEntryForTheKindThrows()
    {
        var ex = Assert.Throws<Exception>(() => AssemblyHelper.GetMain<IPms>());
        Assert.Contains("没有Pms的配置信息", ex.Message);
    }

    [Fact]
    public void GetConfigReadsConfigNamespaceTxtOrGivesDefaults()
    {
        Assert.Equal(1, AssemblyHelper.GetConfig<ConfigBase>("IXDENIA.CardRW.Base").WriteTime);

        File.WriteAllText(Path.Combine(ConstHelper.PathConfig, "IXDENIA.CardRW.Base.txt"), "{\"WriteTime\":5}");

        Assert.Equal(5, AssemblyHelper.GetConfig<ConfigBase>("IXDENIA.CardRW.Base").WriteTime);
    }
}
