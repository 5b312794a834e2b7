/*
 * Simulates a card device by treating one file under the base path as a card in the reader:
 * waiting for insertion polls for that file, while recall and eject delete it. WaitForInsertAsync
 * creates the cancellation source that Close cancels, so calling Close before any wait does
 * nothing. ExecuteCmd records a command that Query later maps to a result.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Helper;
using IXDENIA.Interface;

namespace IXDENIA.CardRS.Demo2
{
    public class Main : ICardRS
    {
        private CancellationTokenSource _CTS;
        /// <summary>
        /// The file's existence is the only signal that a card is present.
        /// </summary>
        internal string _FileName = Path.Combine(ConstHelper.PathBase, "CardRSDemo\\db.txt");
        private ECommand _ECmd = ECommand.Empty; // 执行命令

        public Main()
        {
            AssemblyHelper.GetConfig<Config>(GetType().Namespace!);
            var dir = Path.Combine(ConstHelper.PathBase, "CardRSDemo");
            // Creating the folder up front keeps File.Delete in Rec and SendToTakeAsync from
            // failing on a missing directory.
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
        }

        /// <summary>关闭</summary>
        public void Close() => _CTS?.Cancel();

        /// <summary>获取卡状态</summary>
        /// <remarks>发卡时调用检查是否有残卡
        /// 回收时调用检查是否有卡</remarks>
        public ECardStatus GetCardStatus()
        {
            // The file is not checked, so the result is the same whether or not a card file
            // exists.
            return ECardStatus.其他;
        }

        /// <summary>回收房卡</summary>
        public void Rec()
        {
            // Deleting a file that is not there raises no error, so recalling twice is harmless.
            File.Delete(_FileName);
        }

        /// <summary>发卡</summary>
        /// <returns>true:发卡成功,false:发卡失败</returns>
        public async Task<bool> SendToWriteAsync()
        {
            // The file is left untouched, and the result is always success after one second.
            await Task.Delay(1000);
            return true;
        }

        /// <summary>退卡
        /// Remark:仅退卡箱有门，读卡位有门的需要方法里关门
        /// </summary>
        /// <returns>true:退出成功,false:退出失败</returns>
        public async Task<bool> SendToTakeAsync()
        {
            await Task.Delay(1000);
            // Removing the file means a later WaitForInsertAsync will not see the ejected card.
            File.Delete(_FileName);
            TtsHelper.Speak("请取走房卡", true);
            return true;
        }

        /// <summary>等待插卡
        /// Remark:有障碍式检测设备需要在方法里开启检测
        /// </summary>
        /// <returns>true:有卡插入，false:取消等待使用户卡异常</returns>
        public async Task<bool> WaitForInsertAsync()
        {
            //rs退卡
            _CTS = new CancellationTokenSource();
            // The return value is ignored; this only sets the state that Query reads as Talk.
            ExecuteCmd(ECommand.退卡);
            // The file is checked every 500 ms for as long as DelayAsync returns true, and a false
            // result ends the wait with false.
            while (await Utility.DelayAsync(_CTS, 500))
            {
                if (File.Exists(_FileName)) return true;
            }
            return false;
        }

        /// <summary>执行指令</summary>
        private bool ExecuteCmd(ECommand cmd)
        {
            _ECmd = cmd;
            return true;
        }

        /// <summary>查询</summary>
        private EQueryResult Query()
        {
            switch (_ECmd)
            {
                case ECommand.取卡:
                    return EQueryResult.Talk;
                case ECommand.退卡完成:
                    // Resetting to Empty makes Positive come back only once per finished eject.
                    _ECmd = ECommand.Empty;
                    return EQueryResult.Positive;
                case ECommand.Empty:
                case ECommand.发卡完成:
                    break;
                case ECommand.发卡失败:
                    break;
                case ECommand.退卡:
                    return EQueryResult.Talk;
            }
            return EQueryResult.Empty;
        }
    }
}
