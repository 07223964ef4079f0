/*
 * On Load, queries every row of wardlog through the inherited dbds and elds settings and binds the
 * result to the grid. On a service error it shows the message and returns without binding. Unlike
 * KStockForm1, it writes no row count.
 */
using System;
using System.Data;
using SysKobo.DBService;

namespace MedicalUse.WardLog
{
    /// <summary>
    /// 病棟日誌：画面のデータベースの wardlog の一覧
    /// </summary>
    public class WardForm1 : UseDBAccess.USuccession.Succession03
    {
        public WardForm1()
        {
            Load += new EventHandler(WardForm1_Load);
        }

        private void WardForm1_Load(object sender, EventArgs e)
        {
            using (websqlcmd ws = new websqlcmd(this, dbds, elds))
            {
                DataSet ds = ws.fill1(" select * from " + ws.TableNameModify("wardlog"));
                if (dbsvex.IsServiceError(ws)) { errinfo.MsgShow(this, ws); return; }
                DTable = ds.Tables[0];
            }
        }
    }
}
