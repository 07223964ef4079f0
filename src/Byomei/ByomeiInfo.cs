/*
 * A struct of public fields holding one lookup result. Any string field the lookup leaves unset
 * keeps its default of null, and Doubt defaults to false.
 */
namespace MedicalUse.Byomei
{
    /// <summary>
    /// GetByomei の結果。head1..3 は接頭語、tail1..3 は接尾語のコード、末尾 n はその表記。
    /// </summary>
    public struct ByomeiInfo
    {
        public bool Doubt;
        public string cd;
        public string icd;
        public string name;
        public string name1;
        public string name2;
        public string head1, head2, head3;
        public string head1n, head2n, head3n;
        public string tail1, tail2, tail3;
        public string tail1n, tail2n, tail3n;
    }
}
