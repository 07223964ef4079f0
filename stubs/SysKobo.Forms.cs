// 製造元の SysKobo フレームワーク（Forms、Controls）の代わり（stand-in）：画面の基底クラス、グリッドの補助、メニューの引数。
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SysKobo.Controls;
using SysKobo.DBService;
using SysKobo.Forms;
using SysKobo.Stdlib;

namespace SysKobo.Forms
{
    /// <summary>すべての画面の基底</summary>
    public class formViewBase : Form
    {
        public iniFile iniFile = new iniFile(Tool.GetIniFile(Application.ProductName));
        protected DBparam dbds;
        protected DBparam elds;
        public int MenuLevel;
        public ToolStripStatusLabel BaseTSSL;
        public DataGridViewHelper ViewHelper;
        protected Form fOwner;
        protected TabControl tabCon;

        public void form_Init(string iniPath, bool bInit)
        {
            iniFile = new iniFile(iniPath);
        }

        public void SetOwner(Form owner, TabControl tab)
        {
            fOwner = owner;
            tabCon = tab;
        }

        public void SetDBMS(DBparam db, DBparam errdb)
        {
            dbds = db;
            elds = errdb;
        }

        public ImageList GetImageList()
        {
            return new ImageList();
        }

        public DialogResult MessageYesNo(string text)
        {
            return MessageBox.Show(this, text, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public DialogResult MessageInfo(string text)
        {
            return MessageBox.Show(this, text, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}

namespace SysKobo.Controls
{
    public class DataGridViewHelper
    {
        public DataGridViewHelper(Form form, object option, ImageList imageList)
        {
        }

        /// <summary>選んだセルをコピーする右クリックメニュー</summary>
        public void dataGridView_SetContextMenuStrip(DataGridView dgv)
        {
            var menu = new ContextMenuStrip();
            menu.Items.Add("コピー", null, (s, e) =>
            {
                DataObject data = dgv.GetClipboardContent();
                if (data != null) Clipboard.SetDataObject(data);
            });
            dgv.ContextMenuStrip = menu;
        }

        /// <summary>行ヘッダーに行番号を描く</summary>
        public void dataGridView_RowPost(DataGridView dgv)
        {
            dgv.RowPostPaint += (s, e) =>
            {
                var rect = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, dgv.RowHeadersWidth - 4, e.RowBounds.Height);
                TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), dgv.Font, rect, dgv.ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
            };
        }

        public void SetDataGridView(DataGridView dgv, DataTable table, string name, bool bIndex = false)
        {
            dgv.DataSource = table;
        }

        public void ColumnsHide(DataGridView dgv, string column)
        {
            DataGridViewColumn col = FindColumn(dgv, column);
            if (col != null) col.Visible = false;
        }

        /// <summary>現在行のその列の値。行か列がなければ空（列名の大文字小文字は問わない）</summary>
        public string dataGridToColumnData(DataGridView dgv, string column)
        {
            DataGridViewColumn col = FindColumn(dgv, column);
            if (col == null || dgv.CurrentRow == null) return string.Empty;
            return Convert.ToString(dgv.CurrentRow.Cells[col.Index].Value);
        }

        static DataGridViewColumn FindColumn(DataGridView dgv, string column)
        {
            return dgv.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase));
        }
    }
}

namespace SysKobo.Controls.DataGridMenu
{
    /// <summary>メイン画面のメニューから MainTabApp の各メソッドに渡す引数</summary>
    public class MenuParam
    {
        public formViewBase fOwner;
        public TabControl tabCon;
        public ToolStripStatusLabel toolLabe;
        public string strOptions = string.Empty;
        public string strTitle = string.Empty;
        public int nImageNo;
        public bool bForced;
        public int MenuLevel;

        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog(fOwner);
        }

        public TabPage CreateTabPage(Form form)
        {
            var tabPage = new TabPage(strTitle) { ImageIndex = nImageNo };
            tabPage.Controls.Add(form);
            return tabPage;
        }
    }
}

namespace SysKobo.Window.Finder
{
    /// <summary>FormDataGrid3 の using が解決するためだけの名前空間</summary>
    internal static class NamespaceHolder
    {
    }
}
