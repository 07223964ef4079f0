namespace MedicalUse.spd
{
    /// <summary>
    /// SPD 再発行管理
    /// </summary>
    public class SpdForm1 : SysKobo.Forms.formViewBase
    {
    }
}
