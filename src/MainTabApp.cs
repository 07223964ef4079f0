/*
 * Opens program screens from menu actions, each public method taking a MenuParam and returning
 * either a TabPage that hosts an embedded form or null. The dialog handlers show a modal form and
 * return null, while the tab handlers build a borderless form, dock it and hand it to
 * mp.CreateTabPage. The ward-log and stock handlers first call a protected routine that, on SQLite
 * only, creates the tables the form needs if a marker table is missing. A false return from that
 * routine, from the settings check or from the Sta checks ends the call with null before any form
 * is built.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

using SysKobo;
using SysKobo.Stdlib;
using SysKobo.Controls.DataGridMenu;
using SysKobo.DBService;
using UseDBAccess;

namespace MedicalUse
{
    /// <summary>
    /// Holds no fields, so every handler works only from its MenuParam argument and the shared
    /// static helpers.
    /// </summary>
    class MainTabApp : IDisposable
    {
        /// <summary>
        /// Empty because the class owns nothing to release; each form and connection it creates is
        /// disposed or handed off inside its own method.
        /// </summary>
        public void Dispose()
        {
        }

        #region 各項目ボタンメニュー　メインフォーム
        public TabPage ByomeiKensaku(MenuParam mp)
        {
            // The using block disposes the dialog once ShowDialog returns, so nothing from it
            // outlives this call.
            using ( var fByomeiForm1 = new Byomei.ByomeiForm1() )
            {
                fByomeiForm1.form_Init(mp.fOwner.iniFile.iniFileName, true);
                mp.ShowDialog(fByomeiForm1);
            }
            // Null tells the caller that no tab page was created for this menu item.
            return null;
        }
        public TabPage WardLog_Load(MenuParam mp)
        {
            // bool.Parse accepts only "True" or "False" in any letter case and throws
            // FormatException on any other text. A false setting returns null, so the ward-log tab
            // is not opened at all.
            bool bWardDBsqlite = bool.Parse(Tool.GetAppSettings("SQLite", "True", false));
            if ( bWardDBsqlite == false )
            {
                return null;
            }
            // mp.strOptions is used here as the name of the connection setting that is checked and
            // prepared. The form itself connects through the fixed "orcl_okitlhr" setting below.
            if ( !CreateWardLogSQLite(mp.fOwner, mp.strOptions) )
            {
                return null;
            }

            // GetCurrentMethod().Name yields "WardLog_Load", so renaming this method changes the
            // key passed to ActionMethod. Element 0 of the result becomes the tab title and lookup
            // key, and element 1 is read as an image number.
            string[] field_K = Sta.ActionMethod(MethodInfo.GetCurrentMethod().Name, mp.strOptions);
            // Setting mp.bForced to true skips the IsNoActionExit check, but the duplicate-tab
            // check below still runs.
            if ( mp.bForced == false && Sta.IsNoActionExit(mp.fOwner, field_K) )
            {
                return null;
            }
            // A non-null match on the title stops here, so a second copy of the same tab is never
            // built.
            if ( Sta.MainFormTabFind(field_K[0], mp.tabCon) != null )
            {
                return null;
            }

            TabPage tabPage;
            // The CCursor object lives only while the form is built and is disposed when the block
            // ends, whether it ends normally or by an exception.
            using ( new CCursor(mp.fOwner) )
            {
                var fMainForm = new WardLog.WardForm1();
                fMainForm.form_Init(mp.fOwner.iniFile.iniFileName, true);
                fMainForm.SetOwner(mp.fOwner, mp.tabCon);
                fMainForm.SetDBMS(dbsvex.SetDBParam(mp.fOwner, "orcl_okitlhr"), dbsvex.SetDBParam(mp.fOwner, "errorlog"));
                // A Form can be added as a child control only when TopLevel is false. Without a
                // border and with Dock set to Fill, it fills the tab page like a panel.
                fMainForm.FormBorderStyle = FormBorderStyle.None;
                fMainForm.TopLevel = false;
                fMainForm.Dock = DockStyle.Fill;
                fMainForm.Text = field_K[0];
                // Show is required because a non-top-level form stays hidden until it is shown,
                // even after it is placed in the tab page.
                fMainForm.Show();
                mp.strTitle = field_K[0];
                mp.nImageNo = Tool.atoi(field_K[1]);
                tabPage = mp.CreateTabPage(fMainForm);
            }
            return tabPage;
        }
        /// <summary>
        /// Returns true when the target is not SQLite or the wardlog table already exists.
        /// Otherwise it creates wardlog, wardcomment, log0 to log9 and dbb_accesslog in that order.
        /// Any service error shows a message to sender and returns false at once, leaving any
        /// tables already created in place.
        /// </summary>
        protected bool CreateWardLogSQLite(Form sender, string strDBName)
        {
            // The using block disposes the connection on every return path, including the early
            // error returns.
            using ( var dbs = new websqlcmd(sender, dbsvex.SetDBParam(this, strDBName), dbsvex.SetDBParam(this, "errorlog")) )
            {
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }

                // Other database types get no schema work here, and true lets the caller continue.
                if ( dbs.DBType != DBparam.DBT.Sqlite3 )
                {
                    return true;
                }

                // Lists the user tables through sqlite_master, which has one row per table, and
                // aliases the name column to tname so the loop can read it.
                string strSQL = "select name AS tname from sqlite_master where type='table' order by name";
                DataSet ds = dbs.fill1(strSQL);
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }
                // Only wardlog's presence is tested. If it is found, the rest of the schema is
                // taken as already present and nothing below runs.
                foreach ( DataRow dr in ds.Tables[0].Rows )
                {
                    if ( dr["tname"].ToString() == "wardlog" )
                    {
                        return true;
                    }
                }

                // sid is declared both NOT NULL UNIQUE and as the primary key, so each row needs a
                // distinct, non-null sid.
                strSQL = " CREATE TABLE [wardlog] ( ";
                strSQL += " [sid] INTEGER NOT NULL UNIQUE, ";
                strSQL += " [ward] VARCHAR(6), ";
                strSQL += " [spot] VARCHAR(12), ";
                strSQL += " [staffid] VARCHAR(10), ";
                strSQL += " [staff] VARCHAR(50), ";
                strSQL += " [days] VARCHAR(15), ";
                strSQL += " [time1] VARCHAR(4), ";
                strSQL += " [time2] VARCHAR(4), ";
                strSQL += " [stime] REAL, ";
                strSQL += " [ninzu] INTEGER, ";
                strSQL += " [kbun] INTEGER, ";
                strSQL += " [kname] VARCHAR(100), ";
                strSQL += " [biko] VARCHAR(100), ";
                strSQL += " [info] VARCHAR(100), ";
                strSQL += " [delf] INTEGER, ";
                strSQL += " [addday] VARCHAR(15), ";
                strSQL += " [updday] VARCHAR(15), ";
                strSQL += " [delday] VARCHAR(15), ";
                strSQL += " PRIMARY KEY(sid) ";
                strSQL += " ) ";
                dbs.CreateTable(strSQL);
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }

                // wardcomment repeats wardlog's identity and audit columns but omits the time,
                // headcount and category fields, and it allows up to 1000 characters in info.
                strSQL = " CREATE TABLE [wardcomment] ( ";
                strSQL += " [sid] INTEGER NOT NULL UNIQUE, ";
                strSQL += " [ward] VARCHAR(6), ";
                strSQL += " [spot] VARCHAR(12), ";
                strSQL += " [staffid] VARCHAR(10), ";
                strSQL += " [staff] VARCHAR(50), ";
                strSQL += " [days] VARCHAR(15), ";
                strSQL += " [biko] VARCHAR(100), ";
                strSQL += " [info] VARCHAR(1000), ";
                strSQL += " [delf] INTEGER, ";
                strSQL += " [addday] VARCHAR(15), ";
                strSQL += " [updday] VARCHAR(15), ";
                strSQL += " [delday] VARCHAR(15), ";
                strSQL += " PRIMARY KEY(sid) ";
                strSQL += " ) ";
                dbs.CreateTable(strSQL);
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }

                //ダミー
                for ( int ii = 0 ; ii < 10 ; ii++ )
                {
                    // ii runs from 0 to 9, so ten tables with identical columns are created, named
                    // log0, log1 and so on up to log9.
                    strSQL = " CREATE TABLE [log" + ii.ToString() + "] ( ";
                    strSQL += " [db_seq] INTEGER, ";
                    strSQL += " [db_timestamp] DATETIME, ";
                    strSQL += " [db_user_no] VARCHAR(10), ";
                    strSQL += " [db_login_ip] VARCHAR(50), ";
                    strSQL += " [db_login_term] VARCHAR(50), ";
                    strSQL += " [db_form] VARCHAR(4000), ";
                    strSQL += " [db_log1] VARCHAR(4000), ";
                    strSQL += " [db_log2] VARCHAR(4000), ";
                    strSQL += " [db_error] VARCHAR(4000), ";
                    strSQL += " [system_name] VARCHAR(256) ";
                    strSQL += " ); ";
                    dbs.CreateTable(strSQL);
                    if ( dbsvex.IsServiceError(dbs) )
                    {
                        errinfo.MsgShow(sender, dbs);
                        return false;
                    }
                }

                //ダミー
                strSQL = " CREATE TABLE [dbb_accesslog] ( ";
                // This is the last table created. Only when it succeeds does the method reach the
                // final true.
                strSQL += " [access_date] DATETIME, ";
                strSQL += " [access_user] VARCHAR(16), ";
                strSQL += " [access_term] VARCHAR(64), ";
                strSQL += " [access_group] INTEGER, ";
                strSQL += " [access_ip] VARCHAR(32), ";
                strSQL += " [access_sqlname] VARCHAR(64), ";
                strSQL += " [access_sql] VARCHAR(255), ";
                strSQL += " [access_version] VARCHAR(128), ";
                strSQL += " [access_groups] VARCHAR(128) ";
                strSQL += " ); ";
                dbs.CreateTable(strSQL);
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }
            }
            // True here means every CREATE statement above completed without a service error, or
            // the schema was already present.
            return true;
        }

        /// <summary>
        /// Follows the same checks and embedding steps as WardLog_Load but has no settings or
        /// schema gate, and it passes mp.MenuLevel through to the form. The form's Text is not set
        /// here; only mp.strTitle receives the title.
        /// </summary>
        public TabPage spd_saihakkou_Kanri(MenuParam mp)
        {
            string[] field_K = Sta.ActionMethod(MethodInfo.GetCurrentMethod().Name, mp.strOptions);
            if ( mp.bForced == false && Sta.IsNoActionExit(mp.fOwner, field_K) )
            {
                return null;
            }
            if ( Sta.MainFormTabFind(field_K[0], mp.tabCon) != null )
            {
                return null;
            }

            TabPage tabPage;
            using ( new CCursor(mp.fOwner) )
            {
                var fMainForm = new spd.SpdForm1();
                fMainForm.form_Init(mp.fOwner.iniFile.iniFileName, true);
                fMainForm.SetOwner(mp.fOwner, mp.tabCon);
                fMainForm.MenuLevel = mp.MenuLevel;
                fMainForm.SetDBMS(dbsvex.SetDBParam(mp.fOwner, "orcl_okitlhr"), dbsvex.SetDBParam(mp.fOwner, "errorlog"));
                fMainForm.FormBorderStyle = FormBorderStyle.None;
                fMainForm.TopLevel = false;
                fMainForm.Dock = DockStyle.Fill;
                fMainForm.Show();
                mp.strTitle = field_K[0];
                mp.nImageNo = Tool.atoi(field_K[1]);
                tabPage = mp.CreateTabPage(fMainForm);
            }
            return tabPage;
        }

        /// <summary>
        /// Runs no Sta checks, so each call builds a new stock form even if one is already open. It
        /// also sets neither mp.strTitle nor mp.nImageNo before creating the tab.
        /// </summary>
        public TabPage Kensa_Stock_Kanri(MenuParam mp)
        {
            // mp.strOptions names the connection setting that is prepared here, and below it also
            // names the tables the form uses.
            if ( !CreateSpecimenReagentSQLite(mp.fOwner, mp.strOptions) )
            {
                return null;
            }

            TabPage tabPage;
            using ( new CCursor(mp.fOwner) )
            {
                // 医療センター用ストック管理
                var fMainForm = new UForm.KStockForm1();
                fMainForm.form_Init(mp.fOwner.iniFile.iniFileName, true);
                // Both table-name properties receive the same mp.strOptions value.
                fMainForm.orcl_buturyu_Master = mp.strOptions;  // テーブル名指定
                fMainForm.orcl_buturyu_stock = mp.strOptions;   // テーブル名指定
                fMainForm.SetOwner(mp.fOwner, mp.tabCon);
                fMainForm.MenuLevel = mp.MenuLevel;
                fMainForm.SetDBMS(dbsvex.SetDBParam(mp.fOwner, "orcl_okitlhr"), dbsvex.SetDBParam(mp.fOwner, "errorlog"));
                fMainForm.FormBorderStyle = FormBorderStyle.None;
                fMainForm.TopLevel = false;
                fMainForm.Dock = DockStyle.Fill;
                // Hands the form the caller's status label, mp.toolLabe, so the form can report
                // status through it.
                fMainForm.BaseTSSL = mp.toolLabe;
                fMainForm.Show();
                tabPage = mp.CreateTabPage(fMainForm);
            }
            return tabPage;
        }
        /// <summary>
        /// Mirrors CreateWardLogSQLite, with ks_itemout as the marker table: true for non-SQLite or
        /// an existing ks_itemout, otherwise the tables are created in order and the method stops
        /// at the first service error.
        /// </summary>
        protected bool CreateSpecimenReagentSQLite(Form sender, string strOption)
        {
            // The connection setting name comes from strOption, and the error-log setting is fixed
            // to "errorlog".
            using ( var dbs = new websqlcmd(sender, dbsvex.SetDBParam(this, strOption), dbsvex.SetDBParam(this, "errorlog")) )
            {
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }

                if ( dbs.DBType != DBparam.DBT.Sqlite3 )
                {
                    return true;
                }

                string strSQL = "select name AS tname from sqlite_master where type='table' order by name";
                DataSet ds = dbs.fill1(strSQL);
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }
                foreach ( DataRow dr in ds.Tables[0].Rows )
                {
                    // When ks_itemout is found, the method returns without creating the log or
                    // access tables.
                    if ( dr["tname"].ToString() == "ks_itemout" )
                    {
                        return true;
                    }
                }
                // sid is INTEGER and the table's primary key, while the dates here are stored as
                // TEXT.
                strSQL = " CREATE TABLE [ks_itemout] ( ";
                strSQL += " [sid] INTEGER , ";
                strSQL += " [itemcode] VARCHAR(20),";
                strSQL += " [ean] VARCHAR(20),";
                strSQL += " [lot] VARCHAR(10),";
                strSQL += " [outdate] TEXT,";
                strSQL += " [enddate] TEXT,";
                // With SQLite's CURRENT_TIMESTAMP default, a row inserted without adddate gets the
                // current UTC time as text in the form "YYYY-MM-DD HH:MM:SS".
                strSQL += " [adddate] TEXT DEFAULT CURRENT_TIMESTAMP,";
                strSQL += " [staffcode] VARCHAR(10),";
                strSQL += " [bar] VARCHAR(50),";
                strSQL += " [defflg] INTEGER,";
                // A row inserted without stock receives the default value '2'; the column's
                // INTEGER affinity stores it as the number 2.
                strSQL += " [stock] INTEGER DEFAULT '2',";
                strSQL += " [itemname] VARCHAR(64),";
                strSQL += " [vendorname] VARCHAR(50),";
                strSQL += " [deldate] TEXT,";
                strSQL += " [delstaff] VARCHAR(10),";
                strSQL += " [itemviewname] VARCHAR(64),";
                strSQL += " [standard] VARCHAR(64),";
                strSQL += " [catalog] VARCHAR(90),";
                strSQL += " [skbn] VARCHAR(10),";
                strSQL += " [hp] TEXT,";
                strSQL += " PRIMARY KEY([sid])";
                strSQL += " ) ";

                dbs.CreateTable(strSQL);
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }

                //ダミー
                for ( int ii = 0 ; ii < 10 ; ii++ )
                {
                    // Creates the same log0 to log9 tables as the ward-log routine, one CREATE per
                    // pass, stopping at the first error.
                    strSQL = " CREATE TABLE [log" + ii.ToString() + "] ( ";
                    strSQL += " [db_seq] INTEGER, ";
                    strSQL += " [db_timestamp] DATETIME, ";
                    strSQL += " [db_user_no] VARCHAR(10), ";
                    strSQL += " [db_login_ip] VARCHAR(50), ";
                    strSQL += " [db_login_term] VARCHAR(50), ";
                    strSQL += " [db_form] VARCHAR(4000), ";
                    strSQL += " [db_log1] VARCHAR(4000), ";
                    strSQL += " [db_log2] VARCHAR(4000), ";
                    strSQL += " [db_error] VARCHAR(4000), ";
                    strSQL += " [system_name] VARCHAR(256) ";
                    strSQL += " ); ";
                    dbs.CreateTable(strSQL);
                    if ( dbsvex.IsServiceError(dbs) )
                    {
                        errinfo.MsgShow(sender, dbs);
                        return false;
                    }
                }

                //ダミー
                strSQL = " CREATE TABLE [dbb_accesslog] ( ";
                strSQL += " [access_date] DATETIME, ";
                strSQL += " [access_user] VARCHAR(16), ";
                strSQL += " [access_term] VARCHAR(64), ";
                strSQL += " [access_group] INTEGER, ";
                strSQL += " [access_ip] VARCHAR(32), ";
                strSQL += " [access_sqlname] VARCHAR(64), ";
                strSQL += " [access_sql] VARCHAR(255), ";
                strSQL += " [access_version] VARCHAR(128), ";
                strSQL += " [access_groups] VARCHAR(128) ";
                strSQL += " ); ";
                dbs.CreateTable(strSQL);
                if ( dbsvex.IsServiceError(dbs) )
                {
                    errinfo.MsgShow(sender, dbs);
                    return false;
                }
            }
            // True means the non-SQLite branch was not taken and every CREATE statement succeeded.
            return true;
        }
        #endregion メンテナンス


        /// <summary>
        /// 看護必要度必要性
        /// </summary>
        public TabPage KangoHituyoudoTenkai( MenuParam mp )
        {
            // Like ByomeiKensaku, this shows the form modally and disposes it when the dialog
            // closes.
            using ( var fFormHituyoudo = new UForm.FormHituyoudo() )
            {
                fFormHituyoudo.form_Init(mp.fOwner.iniFile.iniFileName, true);
                mp.ShowDialog(fFormHituyoudo);
            }
            // Null signals that this menu action produces no tab page.
            return null;
        }
    }
}
