// 製造元の SysKobo フレームワーク（DBService）の代わり（stand-in）：syskobo.xml のデータベースを Mono.Data.Sqlite で開く。
// 開けるのは種類 Sqlite3 の SQLite ファイルだけ。ほかの種類（ORACLE、SQLite）は例外ではなくサービスエラーになる。
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Mono.Data.Sqlite;
using SysKobo.Forms;
using SysKobo.Stdlib;

namespace SysKobo.DBService
{
    public class DBparam
    {
        /// <summary>SQLITE は Sqlite3 の別名。SQLite はそれとは別の種類</summary>
        public enum DBT { ORACLE, Sqlite3, SQLITE = Sqlite3, SQLite }

        public string name;
        public DBT type;
        public string file;
    }

    public static class dbsvex
    {
        static IEnumerable<XElement> Databases => Tool.Config?.Element("databases")?.Elements("db") ?? Enumerable.Empty<XElement>();

        /// <summary>bSQLite のとき、syskobo.xml の SQLite ファイルがなければ作る</summary>
        public static void InitMainDBMS(object sender, bool bSQLite, string user, string pass)
        {
            if (!bSQLite) return;
            foreach (XElement db in Databases)
            {
                DBparam p = SetDBParam(sender, (string)db.Attribute("name"));
                if (p.type != DBparam.DBT.Sqlite3 || File.Exists(p.file)) continue;
                Directory.CreateDirectory(Path.GetDirectoryName(p.file));
                SqliteConnection.CreateFile(p.file);
            }
        }

        /// <summary>その名前のデータベース。syskobo.xml になければ null</summary>
        public static DBparam SetDBParam(object sender, string name)
        {
            XElement db = Databases.FirstOrDefault(d => (string)d.Attribute("name") == name);
            if (db == null) return null;
            return new DBparam
            {
                name = name,
                type = (DBparam.DBT)Enum.Parse(typeof(DBparam.DBT), (string)db.Attribute("type")),
                file = Path.Combine(Tool.BaseDir, (string)db.Attribute("file")),
            };
        }

        public static websqlcmd SetDataServer(object sender, string name, string errname = "errorlog")
        {
            return new websqlcmd(sender, SetDBParam(sender, name), SetDBParam(sender, errname));
        }

        public static bool IsServiceError(websqlcmd cmd)
        {
            return cmd == null || cmd.ws_errorFlg;
        }
    }

    /// <summary>
    /// 一つのデータベースへの SQL。失敗は例外にせず ws_errorFlg と ws_errorMsg に残し、呼び出しごとに先に消す。
    /// </summary>
    public class websqlcmd : IDisposable
    {
        readonly SqliteConnection conn;
        public DBparam.DBT DBType;
        public bool ws_errorFlg;
        public string ws_errorMsg = string.Empty;

        public websqlcmd(object sender, DBparam db, DBparam errdb)
        {
            if (db == null)
            {
                SetError("データベースが syskobo.xml にありません。");
                return;
            }
            DBType = db.type;
            if (db.type != DBparam.DBT.Sqlite3)
            {
                SetError(db.name + "（" + db.type + "）には接続できません。");
                return;
            }
            try
            {
                conn = new SqliteConnection("Data Source=" + db.file);
                conn.Open();
            }
            catch (Exception ex)
            {
                conn = null;
                SetError(ex.Message);
            }
        }

        void SetError(string msg)
        {
            ws_errorFlg = true;
            ws_errorMsg = msg;
        }

        T Run<T>(Func<T> f)
        {
            ws_errorFlg = false;
            ws_errorMsg = string.Empty;
            if (conn == null)
            {
                SetError("データベースに接続していません。");
                return default(T);
            }
            try
            {
                return f();
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return default(T);
            }
        }

        /// <summary>空でない SQL ごとに一つの表を、順に入れる</summary>
        public DataSet fill(string[] sql)
        {
            return Run(() =>
            {
                var ds = new DataSet();
                foreach (string s in sql.Where(s => !string.IsNullOrEmpty(s)))
                {
                    var table = new DataTable("Table" + ds.Tables.Count);
                    using (var da = new SqliteDataAdapter(s, conn)) da.Fill(table);
                    ds.Tables.Add(table);
                }
                return ds;
            });
        }

        public DataSet fill1(string sql)
        {
            return fill(new[] { sql });
        }

        public string ExecuteScalar(string sql)
        {
            return Run(() =>
            {
                using (var cmd = new SqliteCommand(sql, conn)) return Convert.ToString(cmd.ExecuteScalar());
            });
        }

        /// <summary>空でない SQL を一つのトランザクションで実行する</summary>
        public int ExecuteNonQuery(string[] sql)
        {
            return Run(() =>
            {
                int n = 0;
                using (SqliteTransaction tr = conn.BeginTransaction())
                {
                    foreach (string s in sql.Where(s => !string.IsNullOrEmpty(s)))
                        using (var cmd = new SqliteCommand(s, conn, tr)) n += cmd.ExecuteNonQuery();
                    tr.Commit();
                }
                return n;
            });
        }

        public int ExecuteNonQuery1(string sql)
        {
            return ExecuteNonQuery(new[] { sql });
        }

        public int CreateTable(string sql)
        {
            return ExecuteNonQuery1(sql);
        }

        public string TableNameModify(string name)
        {
            return DBType == DBparam.DBT.ORACLE ? "\"" + name + "\"" : "[" + name + "]";
        }

        public void Dispose()
        {
            conn?.Dispose();
        }
    }

    /// <summary>websqlcmd の古い名前（FormDataGrid3）</summary>
    public class webservice : websqlcmd
    {
        public webservice(Form form, DBparam dbds, DBparam elds) : base(form, dbds, elds)
        {
        }
    }

    public static class errinfo
    {
        public static void MsgShow(Form f, websqlcmd cmd)
        {
            MessageBox.Show(f, cmd?.ws_errorMsg, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void MsgShow(Form f, Exception ex)
        {
            MessageBox.Show(f, ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>画面のステータス表示を消す</summary>
        public static void Clear(Form f)
        {
            if (f is formViewBase v && v.BaseTSSL != null) v.BaseTSSL.Text = string.Empty;
        }
    }
}
