/*
 * On Load, opens the database named by orcl_buturyu_stock, reads every row of ks_itemout into the
 * inherited grid and shows the row count in the status label. That field is read only in the Load
 * handler, so a value assigned after the form is first shown has no effect. On a service error it
 * shows the message and returns before binding the grid.
 */
using System;
using System.Data;
using SysKobo.DBService;

namespace MedicalUse.UForm
{
    /// <summary>
    /// 検査ストック管理：orcl_buturyu_stock のデータベースの ks_itemout の一覧
    /// </summary>
    public class KStockForm1 : UseDBAccess.USuccession.Succession03
    {
        public string orcl_buturyu_Master;
        public string orcl_buturyu_stock;

        public KStockForm1()
        {
            Load += new EventHandler(KStockForm1_Load);
        }

        private void KStockForm1_Load(object sender, EventArgs e)
        {
            using (websqlcmd ws = dbsvex.SetDataServer(this, orcl_buturyu_stock))
            {
                DataSet ds = ws.fill1(" select * from " + ws.TableNameModify("ks_itemout"));
                if (dbsvex.IsServiceError(ws)) { errinfo.MsgShow(this, ws); return; }
                DTable = ds.Tables[0];
                BaseTSSL.Text = ds.Tables[0].Rows.Count + " 件";
            }
        }
    }
}
