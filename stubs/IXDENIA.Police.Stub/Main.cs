// 治安登记替身：代替公安治安登记服务器的插件。
// 每次登记（房号、身份证号、姓名、时间）记在 c:\EvleNexConfig\PoliceStub\police.txt，回答 ""（成功）。
using IXDENIA.Interface;
using IXDENIA.Models;
using IXDENIA.Sql;

namespace IXDENIA.Police.Stub
{
    public class Main : IPolice
    {
        internal string _Dir = Path.Combine("c:\\EvleNexConfig", "PoliceStub");

        public Task<string> CheckAsync(TOrder order, InfoIdCard ic)
        {
            Directory.CreateDirectory(_Dir);
            File.AppendAllText(Path.Combine(_Dir, "police.txt"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}\t{order.RoomNo}\t{ic.No}\t{ic.TrueName}\r\n");
            return Task.FromResult("");
        }
    }
}
