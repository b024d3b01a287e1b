/*
 * Reports on the local disks, picks one for storage, and builds fixed folder paths.
 * FetchGoodDriver scans DriveInfo.GetDrives through an ordered list of preferences and returns a
 * root name such as "E:\". When the scan throws or yields nothing, it falls back to "D:\". Each
 * path property is recomputed on every read, either from environment variables or from a fixed C:\
 * root. Several properties combine others, so changing one base property moves every path built
 * from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneVel.Core.Log;

namespace AlneVel.Core.Utils
{
    /// <summary>
    /// 系统磁盘信息
    /// </summary>

    public class DriverUtil
    {

        //1024Byte=1K（千字节）
        //1024K=1M（兆字节）
        //1024M=1G（吉字节）

        public const long SIZE_GB = 1024 * 1024 * 1024;

        /// <summary>
        /// SIZE_GB is 1,073,741,824 bytes, so this constant is 53,687,091,200 bytes. The product is
        /// computed in long because SIZE_GB is long.
        /// </summary>
        public const long G50_SIZE_GB = 50 * SIZE_GB;

        public const long G100_SIZE_GB = 100 * SIZE_GB;


        /// <summary>
        /// 获取驱动器信息
        /// </summary>
        public static void GetAllDriveInfo()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();

            foreach (DriveInfo drive in drives)
            {
                Console.Write(drive.Name + "---" + drive.DriveType.ToString());
                if (drive.IsReady)
                {
                    // Total size prints in raw bytes, but free space prints in whole gigabytes by
                    // integer division, so 171,798,691,840 free bytes print as 160. No newline is
                    // written, so all drives run together on one line.
                    Console.Write(",容量：" + drive.TotalSize.ToString() + "，可用空间大小：" + (drive.TotalFreeSpace / SIZE_GB));
                }
                else
                {
                    Console.Write("没有就绪");
                }
            }
        }

        public static List<DriveInfo> GetReadyDriver()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            return drives.Where(c => c.IsReady).ToList();
        }

        public static string FetchGoodDriver()
        {
            string goodDriver = null;
            try
            {
                // Holds the drive letter and colon, such as "C:". The first two passes exclude any
                // drive whose name contains it. If the variable is unset, Contains receives null
                // and throws, and the catch below returns "D:\".
                string systemdriver = Environment.GetEnvironmentVariable("systemdrive");
                DriveInfo[] drives = DriveInfo.GetDrives();
                // The order of preference is: a non-system fixed drive with more than 100 GB free,
                // then the same with more than 50 GB, then any fixed drive including the system
                // drive with more than 100 GB, then more than 50 GB. Each pass takes the first
                // match in GetDrives order, not the one with the most space.
                var driver = drives.FirstOrDefault(c => c.IsReady && c.DriveType == DriveType.Fixed && !c.Name.Contains(systemdriver) && c.TotalFreeSpace > G100_SIZE_GB);
                if (driver == null)
                {
                    driver = drives.FirstOrDefault(c => c.IsReady && c.DriveType == DriveType.Fixed && !c.Name.Contains(systemdriver) && c.TotalFreeSpace > G50_SIZE_GB);
                }
                if (driver == null)
                {
                    driver = drives.FirstOrDefault(c => c.IsReady && c.DriveType == DriveType.Fixed && c.TotalFreeSpace > G100_SIZE_GB);
                }
                if (driver == null)
                {
                    driver = drives.FirstOrDefault(c => c.IsReady && c.DriveType == DriveType.Fixed && c.TotalFreeSpace > G50_SIZE_GB);
                }
                // As a last resort, the loop picks the ready fixed drive with the most free space.
                // The strict comparison against a start of 0 means a drive with zero free bytes is
                // never chosen, and a tie keeps the earlier drive.
                if (driver == null)
                {
                    long size = 0;
                    DriveInfo dri = null;
                    foreach (DriveInfo c in drives)
                    {
                        if (c.IsReady && c.DriveType == DriveType.Fixed)
                        {
                            if (c.TotalFreeSpace > size)
                            {
                                dri = c; size = c.TotalFreeSpace;
                            }
                        }
                    }
                    if (dri != null)
                    {
                        driver = dri;
                    }
                }
                // If no pass found a drive, driver is still null here. Reading Name then throws,
                // and the catch supplies "D:\".
                goodDriver = driver.Name;
            }
            catch (Exception e)
            {
                LogService.LogDay(e.Message, e.StackTrace);
                goodDriver = "D:\\";
            }
            if (string.IsNullOrEmpty(goodDriver))
            {
                goodDriver = "D:\\";
            }
            return goodDriver;
        }

        public static string SystemDriver
        {
            get
            {
                // The variable is read fresh on every access and is null when unset.
                string cmd = Environment.GetEnvironmentVariable("systemdrive");
                return cmd;
            }
        }

        public static string SystemDriver_Tornetix_LogA
        {
            get
            {
                // The added backslash matters. Path.Combine of "C:" and a folder gives the
                // drive-relative "C:folder", while "C:\" gives a path rooted at the system drive.
                string cmd = Path.Combine(SystemDriver + "\\", "TornetixMasterLogs", "LogA");
                return cmd;
            }
        }

        public static string SystemDriver_Tornetix_LogB
        {
            get
            {
                string cmd = Path.Combine(SystemDriver + "\\", "TornetixMasterLogs", "LogB");
                return cmd;
            }
        }

        public static string PragramDataMicro
        {
            get
            {
                // Fixed to the C: root, independent of both the system drive and ALLUSERSPROFILE.
                // The install folders built from it stay on C: even when the system drive is
                // another letter.
                string cmd = @"C:\";
                return cmd;
            }
        }

        public static string PragramData
        {
            get
            {
                // Shared all-users data folder, taken from ALLUSERSPROFILE. The add-in and plugin
                // folders below are built on it and are null-based if the variable is unset.
                string cmd = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
                return cmd;
            }
        }

        public static string PragramData_TornetixMaster
        {
            get
            {
                string cmd = Path.Combine(PragramDataMicro, "TornetixMaster5");
                return cmd;
            }
        }

        public static string PragramData_TornetixMaster_Cache
        {
            get
            {
                string cmd = Path.Combine(PragramDataMicro, "TornetixMaster5", "Cache");
                return cmd;
            }
        }

        public static string ProgramData_Addins_Revit
        {
            get
            {
                string cmd = Path.Combine(PragramData, "Autodesk", "Revit", "Addins");
                return cmd;
            }
        }

        public static string ProgramData_NwPlugins_Navisworks
        {
            get
            {
                // Returns the shared folder itself, with no subfolder added.
                string cmd = PragramData;
                return cmd;
            }
        }

        public static string ProgramData_Bentley_MicroStation
        {
            get
            {
                string cmd = Path.Combine(PragramData, "Bentley");
                return cmd;
            }
        }

        public static string PragramData_TornetixMaster_BimEngineRevit
        {
            get
            {
                // Resolves to C:\TornetixMaster5\TornetixMaster.BimEngine.Revit.
                string cmd = Path.Combine(PragramData_TornetixMaster, "TornetixMaster.BimEngine.Revit");
                return cmd;
            }
        }

        public static string PragramData_TornetixMaster_BimEngineDwg
        {
            get
            {
                // Sits beside the previous engine folder under the same C:\ install root. The CLI,
                // Logs and Fonts properties below are all built from this one.
                string cmd = Path.Combine(PragramData_TornetixMaster, "TornetixMaster.ForgeEngine.Dwg");
                return cmd;
            }
        }

        public static string PragramData_TornetixMaster_BimEngineDwg_CLI
        {
            get
            {
                string cmd = Path.Combine(PragramData_TornetixMaster_BimEngineDwg, "CLI");
                return cmd;
            }
        }

        public static string PragramData_TornetixMaster_BimEngineDwg_Logs
        {
            get
            {
                string cmd = Path.Combine(PragramData_TornetixMaster_BimEngineDwg, "Logs");
                return cmd;
            }
        }

        public static string PragramData_TornetixMaster_BimEngineDwg_CLI_Fonts
        {
            get
            {
                // Four levels deep: install root, engine folder, CLI, then Fonts.
                string cmd = Path.Combine(PragramData_TornetixMaster_BimEngineDwg_CLI, "Fonts");
                return cmd;
            }
        }


    }

}
