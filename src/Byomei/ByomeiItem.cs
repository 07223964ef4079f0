/*
 * Holds one stripped modifier: its position class, code and name.
 */
namespace MedicalUse.Byomei
{
    public class ByomeiItem
    {
        public int ichi;
        public string code;
        public string name;
    }
}
