/*
 * Starts the Windows Forms application by checking configuration, initializing the library and
 * main database, copying files locally and uninstalling the listed modules, then choosing a form
 * from the command-line arguments. If the first argument contains DBBROWSER, the browser window
 * runs. If there are fewer than two user arguments or IsCommandLineArgs returns 0, a login form
 * runs, and Sta.RunGo decides whether a main form follows. Any other arguments open the HR form
 * directly.
 */
using System;
using System.Windows.Forms;

using SysKobo.Stdlib;
using UseDBAccess;

namespace MedicalUse
{
    static class Program
    {
        /// <summary>
        /// Matched case-insensitively as a substring, so "-dbbrowser" also matches.
        /// </summary>
        private const string strDBBROWSER = "DBBROWSER";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 確認 syskobo.xml 設定
            if (!Tool.IsConfig())
                return;

            // syskobo.dll 初始化
            Tool.InitializeSysKobo();

            // 初始創建主要 Db
            SysKobo.DBService.dbsvex.InitMainDBMS(null,
                bool.Parse(Tool.GetAppSettings("SQLite", "True", false)),
                "", "");

            // 從上層 copy 檔案到 local
            UsePublic.PersonalCopy(true, true);

            // --- 取消不使用的功能 ---
            // 把不使用的 File (By InstrApp 設定)，刪除
            string[] unIns = new string[]{ "SecondaryUse", "SimpleUse", "CustomUse", "VariousUse", "PatientReport", "DrugSearch", "SpecimenReagent" };
            UsePublic.UnInstrApp(unIns);

            // Element 0 is the executable path, so user arguments start at index 1.
            string[] strCmdLineArgs = Environment.GetCommandLineArgs();
            if (strCmdLineArgs.Length > 1 && strCmdLineArgs[1].ToUpper().Contains(strDBBROWSER.ToUpper()))
            {
                Sta.g_ACTION = strCmdLineArgs[1];
                Application.Run(new DBBrowser.UForm.MDIParent1());
                return;
            }

            if (UsePublic.IsCommandLineArgs(strCmdLineArgs) == 0 || strCmdLineArgs.Length < 3)
            {
                // Cleared first so a main form opens only if the login run sets it true.
                Sta.RunGo = false;
                Application.Run(new SecondaryUse.Login());
                if (Sta.RunGo)
                {
                    UsePublic.CreateLocalSQLIni();
                    // An empty action opens MainForm, and any other value opens MainHRForm.
                    if (String.IsNullOrEmpty(Sta.g_ACTION))
                        Application.Run(new SecondaryUse.MainForm());
                    else
                        Application.Run(new SecondaryUse.MainHRForm());
                }
            }
            else
                Application.Run(new SecondaryUse.MainHRForm());

        }
    }
}
