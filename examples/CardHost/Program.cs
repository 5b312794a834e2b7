/*
 * Writes room cards for a guest order through a plugin, then waits for a card to be inserted,
 * reads its room number and collects it. The plugin config and DLL copies must come before
 * AssemblyHelper.ConfigInit, and both card interfaces are resolved only after it.
 */
using IXDENIA.Common.Base.Helper;
using IXDENIA.Helper;
using IXDENIA.Interface;
using IXDENIA.Models;
using IXDENIA.Sql;

//用法：CardHost <房号> <卡数> <客人姓名>...
if (args.Length < 3)
{
    Console.WriteLine("用法：CardHost <房号> <卡数> <客人姓名>...");
    // Returns 1 when fewer than three arguments are given; the card count is later parsed with
    // int.Parse, which throws on non-numeric input.
    return 1;
}

//插件配置，并把插件放到AssemblyHelper查找的位置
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

var rw = AssemblyHelper.GetMain<ICardRW>();
await rw.InitAsync();

//写卡
var order = new TOrder
{
    ReferenceNo = Guid.NewGuid().ToString("N"),
    RoomNo = args[0],
    RoomCardQuantity = int.Parse(args[1]),
    InfoIdCards = args.Skip(2).Select(ii => new InfoIdCard { TrueName = ii }).ToList(),
    DTCheckin = DateTime.Now,
    DTCheckout = DateTime.Today.AddDays(1).AddHours(12),
};
foreach (var card in await rw.WriteAsync(order))
    Console.WriteLine($"制卡：房号={card.RoomNo} 客人={card.GuestName} 主卡={card.IsMain}");

//插卡（Demo2以这个文件当作卡槽里的卡）、等待插卡、读卡、回收
File.WriteAllText(Path.Combine("c:\\EvleNexConfig", "CardRSDemo\\db.txt"), "");
var rs = AssemblyHelper.GetMain<ICardRS>();
// If no insert is reported, the program exits with 1 without reading the card.
if (!await rs.WaitForInsertAsync())
    return 1;
var room = await rw.ReadAsync();
rs.Rec();
Console.WriteLine($"读卡：房号={room.RoomNo}");
LogHelper.End();
return 0;
