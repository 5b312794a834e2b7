/*
 * Small shared tools. It provides delays that report cancellation as false instead of throwing, a
 * lookup of the local MAC address, and a way to run a cmd.exe command and capture its output.
 */
using System.Diagnostics;
using System.Net.NetworkInformation;

namespace IXDENIA.Common.Base.Helper
{
    /// <summary>
    /// 常用工具
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 延时，不填时间则等到取消为止
        /// </summary>
        /// <returns>true:时间到了，false:被取消</returns>
        public static Task<bool> DelayAsync(CancellationTokenSource cts, int ms = Timeout.Infinite)
        {
            // The default Timeout.Infinite (-1) waits until cts is cancelled.
            return DelayAsync(cts.Token, ms);
        }

        /// <summary>
        /// 延时
        /// </summary>
        /// <returns>true:时间到了，false:被取消</returns>
        public static async Task<bool> DelayAsync(CancellationToken token, int ms)
        {
            try
            {
                // Cancellation throws TaskCanceledException, which derives from
                // OperationCanceledException, so it becomes false here. An already cancelled token
                // returns false at once. A negative ms other than -1 still throws
                // ArgumentOutOfRangeException.
                await Task.Delay(ms, token);
                return true;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        /// <summary>
        /// 本机网卡的MAC地址
        /// </summary>
        public static string GetMacAddr_Local()
        {
            // Takes the first non-loopback interface, in system order, whose address is not empty.
            // The address is written as hex digits without separators; "" is returned when there
            // is none.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(ii => ii.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(ii => ii.GetPhysicalAddress().ToString())
                .FirstOrDefault(ii => ii.Length > 0) ?? "";
        }

        /// <summary>
        /// 执行命令行
        /// </summary>
        /// <returns>命令的输出</returns>
        public static string InvokeCmd(string cmd)
        {
            // "/c" makes cmd.exe exit after the command, so WaitForExit can return.
            using var p = Process.Start(new ProcessStartInfo("cmd.exe", "/c " + cmd)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
            });
            // Reading all of stdout before waiting keeps the child from blocking on a full pipe.
            // Stderr is not captured.
            var output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }
}
