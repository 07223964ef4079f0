/*
 * Builds a tiny byomei master and checks ByomeiKensaku.GetByomei in two ways: through the main
 * menu and the search window, and by direct calls. The direct calls cover a name with both
 * modifiers, a name with no suffix, an unknown name, and a reused instance.
 */
using System.Linq;
using System.Windows.Forms;
using MedicalUse.Byomei;
using Xunit;

namespace MedicalUse.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the constructor's database setup runs again
    /// before every Fact.
    /// </summary>
    public class ByomeiTests
    {
        /// <summary>接頭語「急性」（位置 10）、基本病名「胃炎」「亜急性甲状腺炎」、接尾語「の疑い」（位置 1）の小さなマスター</summary>
        public ByomeiTests()
        {
            Ui.Init();
            // The assertions below read back values inserted here. Base codes come from the
            // レセ電算コード column (5359009 for B001, 2451001 for B002), ICD10 comes from ＩＣＤ１０‐２０１３
            // (K297), and modifier codes come from レセ電算修飾語コード (2056 for 急性, 8002 for の疑い).
            Ui.NewDb("byomei",
                "create table [index] (索引用語 text, 対応用語コード text, 病名修飾語区分 text, かな漢字区分 text)",
                "create table nmain (病名交換用コード text, 変更区分 text, 病名表記 text, 傷病名省略名称 text, 採択区分 text, レセ電算コード text, ＩＣＤ１０‐２０１３ text)",
                "create table mdfy (修飾語交換用コード text, 変更区分 text, 修飾語表記 text, 修飾語表記カナ text, 修飾語管理番号 text, 接続位置区分 text, レセ電算修飾語コード text)",
                "insert into [index] values ('胃炎', 'B001', '1', '1'), ('亜急性甲状腺炎', 'B002', '1', '1'), ('急性', 'M001', '2', '1'), ('の疑い', 'M002', '2', '1')",
                "insert into nmain values ('B001', '0', '胃炎', '胃炎', '01', '5359009', 'K297'), ('B002', '0', '亜急性甲状腺炎', '亜急性甲状腺炎', '01', '2451001', 'E061')",
                "insert into mdfy values ('M001', '0', '急性', 'キュウセイ', '0001', '10', '2056'), ('M002', '0', 'の疑い', 'ノウタガイ', '0002', '1', '8002')");
        }

        [Fact]
        public void MenuDialogShowsTheCodes()
        {
            var main = new SecondaryUse.MainForm();
            main.Show();
            string[] lines = null;
            // The callback returns false for any form other than ByomeiForm1. For that form it
            // types a name, presses search, copies the result lines into lines and closes the
            // window.
            using (Ui.OnForms(f =>
            {
                if (!(f is ByomeiForm1)) return false;
                Ui.Find<TextBox>(f, "textBox1").Text = "急性胃炎の疑い";
                Ui.Find<Button>(f, "button1").PerformClick();
                lines = Ui.Find<TextBox>(f, "textBox2").Lines;
                f.Close();
                return true;
            }))
            {
                // The click happens inside the using block, before the object returned by
                // Ui.OnForms is disposed.
                main.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "病名検索").PerformClick();
            }
            main.Close();
            Assert.Equal(new[] { "病名：急性胃炎の疑い", "病名コード：5359009", "ICD10：K297", "接頭語：2056", "接尾語：8002", "疑い：あり" }, lines);
        }

        [Fact]
        public void GetByomeiSplitsHeadBaseAndTail()
        {
            // Passes null as the form argument, where ByomeiForm1 passes itself.
            ByomeiInfo bi = new ByomeiKensaku().GetByomei(null, "急性胃炎の疑い", "");
            Assert.Equal(("5359009", "K297", "2056", "8002", "急性胃炎の疑い", true), (bi.cd, bi.icd, bi.head1, bi.tail1, bi.name1, bi.Doubt));
            // The input holds only one prefix, so the second prefix slot is expected to stay null.
            Assert.Null(bi.head2);

            bi = new ByomeiKensaku().GetByomei(null, "急性胃炎", "");
            // Without の疑い the input has no suffix, so tail1 is expected to be null and Doubt
            // false.
            Assert.Equal(("5359009", "2056", null, false), (bi.cd, bi.head1, bi.tail1, bi.Doubt));

            // 腸炎 has no row in the master. The test expects cd and name1 to stay null, rather than
            // a partial result built from 急性.
            bi = new ByomeiKensaku().GetByomei(null, "急性腸炎", "");
            Assert.Null(bi.cd);
            Assert.Null(bi.name1);
        }

        [Fact]
        public void OnlyTheEdgeModifierIsStrippedAndNothingCarriesOver()
        {
            var kensaku = new ByomeiKensaku();
            // 基本病名の中にも「急性」がある
            ByomeiInfo bi = kensaku.GetByomei(null, "急性亜急性甲状腺炎の疑い", "");
            // The expected code 2451001 belongs to B002. The 急性 inside 亜急性甲状腺炎 stays part of the
            // base name, and only the leading 急性 becomes head1 = 2056.
            Assert.Equal(("2451001", "2056", "8002", "急性亜急性甲状腺炎の疑い"), (bi.cd, bi.head1, bi.tail1, bi.name1));

            // 同じインスタンスで次の病名：前の修飾語と疑いを持ち越さない
            bi = kensaku.GetByomei(null, "胃炎", "");
            Assert.Equal(("5359009", null, null, "胃炎", false), (bi.cd, bi.head1, bi.tail1, bi.name1, bi.Doubt));
        }
    }
}
