using AlneVel.Helpers.Languages;

namespace AlneVel.Core.Commons
{
    /// <summary>
    /// 安装的相关的定义
    /// 一个程序内，关于名称描述，程序名称等
    /// </summary>
    public class InstallInfoDefine
    {
        /// <summary>
        /// 公司名称
        /// </summary>
        public static string CompanyName = "Example Vendor Ltd.";

        /// <summary>
        /// 公司网站的url
        /// </summary>
        public static string CompanyUrl = "http://www.vendor.example";

        /// <summary>
        /// 一级菜单，起的名称（运行是启动//tornetix2start）
        /// </summary>
        public static string lnkNameOne = MultiLanguage.GetDefaultLanguageString("appName");

        /// <summary>
        /// 一级菜单，显示的名称
        /// </summary>
        public static string menuNameOne = MultiLanguage.GetDefaultLanguageString("appName");

        /// <summary>
        /// 二级菜单，起的名称
        /// </summary>
        public static string lnkNameTwo = MultiLanguage.GetDefaultLanguageString("appName");

        /// <summary>
        /// 二级菜单，显示的名称
        /// </summary>
        public static string menuNameTwo = MultiLanguage.GetDefaultLanguageString("appName");

        /// <summary>
        /// 自定义协议，名称
        /// </summary>
        public static string 自定义协议_子项_TornetixMaster = "TornetixMaster5";

        /// <summary>
        /// 自定义协议，属性
        /// </summary>
        public static string 自定义协议_属性_TORNETIXMaster = "TornetixMaster5";

        /// <summary>
        /// URL协议，属性
        /// </summary>
        public static string 自定义协议_URLProtocol_TORNETIXMaster = "TornetixMaster5";

        /// <summary>
        /// 安装包，一代版本名称
        /// </summary>
        public static string 安装程序版本_一代 = "";

        /// <summary>
        /// 安装包，二代版本名称
        /// </summary>
        public static string 安装程序版本_二代 = "2";
    }

}
