// 身份证阅读器替身：代替身份证阅读器设备的插件。
// 把一张身份证写成 InfoIdCard 的 JSON 文件（*.json）放进 c:\EvleNexConfig\IDReadStub 目录，
// Read 发现后把它交给回调一次，并删除文件。ExtAsync("Open") 就绪时回答 ""，ExtAsync("Close") 停止读卡。
using IXDENIA.Common.Base.Helper;
using IXDENIA.Interface;
using IXDENIA.Models;

namespace IXDENIA.IDRead.Stub
{
    public class Main : IIDRead
    {
        internal string _Dir = Path.Combine("c:\\EvleNexConfig", "IDReadStub");
        private CancellationTokenSource _CTS = new();

        public Task<string> ExtAsync(params string[] args)
        {
            switch (args.FirstOrDefault())
            {
                case "Open":
                    Directory.CreateDirectory(_Dir);
                    _CTS = new CancellationTokenSource();
                    break;
                case "Close":
                    _CTS.Cancel();
                    break;
            }
            return Task.FromResult("");
        }

        public void Read(string cancelText, Action<InfoIdCard> cb, string title = "")
        {
            var token = _CTS.Token;
            _ = Task.Run(async () =>
            {
                while (await Utility.DelayAsync(token, 500))
                {
                    var file = Directory.GetFiles(_Dir, "*.json").OrderBy(ii => ii).FirstOrDefault();
                    if (file == null) continue;

                    InfoIdCard ic;
                    try
                    {
                        ic = JsonHelper.To<InfoIdCard>(File.ReadAllText(file));
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Write($"身份证文件{file}无效：{ex.Message}");
                        continue;
                    }
                    finally
                    {
                        File.Delete(file);
                    }
                    cb(ic);
                    return;
                }
            });
        }
    }
}
