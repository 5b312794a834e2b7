// PMS 替身的启动：PmsStub <端口> [数据文件，默认程序旁边的 pms.json]
using EvleNex.Pms.Stub;

if (args.Length < 1 || !int.TryParse(args[0], out var port))
{
    Console.WriteLine("用法：PmsStub <端口> [数据文件]");
    return 1;
}
var dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "pms.json");
new PmsServer(dataFile).Start(port);
Console.WriteLine($"PMS 替身在 http://127.0.0.1:{port}/ ，数据文件 {dataFile}");
await Task.Delay(Timeout.Infinite);
return 0;
