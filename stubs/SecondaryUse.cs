// 製造元の SecondaryUse ライブラリの代わり（stand-in）：ログイン画面とメイン画面。
// サインインのサービスは作り直さないので、パスワードは確かめない。
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SysKobo.Controls.DataGridMenu;
using SysKobo.Forms;
using SysKobo.Stdlib;
using UseApp.information;
using UseDBAccess;

namespace SecondaryUse
{
    public class Login : Form
    {
        readonly TextBox textUser = new TextBox { Name = "textUser", Location = new Point(100, 20), Width = 160 };
        readonly TextBox textPass = new TextBox { Name = "textPass", Location = new Point(100, 50), Width = 160, UseSystemPasswordChar = true };

        public Login()
        {
            Text = "ログイン";
            ClientSize = new Size(290, 130);
            var buttonOK = new Button { Name = "buttonOK", Text = "ログイン", Location = new Point(180, 80), Size = new Size(80, 30) };
            buttonOK.Click += buttonOK_Click;
            Controls.AddRange(new Control[] {
                new Label { Text = "利用者ID", Location = new Point(20, 23), AutoSize = true }, textUser,
                new Label { Text = "パスワード", Location = new Point(20, 53), AutoSize = true }, textPass, buttonOK });
            AcceptButton = buttonOK;
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            if (textUser.Text.Trim() == string.Empty)
            {
                MessageBox.Show(this, "利用者IDを入力してください。", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Public.ps_user_id = textUser.Text.Trim();
            Public.ps_user_pass = textPass.Text;
            Sta.RunGo = true;
            Close();
        }
    }

    /// <summary>syskobo.xml のメニュー、タブ、ステータス表示。メニューは同じ名前の MainTabApp のメソッドを呼ぶ</summary>
    public class MainForm : formViewBase
    {
        protected TabControl tabControl1 = new TabControl { Name = "tabControl1", Dock = DockStyle.Fill };

        public MainForm()
        {
            Text = "MedicalUse";
            Size = new Size(1000, 700);
            BaseTSSL = new ToolStripStatusLabel();
            var statusStrip1 = new StatusStrip();
            statusStrip1.Items.Add(BaseTSSL);
            var menuStrip1 = new MenuStrip { Name = "menuStrip1" };
            foreach (XElement item in Tool.Config?.Element("menu")?.Elements("item") ?? Enumerable.Empty<XElement>())
                menuStrip1.Items.Add((string)item.Attribute("title"), null, (s, e) => RunAction(item));
            Controls.Add(tabControl1);
            Controls.Add(statusStrip1);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
        }

        void RunAction(XElement item)
        {
            var mp = new MenuParam
            {
                fOwner = this,
                tabCon = tabControl1,
                toolLabe = BaseTSSL,
                strOptions = (string)item.Attribute("options") ?? string.Empty,
                strTitle = (string)item.Attribute("title"),
                nImageNo = Tool.atoi((string)item.Attribute("image")),
                MenuLevel = Sta.MenuLevel,
            };
            Type app = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("MedicalUse.MainTabApp")).First(t => t != null);
            using (var tabApp = (IDisposable)Activator.CreateInstance(app, true))
            {
                var tabPage = app.GetMethod((string)item.Attribute("action")).Invoke(tabApp, new object[] { mp }) as TabPage;
                if (tabPage == null) return;
                tabControl1.TabPages.Add(tabPage);
                tabControl1.SelectedTab = tabPage;
            }
        }
    }

    /// <summary>コマンドラインで渡された患者のメイン画面</summary>
    public class MainHRForm : MainForm
    {
        public MainHRForm()
        {
            Text = "MedicalUse - 患者番号 " + Public.ps_patientno;
        }
    }
}
