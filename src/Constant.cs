/*
 * Holds static registration strings; the static constructor fills registerUsername and
 * registerPassword from RegistrationStrings before any field of Constant is first read.
 */
namespace net.zaltaro.common.ui
{
    class Constant
    {
        /** 注册用户名 */
        public static string registerUsername;

        /** 注册密码 */
        public static string registerPassword;

        public static string reg_username;

        public static string reg_password;

        static Constant()
        {
            // Both calls run once per application domain, the first time Constant is used.
            registerUsername = RegistrationStrings.GetString(482506161, 1085704837, 1706804948);
            registerPassword = RegistrationStrings.GetString(464843890, 1085704857, 1706804934);
        }
    }
}
