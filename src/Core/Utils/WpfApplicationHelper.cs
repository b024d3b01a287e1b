using System;

namespace AlneVel.Core.Utils
{
    public class WpfApplicationHelper
    {
        /// <summary>
        /// Folder of the running exe, with no trailing separator.
        /// </summary>
        public static string ApplicationPath
        {
            get { return System.Windows.Forms.Application.StartupPath; }
        }

        public static string ApplicationRunPath
        {
            get { return System.Windows.Forms.Application.ExecutablePath; }
        }

        /// <summary>
        /// 默认安装目录
        /// </summary>
        public static string SystemInstallPath_ProgramFilesX86_TornetixMaster
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\TornetixMaster5"; }
        }
    }
}
