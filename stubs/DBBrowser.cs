// 製造元の DBBrowser（別のデータベース閲覧プログラム）の代わり（stand-in）：表の削除と、空の MDI 親画面だけ。
using System;
using System.Drawing;
using System.Windows.Forms;
using SysKobo.DBService;
using UseDBAccess;

namespace DBBrowser.InPort
{
    public class TableOperation : IDisposable
    {
        /// <summary>表があれば消す。サービスエラーで 0、そのほかは 2（続けて CREATE する）</summary>
        public int PurgeTable(Form form, websqlcmd cmd, string table)
        {
            if (dbsvex.IsServiceError(cmd)) return 0;
            cmd.ExecuteNonQuery1("DROP TABLE IF EXISTS " + cmd.TableNameModify(table));
            return dbsvex.IsServiceError(cmd) ? 0 : 2;
        }

        public void Dispose()
        {
        }
    }
}

namespace DBBrowser.UForm
{
    public class MDIParent1 : Form
    {
        public MDIParent1()
        {
            IsMdiContainer = true;
            Size = new Size(800, 600);
            Text = "DBBrowser - " + Sta.g_ACTION;
        }
    }
}
