/*
 * Adds nothing to formViewBase except the window caption 患者.
 */
namespace MedicalUse.UForm
{
    /// <summary>
    /// FormDataGrid3 の追加登録（種類 1）
    /// </summary>
    public class FormKanjya : SysKobo.Forms.formViewBase
    {
        public FormKanjya()
        {
            Text = "患者";
        }
    }
}
