// 製造元の UseDBAccess ライブラリの代わり（stand-in）：起動時の共通処理、メニューの登録内容、グリッド画面の基底。
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SysKobo.Forms;
using SysKobo.Stdlib;
using UseApp.information;

namespace UseDBAccess
{
    public static class Sta
    {
        public static string g_ACTION;
        public static bool RunGo;
        public static int MenuLevel;

        /// <summary>syskobo.xml のメニューでその action と options の項目の {タイトル, 画像番号}。なければ null</summary>
        public static string[] ActionMethod(string action, string options)
        {
            XElement item = Tool.Config?.Element("menu")?.Elements("item").FirstOrDefault(m =>
                (string)m.Attribute("action") == action && ((string)m.Attribute("options") ?? string.Empty) == (options ?? string.Empty));
            return item == null ? null : new[] { (string)item.Attribute("title"), (string)item.Attribute("image") };
        }

        public static bool IsNoActionExit(Form owner, string[] field_K)
        {
            if (field_K != null) return false;
            MessageBox.Show(owner, "この機能はメニューに登録されていません。", "メニュー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        public static TabPage MainFormTabFind(string title, TabControl tabCon)
        {
            return tabCon.TabPages.Cast<TabPage>().FirstOrDefault(t => t.Text == title);
        }
    }

    public static class UsePublic
    {
        /// <summary>設定 PersonalCopy が上のフォルダで指すフォルダのファイルを exe のフォルダにコピーする</summary>
        public static void PersonalCopy(bool bCopy, bool bOverwrite)
        {
            string folder = Tool.GetAppSettings("PersonalCopy", string.Empty);
            string from = Path.Combine(Tool.BaseDir, "..", folder);
            if (!bCopy || folder == string.Empty || !Directory.Exists(from)) return;
            foreach (string file in Directory.GetFiles(from))
            {
                string to = Path.Combine(Tool.BaseDir, Path.GetFileName(file));
                if (bOverwrite || !File.Exists(to)) File.Copy(file, to, true);
            }
        }

        /// <summary>設定 InstrApp（"アプリ=ファイル,ファイル;..."）が names のアプリに挙げるファイルを消す</summary>
        public static void UnInstrApp(string[] names)
        {
            foreach (string app in Tool.GetAppSettings("InstrApp", string.Empty).Split(';'))
            {
                string[] kv = app.Split('=');
                if (kv.Length != 2 || !names.Contains(kv[0].Trim())) continue;
                foreach (string name in kv[1].Split(',').Select(f => f.Trim()).Where(f => f != string.Empty))
                    File.Delete(Path.Combine(Tool.BaseDir, name));
            }
        }

        /// <summary>args[1] を利用者 ID、args[2] を患者番号にする。取った数を返す</summary>
        public static int IsCommandLineArgs(string[] args)
        {
            if (args.Length > 1) Public.ps_user_id = args[1];
            if (args.Length > 2) Public.ps_patientno = args[2];
            return Math.Min(args.Length - 1, 2);
        }

        public static void CreateLocalSQLIni()
        {
            string path = Tool.GetIniFile("LocalSQL");
            if (!File.Exists(path)) File.WriteAllText(path, string.Empty);
        }
    }
}

namespace UseDBAccess.USuccession
{
    /// <summary>上にツールバー、残りにグリッドの画面</summary>
    public class Succession03 : formViewBase
    {
        protected ToolStrip toolStrip1;
        protected SplitContainer splitContainer1;
        protected DataGridView dataGridView1;
        protected string[] ReplaceParams;
        public bool AccessLogOut;

        public Succession03()
        {
            toolStrip1 = new ToolStrip { Name = "toolStrip1" };
            splitContainer1 = new SplitContainer { Name = "splitContainer1", Dock = DockStyle.Fill, Panel2Collapsed = true };
            dataGridView1 = new DataGridView { Name = "dataGridView1", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            splitContainer1.Panel1.Controls.Add(dataGridView1);
            Controls.Add(splitContainer1);
            Controls.Add(toolStrip1);
        }

        public DataTable DTable
        {
            get { return dataGridView1.DataSource as DataTable; }
            set { dataGridView1.DataSource = value; }
        }

        /// <summary>利用者 ID、パスワード、部署、職種、患者番号</summary>
        public void SetReplaceParams(string user, string pass, string department, string profession, string patient)
        {
            ReplaceParams = new[] { user, pass, department, profession, patient };
        }
    }
}
