/*
 * Console host that drives the card reader with single-character commands on standard input and
 * answers each with one line on standard output. At start it kills other processes with the same
 * name and loads the JSON in the first argument into the static configuration that every YGSV33
 * call reads. I, R, E, W and C map to initialize, read, erase, write and close. Output is
 * 'success' (plus LockNo and CardNo for R and W) or the failure message. Steps and errors are
 * queued to LogHelper, whose background task writes them to daily files.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;

public class LockCardApp
{
    internal class Program
    {
        static IXDENIA.CardRW.YGSV33.YGSV33 Lock = new();

        private static async Task Main(string[] args)
        {
            try
            {
                //只能运行一个
                var current = Process.GetCurrentProcess();
                // Failures to kill, such as a process that has already exited, are ignored so
                // startup continues.
                foreach (var process in Process.GetProcesses().Where(ii => ii.Id != current.Id && ii.ProcessName == current.ProcessName))
                {
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {
                    }
                }

                Lock = UpdateYGSV33(Lock, args);

                //读写版本
                if (args.Length == 0)
                    return;

                // Any exception in this loop reaches the outer catch, which prints '程序异常,' with
                // the message and ends the process.
                while (true)
                {
                    var input = Console.Read();

                    //标准输入已关闭
                    if (input == -1)
                        return;

                    // Other characters, including the line breaks after each command, are
                    // discarded before logging.
                    var key = (char)input;

                    //读到无用信息会阻塞读写
                    if (key != 'I' && key != 'R' && key != 'E' && key != 'W' && key != 'C')
                        continue;

                    LogHelper.Write($"Read:{key}");

                    switch (key)
                    {
                        //初始化
                        case 'I':
                            var ret = await Lock.InitTaskAsync();
                            Console.WriteLine(ret.Code ? "success" : ret.Message);
                            break;
                        //读卡
                        case 'R':
                            var br = await Lock.ReadTaskAsync();
                            Console.WriteLine(br.Code ? $"success,LockNo={br.LockNo},CardNo={br.CardNo}" : br.Message);
                            break;
                        //注销
                        case 'E':
                            var be = Lock.Erase();
                            Console.WriteLine(be.Code ? "success" : be.Message);
                            break;
                        //写卡
                        case 'W':
                            do
                            {
                                // Console.Read consumed only the 'W', so this returns the rest of
                                // that same line, e.g. 'Wtrue,0101,<begin>,<end>' gives
                                // 'true,0101,<begin>,<end>'.
                                var ws = Console.ReadLine();
                                LogHelper.Write($"Reads:{ws}");
                                ResponseBase bw;

                                var arr = ws.Split(',');
                                // The line needs at least four fields with both times parsable.
                                // Extra fields are ignored, and anything else fails without
                                // touching the card.
                                if (ws.Contains(',') && arr.Length > 3 && DateTime.TryParse(arr[2], out var dtBegin) && DateTime.TryParse(arr[3], out var dtEnd))
                                {
                                    // Only 'true' in any letter case makes a main card; any other
                                    // value writes a sub card.
                                    bw = await Lock.WriteTaskAsync(arr[0]?.ToLower() == "true", arr[1], dtBegin, dtEnd);
                                }
                                else
                                    bw = new ResponseBase(false, "程序异常，参数有误");

                                Console.WriteLine(bw.Code ? $"success,LockNo={bw.LockNo},CardNo={bw.CardNo}" : bw.Message);
                                break;
                            } while (true);
                            break;
                        //关闭
                        case 'C':
                            do
                            {
                                return;
                            } while (true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Write($"出错了，提示:{ex}");
                Console.WriteLine("程序异常," + ex.Message);
            }
        }

        /// <summary>
        /// 更新门锁对应配置
        /// </summary>
        /// <param name="model"></param>
        /// <param name="vs"></param>
        /// <returns></returns>
        static IXDENIA.CardRW.YGSV33.YGSV33 UpdateYGSV33(IXDENIA.CardRW.YGSV33.YGSV33 model, String[] vs)
        {
            try
            {
                // Undoes the argument escaping. '$_$' is replaced before '$' so that its dollar
                // signs do not become quotes, e.g. {$LockType$:4} becomes {"LockType":4}.
                vs[0] = vs[0].Replace("#_#", " ");
                vs[0] = vs[0].Replace("$_$", "\\");
                vs[0] = vs[0].Replace("$", "\"");

                LogHelper.Write($"count:{vs.Count()}");
                if (vs.Length < 1)
                    return model;

                // With no serializer options, property names match case-sensitively, enums must be
                // given as numbers, and omitted properties keep their defaults. A parse error is
                // logged and the previous configuration stays.
                IXDENIA.CardRW.YGSV33.YGSV33._Config = JsonSerializer.Deserialize<IXDENIA.CardRW.YGSV33.Config>(vs[0]);
            }
            catch (Exception ex)
            {
                LogHelper.Write(ex.ToString());
            }
            return model;
        }
    }

    /// <summary>
    /// 响应结果
    /// </summary>
    internal class ResponseBase
    {
        public string Message { get; set; }

        /// <summary>
        /// Defaults to true, so the parameterless constructor reports success unless Code is set.
        /// </summary>
        public bool Code { get; set; } = true;

        public string LockNo { get; set; }

        public string CardNo { get; set; }

        public ResponseBase()
        {
        }
        public ResponseBase(bool codes, string msg, string cardNo = null, string lockNo = null)
        {
            Code = codes;
            Message = msg;
            CardNo = cardNo;
            LockNo = lockNo;
        }

        /// <summary>
        /// Failure shortcut used for SDK errors; LockNo and CardNo stay null.
        /// </summary>
        public ResponseBase(string msg)
        {
            Code = false;
            Message = msg;
        }
    }

    internal static class LogHelper
    {
        /// <summary>
        /// 日志路径
        /// </summary>
        /// <returns></returns>
        private static string PathLog;

        /// <summary>
        /// Queue between Write callers and the single background writer, so callers do not wait on
        /// file I/O.
        /// </summary>
        private static BlockingCollection<string> _BC = default;

        static LogHelper()
        {
            PathLog = Path.Combine(Environment.CurrentDirectory, "LockLog");
            _BC = new BlockingCollection<string>();

            if (!Directory.Exists(PathLog))
            {
                Directory.CreateDirectory(PathLog);
            }

            Task.Run(() =>
            {
                foreach (var item in _BC.GetConsumingEnumerable())
                {
                    try
                    {
                        // Before each entry, log files created more than seven days ago are
                        // deleted. Errors are swallowed so that a failed write does not stop the
                        // consumer.
                        var dte = DateTime.Now.AddDays(-7);
                        foreach (var file in Directory.GetFiles(PathLog))
                        {
                            if (new FileInfo(file).CreationTime < dte)
                                File.Delete(file);
                        }
                        File.AppendAllText(Path.Combine(PathLog, DateTime.Now.ToString("yyyy-MM-dd") + ".txt"), item);
                    }
                    catch
                    {
                    }
                }
            });
        }

        /// <summary>
        /// Caller attributes add the calling file name without extension, the member and the line.
        /// For example, a call in Main logs the time, then 'LockCardApp/Main/' plus the line, an
        /// arrow, and the content on its own line.
        /// </summary>
        public static void Write(string content, [CallerFilePath] string filePath = "", [CallerMemberName] string memberName = "", [CallerLineNumber] int lineNumber = 0)
        {
            _BC.Add($"{DateTime.Now.ToString("HH:mm:ss:fff")}：{Path.GetFileNameWithoutExtension(filePath)}/{memberName}/{lineNumber}---->\r\n{content}\r\n");
        }
    }
}
