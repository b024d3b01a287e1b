/*
 * Gathers the string, character and number constants shared across the installer: separators,
 * boolean and result codes, file suffixes, launch arguments for uninstalling and a config file
 * name.
 */
namespace AlneVel.Core.Commons
{
    /// <summary>
    /// 一个程序内，使用的常量的定义类
    /// </summary>
    public class ConstantDefine
    {
        /// <summary>
        /// SEP_0 and SEP_1 hold the same comma, one as a char and one as a string; changing one
        /// without the other makes the two disagree.
        /// </summary>
        public const char SEP_0 = ',';
        public const string SEP_1 = ",";//替换格式的分割
        public const string SEP_2 = "_";//key 节点分隔 
        public const string SEP_3 = "\\";//路径

        public const string SuccesseCode_Yes = "0";//成功
        /// <summary>
        /// Boolean_No is "2", not "0", so a value of "0" matches neither Boolean_Yes nor
        /// Boolean_No.
        /// </summary>
        public const string Boolean_Yes = "1";//布尔，是，一般要对SuccesseCode一致
        public const string Boolean_No = "2";

        public const string Boolean_True = "True";//布尔，是，一般要对SuccesseCode一致

        public const int DAY_OF_WEEK_FROM = 1;
        public const int DAY_OF_WEEK_TO = 7;
        public const int USER_ID_BASE = 1000;
        public const int 安装目录字符串最大长度 = 16;

        public const string SESSION_ADMIN_USER_KEY = "SESSION_ADMIN_USER_KEY";
        public const string SESSION_KEY_MAIN = "__session_key_main__";

        public const string SPE_1 = "_";
        public const string SPE_2 = "[";
        public const string SPE_3 = "]";
        public const string SPE_4 = "-";
        public const string SPE_5 = "/";

        public const string FORM_PERSION_KEY_PRE = "person[";
        public const string FORM_KEY_PRE = "_DTA_";

        public const string SESSION_LOCAL_VALUE_zh = "zh";
        public const string SESSION_LOCAL_VALUE_en = "en";


        //文件格式相关的
        public const string FILE_EXT_XML = ".xml";
        public const string FILE_FORMAT_XML = ".xml";


        /** 结果枚举 */
        public const string ResultCode_ok = "ok";
        /// <summary>
        /// ResultEntity writes these same codes as literals ("200", "ok", "102", "103", "error",
        /// "net error", "request fail") rather than through these constants, so a change here must
        /// be mirrored there.
        /// </summary>
        public const string ResultCode_200_ok = "200";
        public const string ResultCode_102 = "102";
        public const string ResultCode_103 = "103";
        public const string ResultCode_error = "error";
        public const string ResultCode_net_error = "net error";
        public const string ResultMessage_net_error = "网络异常，请求失败";
        public const string ResultCode_requst_fail = "request fail";
        public const string ResultMessage_request_fail = "请求失败";

        public const string 文件后缀_svf = ".svf";
        public const string 文件后缀_f2d = ".f2d";
        public const string 文件后缀_zip = ".zip";

        /** tornetix 系统用的缓存文件后缀名 */
        public const string Bdip系统缓存_后缀名 = ".cache";

        /// <summary>
        /// "-uninstall" is a prefix of "-uninstallnow", so AppData.IsCallbyUninstall is true for
        /// both, while IsCallbyUninstallNow matches only the longer one.
        /// </summary>
        public const string 启动参数_卸载 = "-uninstall";
        public const string 启动参数_卸载立即 = "-uninstallnow";

        /** bentley 配置文件的名称 */
        public const string BentleyCfgFileStr = "TornetixMaster5.cfg";

    }
}
