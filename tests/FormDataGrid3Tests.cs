/*
 * Exercises FormDataGrid3 against a fresh orcl_okitlhr database that holds two patient rows, P1
 * and P2. One test loads rows through SetDataTable and checks that a failing query shows a message
 * box while the loaded rows stay. The other clicks the 追加登録 toolbar button for each constructor
 * type and records which dialog, if any, opens.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MedicalUse.UForm;
using Xunit;

namespace MedicalUse.Tests
{
    /// <summary>FormDataGrid3：呼び出し側のクエリをグリッドに表示する</summary>
    public class FormDataGrid3Tests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a rebuilt database.
        /// </summary>
        public FormDataGrid3Tests()
        {
            Ui.Init();
            Ui.NewDb("orcl_okitlhr",
                "create table patient (no text, name text)",
                "insert into patient values ('P1', '山田'), ('P2', '鈴木')");
        }

        static ToolStripItem AddButton(FormDataGrid3 fm)
        {
            return fm.Controls.OfType<ToolStrip>().First().Items.Cast<ToolStripItem>().First(i => i.Text == "追加登録");
        }

        [Fact]
        public void QueryRowsAppearAndAFailingQueryLeavesThem()
        {
            using (var fm = new FormDataGrid3())
            {
                fm.Show();
                fm.SetDataTable(0, "select * from patient order by no");
                Assert.Equal(new object[] { "P1", "P2" }, fm.DTable.Rows.Cast<System.Data.DataRow>().Select(r => r["no"]));

                bool message = false;
                // The message box only appears while the failing call runs, so the watcher has to
                // be active around that call.
                using (Ui.OnForms(f => { message = f.GetType().Name == "MessageBoxForm"; f.Close(); return message; }))
                    fm.SetDataTable(1, "select * from nothing");
                Assert.True(message);
                Assert.Equal(2, fm.DTable.Rows.Count);

                // Neither a first argument of 10 nor an empty query changes the two rows already
                // loaded.
                fm.SetDataTable(10, "select * from patient where no = 'P1'");
                fm.SetDataTable(0, "");
                Assert.Equal(2, fm.DTable.Rows.Count);
            }
        }

        [Fact]
        public void AddButtonOpensTheDialogOfItsType()
        {
            foreach (var (type, dialog) in new[] { (1, "FormKanjya"), (2, "FormSEdit"), (0, null) })
            {
                string opened = null;
                using (var fm = new FormDataGrid3(type))
                {
                    fm.Show();
                    // Returning false for the grid form itself means it is neither closed nor
                    // recorded, and it is offered again on later ticks; any other window is named
                    // and closed.
                    using (Ui.OnForms(f => { if (f == fm) return false; opened = f.GetType().Name; f.Close(); return true; }))
                    {
                        AddButton(fm).PerformClick();
                        Ui.Pump();
                    }
                }
                // Type 0 expects no window at all, so opened stays null.
                Assert.Equal(dialog, opened);
            }
        }
    }
}
