/*
 * Starts the application in two ways. In process, it invokes the non-public static Program.Main
 * through reflection and answers its windows from a timer. As a separate mono process, it finds
 * the windows by title with xdotool. The first test walks through a login that fails on an empty
 * user ID and then succeeds. The second checks that command-line arguments open their window
 * directly and that a missing syskobo.xml is reported.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MedicalUse.Tests
{
    public class StartTests
    {
        static readonly string ExeDir = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void LoginOpensMainWindowWithTheMenu()
        {
            Ui.Init();
            int logins = 0;
            bool message = false;
            string main = null;
            string[] menu = null;
            using (Ui.OnForms(f =>
            {
                if (f is SecondaryUse.Login)
                {
                    // 利用者 ID が空ならメッセージが出て、画面はそのまま
                    if (logins == 1 && message) Ui.Find<TextBox>(f, "textUser").Text = "u001";
                    else if (logins > 0) return false;
                    logins++;
                    Ui.Later(f, () => Ui.Find<Button>(f, "buttonOK").PerformClick());
                    return logins == 2;
                }
                if (f.GetType().Name == "MessageBoxForm") message = true;
                if (f is SecondaryUse.MainForm)
                {
                    main = f.GetType().Name;
                    menu = f.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                }
                // Every other window is closed so that Main can return, including the message box
                // and the main window once its menu has been read.
                f.Close();
                return true;
            }))
            {
                typeof(MainTabApp).Assembly.GetType("MedicalUse.Program")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            }
            Assert.True(message);
            Assert.Equal(2, logins);
            Assert.Equal("MainForm", main);
            Assert.Equal(new[] { "病名検索", "病棟日誌", "SPD再発行管理", "検査ストック管理", "看護必要度展開" }, menu);
        }

        /// <summary>exe を起動して、その題名の画面が出るまで待つ</summary>
        static bool StartShows(string dir, string args, string title)
        {
            using (Process p = Process.Start(new ProcessStartInfo("mono", "MedicalUse.exe " + args) { WorkingDirectory = dir, UseShellExecute = false }))
            {
                try
                {
                    // Polls up to 60 times at 500 ms, about 30 seconds, and stops early with false
                    // if the process exits.
                    for (int i = 0; i < 60; i++)
                    {
                        // xdotool takes the name as a pattern and prints the id of each matching
                        // window, so any output means the window is up.
                        var x = Process.Start(new ProcessStartInfo("xdotool", "search --name \"" + title + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
                        string found = x.StandardOutput.ReadToEnd();
                        x.WaitForExit();
                        if (found.Trim() != string.Empty) return true;
                        if (p.HasExited) return false;
                        System.Threading.Thread.Sleep(500);
                    }
                    return false;
                }
                finally
                {
                    // The started process is killed whether or not its window was found.
                    if (!p.HasExited) p.Kill();
                }
            }
        }

        [Fact]
        public void CommandLineStartsSkipLogin()
        {
            Assert.True(StartShows(ExeDir, "x-dbbrowser-y", "DBBrowser - x-dbbrowser-y"));
            Assert.True(StartShows(ExeDir, "u001 P0042", "MedicalUse .* P0042"));

            // syskobo.xml がなければメッセージ
            string dir = Path.Combine(Path.GetTempPath(), "medicaluse-noconfig");
            Directory.CreateDirectory(dir);
            // Copies every DLL and MedicalUse.exe* file, overwriting earlier copies, but not
            // syskobo.xml, so the start finds no configuration.
            foreach (string f in Directory.GetFiles(ExeDir, "*.dll").Concat(Directory.GetFiles(ExeDir, "MedicalUse.exe*")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)), true);
            Assert.True(StartShows(dir, "", "syskobo.xml"));
        }
    }
}
