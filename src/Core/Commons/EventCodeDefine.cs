namespace AlneVel.Core.Commons
{
    /// <summary>
    /// 一个程序内部现有的事件
    /// </summary>
    public class EventCodeDefine
    {
        /** 安装前检测 */

        /// <summary>
        /// 安装前检测 事件的前缀
        /// </summary>
        public const string 安装前检测_前缀 = "install_check_";

        /// <summary>
        /// 安装前检测，开始检测
        /// </summary>
        public const string 安装前检测_开始 = "install_check_start";

        /// <summary>
        /// 安装前检测，进行中
        /// </summary>
        public const string 安装前检测_进行中 = "install_check_doing";

        /// <summary>
        /// 安装前检测，完成
        /// </summary>
        public const string 安装前检测_完成 = "install_check_done";

        /// <summary>
        /// 安装前检测，检测成功
        /// </summary>
        public const string 安装前检测_成功 = "install_check_success";

        /// <summary>
        /// 安装前检测，检测失败
        /// </summary>
        public const string 安装前检测_失败 = "install_check_fail";

        /** 安装过程 */

        /// <summary>
        /// 安装过程 事件的前缀
        /// </summary>
        public const string 安装进程_前缀 = "install_process_";

        /// <summary>
        /// 安装进程，开始
        /// </summary>
        public const string 安装进程_开始 = "install_process_start";

        /// <summary>
        /// 安装进程，进行中
        /// </summary>
        public const string 安装进程_进行中 = "install_process_doing";

        /// <summary>
        /// 安装进程，完成
        /// </summary>
        public const string 安装进程_完成 = "install_process_done";

        /// <summary>
        /// 安装进程，成功
        /// </summary>
        public const string 安装进程_成功 = "install_process_success";

        /// <summary>
        /// 安装进程，失败
        /// </summary>
        public const string 安装进程_失败 = "install_process_fail";

        /** 卸载过程 */

        /// <summary>
        /// 卸载过程 事件的前缀
        /// </summary>
        public const string 卸载进程_前缀 = "uninstall_process_";

        /// <summary>
        /// 卸载进程，开始
        /// </summary>
        public const string 卸载进程_开始 = "uninstall_process_start";

        /// <summary>
        /// 卸载进程，进行中
        /// </summary>
        public const string 卸载进程_进行中 = "uninstall_process_doing";

        /// <summary>
        /// 卸载进程，完成
        /// </summary>
        public const string 卸载进程_完成 = "uninstall_process_done";

        /// <summary>
        /// 卸载进程，成功
        /// </summary>
        public const string 卸载进程_成功 = "uninstall_process_success";

        /// <summary>
        /// 卸载进程，失败
        /// </summary>
        public const string 卸载进程_失败 = "uninstall_process_fail";

    }
}
