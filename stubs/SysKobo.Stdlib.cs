// 製造元の SysKobo フレームワーク（Stdlib）の代わり（stand-in）：syskobo.xml の設定、ini ファイル、小さな共通関数。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace SysKobo.Stdlib
{
    public static class Tool
    {
        /// <summary>exe のフォルダ。syskobo.xml、ini、データベースの相対パスの基準</summary>
        internal static string BaseDir => AppDomain.CurrentDomain.BaseDirectory;
        static string ConfigPath => Path.Combine(BaseDir, "syskobo.xml");
        /// <summary>InitializeSysKobo で読み込んだ syskobo.xml</summary>
        internal static XElement Config;

        public static bool IsConfig()
        {
            if (File.Exists(ConfigPath)) return true;
            MessageBox.Show(ConfigPath + " がありません。", "syskobo.xml", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public static void InitializeSysKobo()
        {
            Config = XElement.Load(ConfigPath);
        }

        public static string GetAppSettings(string key, string strDefault, bool bOption = true)
        {
            var add = Config?.Element("appSettings")?.Elements("add").FirstOrDefault(a => (string)a.Attribute("key") == key);
            return add == null ? strDefault : (string)add.Attribute("value");
        }

        public static string GetIniFile(string name)
        {
            return Path.Combine(BaseDir, name + ".ini");
        }

        /// <summary>先頭の数字を int にする。数字がなければ 0</summary>
        public static int atoi(string s)
        {
            int n = 0;
            foreach (char c in (s ?? string.Empty).Trim())
            {
                if (c < '0' || c > '9') break;
                n = n * 10 + (c - '0');
            }
            return n;
        }

        public static bool IsNoEmpty(string s)
        {
            return !string.IsNullOrWhiteSpace(s);
        }
    }

    /// <summary>[section] と key=value の ini ファイル</summary>
    public class iniFile
    {
        public string iniFileName;

        public iniFile(string fileName)
        {
            iniFileName = fileName;
        }

        public string GetIniString(string section, string key, string strDefault = "")
        {
            if (!File.Exists(iniFileName)) return strDefault;
            string sec = null;
            foreach (string raw in File.ReadAllLines(iniFileName))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]")) sec = line.Substring(1, line.Length - 2);
                else if (sec == section && eq > 0 && line.Substring(0, eq).Trim() == key) return line.Substring(eq + 1).Trim();
            }
            return strDefault;
        }

        public int GetIniInt(string section, string key, int nDefault = 0)
        {
            string s = GetIniString(section, key, null);
            return s == null ? nDefault : Tool.atoi(s);
        }

        public bool GetIniBool(string section, string key, bool bDefault = false)
        {
            bool b;
            return bool.TryParse(GetIniString(section, key, null), out b) ? b : bDefault;
        }

        public void WriteIniString(string section, string key, string value)
        {
            List<string> lines = File.Exists(iniFileName) ? File.ReadAllLines(iniFileName).ToList() : new List<string>();
            int i = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (i < 0)
            {
                lines.Add("[" + section + "]");
                i = lines.Count - 1;
            }
            for (i++; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && lines[i].Substring(0, eq).Trim() == key)
                {
                    lines.RemoveAt(i);
                    break;
                }
            }
            lines.Insert(i, key + "=" + value);
            File.WriteAllLines(iniFileName, lines);
        }
    }

    /// <summary>スコープの間だけ待機カーソル</summary>
    public class CCursor : IDisposable
    {
        readonly Form form;
        readonly Cursor cursor;

        public CCursor(Form f)
        {
            form = f;
            cursor = f.Cursor;
            f.Cursor = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            form.Cursor = cursor;
        }
    }
}
