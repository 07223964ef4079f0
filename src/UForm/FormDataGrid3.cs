/*
 * Stores the result of a SQL query and, on load, sets up the database connection and adds two
 * buttons to the toolbar. SetDataTable builds a web-service object from dbds and elds, fills a
 * DataSet with the query and keeps its first table in DTable. The add button opens one of two
 * modal dialogs, chosen by the type passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using SysKobo;
using SysKobo.Stdlib;
using SysKobo.Window;

using SysKobo.Window.Finder;
using SysKobo.DBService;
using UseApp;
using UseApp.information;
using MedicalUse;
using UseDBAccess;

namespace MedicalUse.UForm
{
    public partial class FormDataGrid3 : UseDBAccess.USuccession.Succession03
    {
        /// <summary>
        /// A new instance replaces this one on every SetDataTable call that gets past its argument
        /// checks.
        /// </summary>
        SysKobo.DBService.webservice wSrv;
        /// <summary>
        /// Holds one query per slot, indices 0 to 9; SetDataTable ignores any slot number of 10 or
        /// above.
        /// </summary>
        string[] strSQL;

        ToolStripSeparator toolStripSeparatorO1;
        ToolStripSeparator toolStripSeparatorO2;

        ToolStripButton toolStripButtonO1;
        ToolStripButton toolStripButtonO2;


        /// <summary>
        /// Selects the add button's dialog: 1 opens FormKanjya, 2 opens FormSEdit, and 0 (the
        /// default) or any other value opens nothing.
        /// </summary>
        int g_nType = 0;

        /// <summary>
        /// 基本
        /// </summary>
        public FormDataGrid3()
        {
            InitializeComponent();
            if (DesignMode) { return; }

            strSQL = new string[10];
        }

        /// <param name="nType"></param>
        public FormDataGrid3(int nType = 0) : this()
        {
            // The chained call to this() has already run InitializeComponent and allocated strSQL
            // before the type is stored.
            g_nType = nType;
        }

        /// <summary>
        /// データベース検索
        /// </summary>
        /// <param name="n"></param>
        /// <param name="sql"></param>
        public void SetDataTable(int n, string sql = "")
        {
            // An empty query returns at once, leaving both the slot and DTable unchanged.
            if (sql == string.Empty) { return; }
            if (n >= strSQL.Length) { return; }

            // The query is stored before the service call, so the slot keeps it even when the call
            // fails.
            strSQL[n] = sql;
            wSrv = new SysKobo.DBService.webservice(this, dbds, elds);
            // On a service error the message is shown and DTable keeps its previous table.
            if (dbsvex.IsServiceError(wSrv)) { errinfo.MsgShow(this, wSrv); return; }

            DataSet dss = wSrv.fill1(sql);
            if (dbsvex.IsServiceError(wSrv)) { errinfo.MsgShow(this, wSrv); return; }

            // Only the first table of the DataSet is kept; any further tables are dropped.
            DTable = dss.Tables[0];
        }

        private void FormDataGrid3_Load(object sender, EventArgs e)
        {
            if (DesignMode) { return; }

            MenuLevel = Sta.MenuLevel;

            //データベース接続
            SetDBMS(dbsvex.SetDBParam(this, "orcl_okitlhr"), dbsvex.SetDBParam(this, "errorlog"));
            SetReplaceParams(Public.ps_user_id, Public.ps_user_pass, Public.ps_department, Public.ps_professioncode, Public.ps_patientno);
            AccessLogOut = iniFile.GetIniBool(Application.ProductName, "AccessLogOut", true);

            errinfo.Clear(this);

            toolStripButtonO1 = new ToolStripButton();
            toolStripButtonO2 = new ToolStripButton();
            toolStripSeparatorO1 = new ToolStripSeparator();
            toolStripSeparatorO2 = new ToolStripSeparator();

            toolStripButtonO1.Alignment = ToolStripItemAlignment.Left;
            toolStripButtonO1.Image = Properties.Resources.Add;
            toolStripButtonO1.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonO1.ImageTransparentColor = Color.Magenta;
            toolStripButtonO1.Name = "toolStripButtonO1";
            toolStripButtonO1.Size = new Size(72, 36);
            toolStripButtonO1.Text = "追加登録";
            toolStripButtonO1.Click += new EventHandler(button01_Click);

            toolStripButtonO2.Alignment = ToolStripItemAlignment.Left;
            toolStripButtonO2.Image = Properties.Resources.Delete;
            toolStripButtonO2.ImageScaling = ToolStripItemImageScaling.None;
            toolStripButtonO2.ImageTransparentColor = Color.Magenta;
            toolStripButtonO2.Name = "toolStripButtonO2";
            toolStripButtonO2.Size = new Size(72, 36);
            toolStripButtonO2.Text = "削除";
            toolStripButtonO2.Click += new EventHandler(button02_Click);

            // Appended after the existing toolbar items in this order: separator, add, delete,
            // separator.
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripSeparatorO1, toolStripButtonO1, toolStripButtonO2, toolStripSeparatorO2 });
        }



        private void button01_Click(object sender, EventArgs e)
        {
            try
            {
                // For example, with g_nType set to 2 a click opens FormSEdit as a modal dialog.
                switch (g_nType)
                {
                    case 1: ShowDialog1(); break;
                    case 2: ShowDialog2(); break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown while a dialog is open are shown as a message instead of
                // escaping the click handler.
                errinfo.MsgShow(this, ex);
            }
        }

        void ShowDialog1()
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (FormKanjya fm = new FormKanjya())
            {
                fm.ShowDialog(this);
            }
        }

        void ShowDialog2()
        {
            using (FormSEdit fm = new FormSEdit())
            {
                fm.ShowDialog(this);
            }
        }

        private void button02_Click(object sender, EventArgs e)
        {
        }
    }
}
