/*
 * Opens MainTabApp screens from the main window's menu and checks the tabs they add and the SQLite
 * tables they create. Each test gets a new MainForm and its first TabControl. Click presses a menu
 * item and pumps messages so the tab appears. Tables lists a database's tables by name, and
 * GridRows counts the rows of the Succession03 grid on a tab page.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SysKobo.Controls.DataGridMenu;
using SysKobo.Stdlib;
using UseDBAccess.USuccession;
using Xunit;

namespace MedicalUse.Tests
{
    /// <summary>メイン画面のメニューから MainTabApp のタブを開く</summary>
    public class TabTests : IDisposable
    {
        readonly SecondaryUse.MainForm main;
        readonly TabControl tabs;

        public TabTests()
        {
            Ui.Init();
            main = new SecondaryUse.MainForm();
            main.Show();
            tabs = main.Controls.OfType<TabControl>().First();
        }

        public void Dispose()
        {
            main.Close();
        }

        void Click(string title)
        {
            main.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == title).PerformClick();
            Ui.Pump();
        }

        string[] Tables(string db)
        {
            return Ui.Query(db, "select name from sqlite_master where type='table' order by name").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToArray();
        }

        int GridRows(int tab)
        {
            // Assumes the grid is the page's first control; the cast throws if it is anything
            // else.
            return ((Succession03)tabs.TabPages[tab].Controls[0]).DTable.Rows.Count;
        }

        /// <summary>
        /// dbb_accesslog plus log0 to log9, eleven names, already in the order sqlite_master gives
        /// when sorted by name.
        /// </summary>
        static readonly string[] LogTables = new[] { "dbb_accesslog" }.Concat(Enumerable.Range(0, 10).Select(i => "log" + i)).ToArray();

        [Fact]
        public void WardLogCreatesItsTablesOnceAndOpensOneTab()
        {
            Ui.NewDb("orcl_okitlhr");
            Click("病棟日誌");
            // The entry adds wardcomment and wardlog after the eleven log tables, thirteen in all.
            Assert.Equal(LogTables.Concat(new[] { "wardcomment", "wardlog" }), Tables("orcl_okitlhr"));
            Assert.Equal("病棟日誌", tabs.SelectedTab.Text);

            Ui.Exec("orcl_okitlhr", "insert into wardlog (sid, ward) values (1, '3A')");
            Click("病棟日誌");
            // A second click adds no tab.
            Assert.Equal(1, tabs.TabCount);
            tabs.TabPages.Clear();
            Click("病棟日誌");
            // After the tabs are cleared, reopening shows the inserted row, so opening again did
            // not empty the table.
            Assert.Equal(1, GridRows(0));
        }

        [Fact]
        public void WardLogOpensNothingWithSQLiteOff()
        {
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "syskobo.xml");
            string text = File.ReadAllText(config);
            Ui.NewDb("orcl_okitlhr");
            try
            {
                File.WriteAllText(config, text.Replace("\"SQLite\" value=\"True\"", "\"SQLite\" value=\"False\""));
                Tool.InitializeSysKobo();
                Click("病棟日誌");
            }
            finally
            {
                // The file is restored and reloaded even on failure, because later tests read the
                // same configuration.
                File.WriteAllText(config, text);
                Tool.InitializeSysKobo();
            }
            Assert.Equal(0, tabs.TabCount);
            // With SQLite off, no tab opens and no table is created.
            Assert.Empty(Tables("orcl_okitlhr"));
        }

        [Fact]
        public void SpdOpensOnceAndNeedsItsMenuEntry()
        {
            Click("SPD再発行管理");
            Click("SPD再発行管理");
            Assert.Equal(new[] { "SPD再発行管理" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));

            bool message = false;
            TabPage page;
            using (Ui.OnForms(f => { message = f.GetType().Name == "MessageBoxForm"; f.Close(); return message; }))
                page = new MainTabApp().spd_saihakkou_Kanri(new MenuParam { fOwner = main, tabCon = tabs, strOptions = "none" });
            Assert.Null(page);
            Assert.True(message);
        }

        [Fact]
        public void StockOpensATabEachClickWithItsRows()
        {
            Ui.NewDb("orcl_buturyu");
            Click("検査ストック管理");
            // ks_itemout sorts between dbb_accesslog and log0, so the expected list is re-sorted
            // ordinally to match the query's order.
            Assert.Equal(LogTables.Concat(new[] { "ks_itemout" }).OrderBy(t => t, StringComparer.Ordinal), Tables("orcl_buturyu"));

            Ui.Exec("orcl_buturyu", "insert into ks_itemout (sid, itemcode) values (1, 'A'), (2, 'B')");
            // Unlike the other entries, each click here adds a tab. The second tab shows both
            // inserted rows, and the status label reads 2 件.
            Click("検査ストック管理");
            Assert.Equal(2, tabs.TabCount);
            Assert.Equal(2, GridRows(1));
            Assert.Equal("2 件", main.BaseTSSL.Text);
        }
    }
}
