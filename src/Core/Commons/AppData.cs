/*
 * Holds process-wide installer state in static members: install and target paths, install and
 * uninstall flags, the launch argument and a check-process record that is created on first read,
 * all readable and writable from anywhere in the program.
 */
using AlneVel.Core.Model;
using System;
using System.Web;

namespace AlneVel.Core.Commons
{
    public class AppData
    {
        public static string installPath = "";
        public static string targetAppPath = "";
        public static bool isInstall = true;
        public static bool isUninstall = false;
        private static CheckProcessEntity checkProcessData;
        /** 程序起始工作目录 */
        public static string ProgramWorkFilePath { get; set; }

        /** 启动参数 */
        public static string Callby { get; set; }

        /// <summary>
        /// This is a prefix match, so both "-uninstall" and "-uninstallnow" make it true; a null
        /// Callby gives false.
        /// </summary>
        public static bool IsCallbyUninstall
        {
            get
            {
                return Callby != null && Callby.StartsWith(ConstantDefine.启动参数_卸载);
            }
        }

        /// <summary>
        /// This is an exact match: only "-uninstallnow" qualifies, and a null Callby simply
        /// compares unequal.
        /// </summary>
        public static bool IsCallbyUninstallNow
        {
            get
            {
                return ConstantDefine.启动参数_卸载立即 == Callby;
            }
        }

        public static string AgreementLicenseUrl
        {
            get
            {
                return @"https://portal.vendor.example/cloud/agreement";
            }
        }

        public static string XiazaiUrl
        {
            get
            {
                return @"http://www.vendor.example/xiazai.html";
            }
        }

        public static CheckProcessEntity CheckProcessData
        {
            set { checkProcessData = value; }
            get
            {
                // The entity is created on first read, so callers never get null; assigning null
                // through the setter makes the next read build a fresh empty entity.
                if (checkProcessData == null)
                {
                    checkProcessData = new CheckProcessEntity();
                }
                return checkProcessData;
            }
        }

        public static bool IsReadyForInstall
        {
            get;
            set;
        }

    }
}
