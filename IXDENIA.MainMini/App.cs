/*
 * Makes the app run as a single instance and keeps a desktop shortcut to it. At startup it ends
 * other processes with the same name, then writes a VBScript to the temp folder and runs it to
 * create the shortcut. At exit it restarts itself when the exit code is positive.
 */
#pragma warning disable
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Helper;

namespace IXDENIA.MainMini;

/// <summary>
/// App.xaml 的交互逻辑
/// </summary>
public partial class App : Application {
    protected override void OnStartup(StartupEventArgs e) {
        // Other instances are ended before this one finishes starting up.
        KillProcess();
        CreateShortCut();
        base.OnStartup(e);
    }

    private static void CreateShortCut() {
        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "EvleNex.lnk");
        var content = $"set WshShell = WScript.CreateObject(\"WScript.Shell\")\r\nset oShellLink = WshShell.CreateShortcut(\"{path}\")\r\noShellLink.TargetPath = \"{Environment.ProcessPath}\"\r\noShellLink.WindowStyle = 1\r\noShellLink.Description = \"示例科技\"\r\noShellLink.WorkingDirectory = \"{ConstHelper.CurrentDirectory}\"\r\noShellLink.Save";
        var vbs = Path.Combine(Path.GetTempPath(), "cuMini.vbs");
        // The script is saved as UTF-16 so its non-ASCII description survives, and each start
        // overwrites it.
        File.WriteAllText(vbs, content, Encoding.Unicode);
        Utility.InvokeCmd($"\"\"{vbs}\"\""); //cmd /c 去掉最外层的一对引号，临时目录可能含空格
    }

    protected override void OnExit(ExitEventArgs e) {
        if (e.ApplicationExitCode > 0) {
            // A zero or negative exit code ends the app without relaunching it.
            Process.Start(Environment.ProcessPath!);
        }
        LogHelper.End();
        base.OnExit(e);
    }

    private static void KillProcess() {
        var current = Process.GetCurrentProcess();
        var list = from ii in Process.GetProcesses() where ii.Id != current.Id && ii.ProcessName == current.ProcessName select ii;
        foreach (var process in list) {
            try {
                process.Kill();
            } catch (Exception) {
                // A process that can't be killed is skipped, so the rest are still tried.
                continue;
            }
        }
    }
}
