/*
 * Queues log lines in memory and writes them to daily files under YKLog from one background task,
 * so callers never wait on disk. Write adds the caller's file name, member and source line;
 * WriteNoCaller adds the time and queues the line. End must be called at shutdown to stop the
 * queue and let pending lines reach the file.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using IXDENIA.Helper;

namespace IXDENIA.Common.Base.Helper
{
    /// <summary>
    /// 日志，写在程序目录的YKLog下，每天一个文件，保留7天
    /// </summary>
    public static class LogHelper
    {
        private static readonly string PathLog;
        private static readonly BlockingCollection<string> _BC = new();
        private static readonly Task _Task;

        static LogHelper()
        {
            PathLog = Path.Combine(ConstHelper.CurrentDirectory, "YKLog");
            Directory.CreateDirectory(PathLog);

            _Task = Task.Run(() =>
            {
                // Blocks until a line arrives, and the loop ends only after CompleteAdding once
                // the queue is empty.
                foreach (var item in _BC.GetConsumingEnumerable())
                {
                    try
                    {
                        // Old files are checked before every line is written. For a line written
                        // at noon, a file created before noon seven days earlier is deleted.
                        var dte = DateTime.Now.AddDays(-7);
                        foreach (var file in Directory.GetFiles(PathLog))
                        {
                            if (new FileInfo(file).CreationTime < dte)
                                File.Delete(file);
                        }
                        // The file name uses the time of writing, not of queuing. Any IO error is
                        // swallowed, which loses that line but keeps the task alive.
                        File.AppendAllText(Path.Combine(PathLog, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), item);
                    }
                    catch
                    {
                    }
                }
            });
        }

        public static void Write(string content, [CallerFilePath] string filePath = "", [CallerMemberName] string memberName = "", [CallerLineNumber] int lineNumber = 0)
        {
            WriteNoCaller($"{Path.GetFileNameWithoutExtension(filePath)}/{memberName}/{lineNumber}---->\r\n{content}");
        }

        public static void Write(Exception ex, [CallerFilePath] string filePath = "", [CallerMemberName] string memberName = "", [CallerLineNumber] int lineNumber = 0)
        {
            Write(ex.ToString(), filePath, memberName, lineNumber);
        }

        public static void WriteNoCaller(string content)
        {
            // After End, new lines are silently dropped.
            if (!_BC.IsAddingCompleted)
                _BC.Add($"{DateTime.Now:HH:mm:ss:fff}：{content}\r\n");
        }

        /// <summary>
        /// 结束日志，写完剩余内容
        /// </summary>
        public static void End()
        {
            _BC.CompleteAdding();
            // If the queue is not drained within 3000 ms, End returns anyway and the remaining
            // lines may never be written.
            _Task.Wait(3000);
        }
    }
}
