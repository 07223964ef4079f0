/*
 * Adds nothing to formViewBase except the window caption 編集.
 */
namespace MedicalUse.UForm
{
    /// <summary>
    /// FormDataGrid3 の追加登録（種類 2）
    /// </summary>
    public class FormSEdit : SysKobo.Forms.formViewBase
    {
        public FormSEdit()
        {
            Text = "編集";
        }
    }
}
