using System.Diagnostics;
using System.Reflection;

namespace EvleNex.Tests;

/// <summary>
/// 门锁制卡程序：像调用者一样以进程运行它（自己的可执行文件），经标准输入输出对话；卡是 LockSDK 替身的卡文件
/// </summary>
public class LockCardAppTests : IDisposable
{
    static readonly string ProgramDir = typeof(LockCardAppTests).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
        .First(ii => ii.Key == "LockProgramDir").Value;

    readonly string _Dir = Directory.CreateTempSubdirectory("EvleNexLock").FullName;
    string CardFile => Path.Combine(_Dir, "card.txt");
    Process _Process;

    void Start(string config)
    {
        var psi = new ProcessStartInfo(Path.Combine(ProgramDir, "IXDENIA.CardRW.YGSV33.32"))
        {
            WorkingDirectory = _Dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        psi.ArgumentList.Add(config);
        psi.Environment["LOCKSDK_CARD"] = CardFile;
        _Process = Process.Start(psi);
    }

    string Send(string command)
    {
        _Process.StandardInput.WriteLine(command);
        var line = _Process.StandardOutput.ReadLineAsync();
        Assert.True(line.Wait(10000), "程序没有回答 " + command);
        return line.Result;
    }

    string[] Card => File.ReadAllLines(CardFile);

    public void Dispose()
    {
        if (_Process is { HasExited: false })
        {
            _Process.StandardInput.WriteLine("C");
            if (!_Process.WaitForExit(5000)) _Process.Kill();
        }
    }

    [Fact]
    public void InitWriteReadEraseOnABlankCard()
    {
        File.WriteAllText(CardFile, "");
        Start("{$LockType$:5}");

        Assert.Equal("success", Send("I"));
        var written = Send("Wtrue,1001,2026-12-10 14:00:00,2026-12-11 12:00:00");
        Assert.Matches("^success,LockNo=1001,CardNo=[0-9A-F]{8}$", written);
        Assert.Equal(written, Send("R"));
        Assert.Equal("success", Send("E"));
        Assert.Equal("无效卡", Send("R"));
        Assert.Equal(written.Split("CardNo=")[1], Card[0]);
    }

    [Fact]
    public void WriteWithTooFewArgumentsIsRefused()
    {
        File.WriteAllText(CardFile, "");
        Start("{$LockType$:4}");
        Send("I");

        Assert.Equal("程序异常，参数有误", Send("W1001,2026-12-10 14:00:00"));
    }

    [Fact]
    public void ReadWithNoCardOnTheEncoder()
    {
        Start("{$LockType$:5}");
        Send("I");

        Assert.Equal("没检测到卡片", Send("R"));
    }

    [Fact]
    public void LockEditV99GoesThroughTheV30Functions()
    {
        File.WriteAllText(CardFile, "");
        Start("{$LockType$:5,$LockEdit$:1}");
        Send("I");

        Assert.StartsWith("success,LockNo=1001,", Send("Wtrue,1001,2026-12-10 14:00:00,2026-12-11 12:00:00"));
        Assert.Equal("0", Card[4]);
        Assert.StartsWith("success,LockNo=1001,", Send("R"));
    }

    [Fact]
    public void TheCardHoldsTheTimesMovedByBeginDTAndEndDT()
    {
        File.WriteAllText(CardFile, "");
        Start("{$LockType$:5,$BeginDT$:30,$EndDT$:60}");
        Send("I");

        Send("Wfalse,1002,2026-12-10 14:00:00,2026-12-11 12:00:00");

        Assert.Equal(new[] { "1002", "2026-12-10 13:30:00", "2026-12-11 13:00:00", "8" }, Card[1..]);
    }
}
