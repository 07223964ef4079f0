/*
 * Drives the 看護必要度展開 window from the main menu against a local_dpc database that is rebuilt for
 * each test, then reads back the EFT_ table that each run writes. The constructor seeds two EFN_
 * tables, the MV_MASTER, V_MASTER and WARD lookups, and the LocalSQL ini sections. Expand opens
 * the window, picks the source table and optionally a previous month's table, presses button40,
 * and waits for a message box to confirm the run. Rows flattens the output into sorted "id date"
 * strings for comparison.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SysKobo.Stdlib;
using Xunit;

namespace MedicalUse.Tests
{
    /// <summary>看護必要度展開：EFN_ の表を EFT_ の表に日ごとに展開する</summary>
    public class HituyoudoTests : IDisposable
    {
        /// <summary>EF ファイルの列（24 列目、添字 23 が実施年月日）</summary>
        static readonly string[] Ef =
        {
            "施設コード", "データ識別番号", "退院年月日", "入院年月日", "データ区分", "順序番号", "行為明細番号", "病院点数マスタコード",
            "レセプト電算コード", "解釈番号", "診療明細名称", "使用量", "基準単位", "明細点数", "円点区分", "出来高実績点数",
            "行為明細区分情報", "行為点数", "行為薬剤料", "行為材料料", "行為回数", "保険者番号", "レセプト種別コード", "実施年月日",
            "レセプト科区分", "診療科区分", "医師コード", "病棟コード",
        };
        /// <summary>
        /// Only these eight columns get values in the seed inserts; every other column stays null.
        /// </summary>
        const string Cols = " (データ識別番号, 退院年月日, 入院年月日, 病院点数マスタコード, レセプト電算コード, 行為回数, 実施年月日, 病棟コード) ";

        readonly SecondaryUse.MainForm main;
        /// <summary>
        /// Counts the message boxes seen by Expand; a new instance for each test starts it at zero.
        /// </summary>
        int messages;

        public HituyoudoTests()
        {
            Ui.Init();
            string table = string.Join(", ", Ef.Select(c => c + " text"));
            Ui.NewDb("local_dpc",
                "create table EFN_2203 (" + table + ")",
                "create table EFN_2204 (" + table + ")",
                "create table MV_MASTER (KIKINCD text, EXPANDDAYS integer, DIVISION text)",
                "create table V_MASTER (KBN text, KCODE text)",
                "create table WARD (病棟コード text, タイプ integer)",
                "insert into MV_MASTER values ('190100010', 3, 'C'), ('190100020', 1, 'C'), ('190100030', 5, 'D')",
                "insert into V_MASTER values ('A72', 'K1')",
                "insert into WARD values ('W1', 1), ('W2', 2)",
                "insert into EFN_2204" + Cols + "values ('P1', '00000000', '20220401', '1', '190100010', '1', '20220401', 'W1')",
                "insert into EFN_2204" + Cols + "values ('P2', '00000000', '20220401', '1', '190100020', '1', '20220401', 'W1')",
                "insert into EFN_2204" + Cols + "values ('P3', '00000000', '20220401', '1', '190100030', '1', '20220401', 'W1')",
                "insert into EFN_2203" + Cols + "values ('P4', '00000000', '20220331', '1', '190100010', '1', '20220331', 'W1')",
                "insert into EFN_2203" + Cols + "values ('P5', '00000000', '20220301', '1', 'K1', '1', '20220301', 'W1')",
                "insert into EFN_2203" + Cols + "values ('P6', '00000000', '20220310', '123', 'K2', '2', '20220310', 'W1')",
                "insert into EFN_2203" + Cols + "values ('P7', '00000000', '20220310', '123', 'K2', '2', '20220310', 'W2')",
                "insert into EFN_2203" + Cols + "values ('P8', '00000000', '20220310', 'X12', 'K2', '2', '20220310', 'W1')");
            // Layout2020ExpandsIniSections depends on these sections. P5 carries K1, which
            // V_MASTER lists under A72, and P6 carries K2, which C161 names; both are expanded. P4
            // carries 190100010, which C171 names with tenkai=0, and it is not expanded.
            File.WriteAllLines(Tool.GetIniFile("LocalSQL"), new[]
            {
                "[A72]", "tenkai=1", "days=3", "kcode=",
                "[C161]", "tenkai=1", "days=0", "kcode='K2'",
                "[C171]", "tenkai=0", "days=1", "kcode='190100010'",
            });
            main = new SecondaryUse.MainForm();
            main.Show();
        }

        public void Dispose()
        {
            main.Close();
        }

        static void Select(DataGridView grid, string table)
        {
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["テーブル名"].Value == table).Cells["テーブル名"];
        }

        /// <summary>メニューから開き、表を選んで「展開実行」。開いたときの一覧を返す</summary>
        string[] Expand(string table, string lastMonth = null)
        {
            // nextmoon is written as "True" or "False" before the window opens, so a
            // previous-month run is requested only when a table for it is given.
            new iniFile(Tool.GetIniFile("LocalSQL")).WriteIniString("FormHituyoudo", "nextmoon", (lastMonth != null).ToString());
            string[] list = null;
            bool done = false;
            using (Ui.OnForms(f =>
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    messages++;
                    done = true;
                    f.Close();
                    return true;
                }
                if (!(f is UForm.FormHituyoudo)) return false;
                var grid1 = Ui.Find<DataGridView>(f, "dataGridView1");
                // The returned list is the visible column names followed by the first cell of each
                // row, for example テーブル名, EFN_2204, EFN_2203.
                list = grid1.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name)
                    .Concat(grid1.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value)).ToArray();
                Select(grid1, table);
                if (lastMonth != null) Select(Ui.Find<DataGridView>(f, "dataGridView2"), lastMonth);
                // The click is queued with Later, so the run and the message box it ends with
                // start after this timer tick returns.
                Ui.Later(f, () => Ui.Find<Button>(f, "button40").PerformClick());
                return true;
            }))
            {
                // done is asserted right after this click returns, so opening the window, the run
                // and the closing message box all have to happen inside this call.
                main.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "看護必要度展開").PerformClick();
            }
            Assert.True(done);
            return list;
        }

        static string[] Rows(string table)
        {
            // Rows come back as "id date" strings sorted as text, for example "P1 20220401".
            return Ui.Query("local_dpc", "select データ識別番号 || ' ' || 実施年月日 from " + table + " order by 1")
                .Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToArray();
        }

        [Fact]
        public void Layout2022ExpandsMasterCodesByDays()
        {
            // Only the EFN_ tables are listed, 2204 before 2203. P1's code has EXPANDDAYS 3, so
            // its one row becomes three consecutive days. P2 (1 day) and P3 (division D) add no
            // rows.
            Assert.Equal(new[] { "テーブル名", "EFN_2204", "EFN_2203" }, Expand("EFN_2204"));
            Assert.Equal(new[] { "P1 20220401", "P1 20220402", "P1 20220403" }, Rows("EFT_2204"));

            // もう一度展開すると表は作り直される
            Expand("EFN_2204");
            // The second run leaves three rows, not six.
            Assert.Equal(3, Rows("EFT_2204").Length);
        }

        [Fact]
        public void Layout2020ExpandsIniSections()
        {
            Expand("EFN_2203");
            // P5 (0301) yields the two following days, and P6 (0310, count 2) yields 0310 and
            // 0311. P7 differs from P6 only in ward W2 (type 2) and P8 only in master code X12,
            // and neither appears.
            Assert.Equal(new[] { "P5 20220302", "P5 20220303", "P6 20220310", "P6 20220311" }, Rows("EFT_2203"));
        }

        [Fact]
        public void LastMonthIsExpandedIntoThisMonth()
        {
            Expand("EFN_2204", "EFN_2203");
            // P4's 0331 row from EFN_2203 is spread over three days into April's table, so 0331
            // appears next to the April dates.
            Assert.Equal(new[] { "P1 20220401", "P1 20220402", "P1 20220403", "P4 20220331", "P4 20220401", "P4 20220402" }, Rows("EFT_2204"));
        }

        [Fact]
        public void AFailedInsertIsShown()
        {
            // 医師コードが空の行は、NOT NULL の列を INSERT から外すので失敗する
            Ui.Exec("local_dpc",
                "create table EFN_2205 (" + string.Join(", ", Ef.Select(c => c + (c == "医師コード" ? " text not null" : " text"))) + ")",
                "insert into EFN_2205 (データ識別番号, 退院年月日, 入院年月日, レセプト電算コード, 実施年月日, 医師コード) values ('P9', '00000000', '20220501', '190100010', '20220501', '')");
            Expand("EFN_2205");
            // Two message boxes are counted during the single run, and EFT_2205 exists, since the
            // query succeeds, but holds no rows.
            Assert.Equal(2, messages);
            Assert.Empty(Rows("EFT_2205"));
        }
    }
}
