/*
 * Copies or deletes TornetixMaster5.cfg in the config\appl folder of every Bentley product listed
 * under SOFTWARE\Bentley\Installed_Products and its WOW6432Node counterpart. InstallBentley opens
 * each root key that exists and hands it to SearchProgramPath, which walks the subkeys and acts on
 * each product folder it can reach.
 */
using AlneVel.Core.Commons;
using AlneVel.Core.Utils;
using Microsoft.Win32;
using System;
using System.IO;

namespace AlneVel.Core.Service
{
    /// <summary>
    /// 安装安装到Bentley产品中
    /// </summary>
    internal class InstallBentleyService
    {
        /// <summary>
        /// 配置-搜索Bentley产品的安装路径
        /// </summary>
        public static void InstallBentley(bool copyOrDelete, string sourceFilePath)
        {
            // A missing root key comes back as null and is skipped, so on a machine without
            // Bentley products this does nothing.
            using (RegistryKey rkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Bentley\Installed_Products"))
            {
                if (rkey != null)
                {
                    SearchProgramPath(rkey, @"ApplicationPath", copyOrDelete, sourceFilePath);
                }
            }

            using (RegistryKey rkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Bentley\Installed_Products"))
            {
                if (rkey != null)
                {
                    SearchProgramPath(rkey, @"DisplayIcon", copyOrDelete, sourceFilePath);
                }
            }

        }

        /// <summary>
        /// 遍历获取安装目录
        /// </summary>
        /// <param name="Reg"></param>
        /// <param name="softExeRegName"></param>
        /// <returns></returns>
        private static void SearchProgramPath(RegistryKey Reg, string softExeRegName, bool CopyOrDelete, string sourceFilePath)
        {
            //获取指定注册表路径下面的所有子目录名称
            string[] subKeyNames = Reg.GetSubKeyNames();
            //遍历所有子目录
            foreach (string subKeyName in subKeyNames)
            {
                //打开该子目录
                RegistryKey subReg = Reg.OpenSubKey(subKeyName);
                // Each product subkey must carry a ProgramPath value; subkeys without one are
                // skipped.
                Object ApplicationPath = subReg.GetValue("ProgramPath");
                subReg.Close();
                if(ApplicationPath == null)
                {
                    continue;
                }
                // The path is joined without a separator, so ProgramPath is expected to end with a
                // backslash: C:\Bentley\MicroStation\ gives C:\Bentley\MicroStation\config\appl.
                var toFolderPath = string.Format("{0}config\\appl", ApplicationPath);
                if (!Directory.Exists(toFolderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(toFolderPath);
                    }
                    catch (Exception)
                    {
                    }
                }
                // Checked again because a failed create is swallowed; in that case the product is
                // skipped.
                if (!Directory.Exists(toFolderPath))
                {
                    continue;
                }
                var targetFilePath = Path.Combine(toFolderPath, "TornetixMaster5.cfg");
                // Copy overwrites an existing file. Errors on copy or delete are ignored, so one
                // product's failure does not stop the rest. On delete, the source path is not
                // used.
                if (CopyOrDelete)
                {
                    try
                    {
                        File.Copy(sourceFilePath, targetFilePath, true);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    try
                    {
                        File.Delete(targetFilePath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }



    }
}
