/*
 * Lays out a search window in code: a name box, a 検索 button that Enter also presses through
 * AcceptButton, and a read-only multiline box for the result. Each click trims the typed name and
 * passes it to GetByomei on a new ByomeiKensaku, together with this form and an empty third
 * argument. The returned ByomeiInfo is then written out as six labelled lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysKobo.Forms;

namespace MedicalUse.Byomei
{
    /// <summary>
    /// 病名検索：入力した病名を基本病名と接頭語・接尾語に分けてコードを表示する
    /// </summary>
    public class ByomeiForm1 : formViewBase
    {
        private TextBox textBox1;
        private Button button1;
        private TextBox textBox2;

        public ByomeiForm1()
        {
            textBox1 = new TextBox { Name = "textBox1", Location = new Point(60, 12), Width = 300 };
            button1 = new Button { Name = "button1", Text = "検索", Location = new Point(370, 8), Size = new Size(75, 30) };
            textBox2 = new TextBox { Name = "textBox2", Location = new Point(12, 45), Size = new Size(433, 150), Multiline = true, ReadOnly = true };
            button1.Click += new EventHandler(button1_Click);
            Controls.AddRange(new Control[] { new Label { Text = "病名", Location = new Point(12, 15), AutoSize = true }, textBox1, button1, textBox2 });
            AcceptButton = button1;
            ClientSize = new Size(457, 207);
            Text = "病名検索";
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // 検索ごとに新しい ByomeiKensaku（修飾語の一覧と結果を持ち越さない）
            ByomeiInfo bi = new ByomeiKensaku().GetByomei(this, textBox1.Text.Trim(), string.Empty);
            // string.Join treats null slots as empty, and Trim removes the spaces left at the
            // ends, so with only head1 = 2056 set the line reads 接頭語：2056. A name with no match
            // leaves its null fields as bare labels, such as 病名コード：.
            textBox2.Lines = new string[]
            {
                "病名：" + bi.name1,
                "病名コード：" + bi.cd,
                "ICD10：" + bi.icd,
                "接頭語：" + string.Join(" ", bi.head1, bi.head2, bi.head3).Trim(),
                "接尾語：" + string.Join(" ", bi.tail1, bi.tail2, bi.tail3).Trim(),
                "疑い：" + (bi.Doubt ? "あり" : "なし"),
            };
        }
    }
}
