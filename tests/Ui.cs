/*
 * Shared helpers for the UI tests. They set up the SysKobo configuration and main DBMS once, run a
 * timer that answers windows as they open, pump messages and look up controls, and rebuild, fill
 * and query named databases. Any database error fails the test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SysKobo.DBService;
using SysKobo.Stdlib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MedicalUse.Tests
{
    /// <summary>画面とテスト用データベースの補助</summary>
    static class Ui
    {
        static Ui()
        {
            Tool.InitializeSysKobo();
            dbsvex.InitMainDBMS(null, true, "", "");
            // メイン画面はメニューのとき MainTabApp を読み込み済みのアセンブリから探す
            typeof(MainTabApp).Assembly.GetTypes();
        }

        /// <summary>
        /// Calling this forces the static constructor to run before a test touches forms or
        /// databases.
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>開いた画面ごとに act を呼ぶ（true を返すまで）。モーダルの間も動く</summary>
        public static IDisposable OnForms(Func<Form, bool> act)
        {
            var done = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread through the message loop, so it keeps
            // firing while a modal dialog runs its own loop.
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // The open forms are copied first because act may close forms and change the
                // collection. Once act returns true, a form is skipped for good; false leaves it
                // to be offered again.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.TopLevel && f.Visible && !done.Contains(f) && act(f)) done.Add(f);
            };
            timer.Start();
            // Disposing the returned timer stops the watching.
            return timer;
        }

        /// <summary>モーダルを開く操作はタイマーの外で行う</summary>
        public static void Later(Control c, Action a)
        {
            // BeginInvoke queues the action to run after the current handler returns, so a modal
            // it opens does not hold up the tick.
            c.BeginInvoke(a);
        }

        public static void Pump(int ms = 300)
        {
            // Runs queued messages, timer ticks and BeginInvoke calls for about ms milliseconds,
            // 300 by default.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches child controls recursively and takes the first match; a name with no match
            // throws.
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>syskobo.xml のそのデータベースを空にして SQL を実行する</summary>
        public static void NewDb(string name, params string[] sql)
        {
            // Deleting the file first means the statements build the database up from nothing.
            File.Delete(dbsvex.SetDBParam(null, name).file);
            Exec(name, sql);
        }

        public static void Exec(string name, params string[] sql)
        {
            using (websqlcmd ws = dbsvex.SetDataServer(null, name))
            {
                ws.ExecuteNonQuery(sql);
                Assert.False(ws.ws_errorFlg, ws.ws_errorMsg);
            }
        }

        public static DataTable Query(string name, string sql)
        {
            using (websqlcmd ws = dbsvex.SetDataServer(null, name))
            {
                DataSet ds = ws.fill1(sql);
                Assert.False(ws.ws_errorFlg, ws.ws_errorMsg);
                return ds.Tables[0];
            }
        }
    }
}
