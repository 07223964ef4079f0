// 製造元の UseApp ライブラリの代わり（stand-in）：ログインした利用者と患者の情報。
namespace UseApp.information
{
    public static class Public
    {
        public static string ps_user_id = string.Empty;
        public static string ps_user_pass = string.Empty;
        public static string ps_department = string.Empty;
        public static string ps_professioncode = string.Empty;
        public static string ps_patientno = string.Empty;
    }
}
