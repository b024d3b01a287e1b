/*
 * Maps the installer's package layout to file-system paths and tracks a copy run.
 * InstallPathEntity derives every source path from BasePath on each read, so changing BasePath
 * moves them all. The ProgramData targets come from DriverUtil, while the application target, exe
 * and uninstaller paths come from the settable TargetPath_Application_TornetixMaster. ModelData
 * carries one InstallPathEntity together with file counts, progress percentages, and lists of
 * copied and failed files that are created on first use.
 */
using AlneVel.Core.Commons;
using AlneVel.Core.Log;
using AlneVel.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;


namespace AlneVel.Core.Model
{
    public class InstallPathEntity
    {
        /**
         *  安装包结构，对安装包的解压，对文件夹的定义 
         */

        /** 安装包解压后的路径 */
        public string BasePath { get; set; }

        /** 安装包自压缩文件路径 */
        public string SourceBaseFile
        {
            get
            {
                // The package archive "Source.zip" sits directly under BasePath, beside the
                // "Source" folder that the getter below returns.
                return StringUtil.Combine2(BasePath, "Source.zip", ConstantDefine.SEP_3);
            }
        }

        /** 安装包解压后的文件路径 */
        public string SourceBasePath
        {
            get
            {
                return StringUtil.Combine2(BasePath, "Source", ConstantDefine.SEP_3);
            }
        }


        /** 安装包解压后的文件路径  application */
        public string InstallPath_Source_Application_TornetixMaster
        {
            get
            {
                // Application files sit two levels below the unpacked root, e.g.
                // "D:\pkg\Source\Application\TornetixMaster5".
                return StringUtil.Combine2(StringUtil.Combine2(SourceBasePath, "Application", ConstantDefine.SEP_3), "TornetixMaster5", ConstantDefine.SEP_3);
            }
        }

        /** 安装包解压后的文件路径  ProgramData addins */
        public string InstallPath_Source_ProgramData_Addins_Revit
        {
            get
            {
                // Revit add-in sources share the "ProgramData_TORNETIX5" folder with the
                // Navisworks, shared-data and MicroStation sources; renaming it means changing all
                // four getters.
                return StringUtil.Combine2(StringUtil.Combine2(SourceBasePath, "ProgramData_TORNETIX5", ConstantDefine.SEP_3), "Addins", ConstantDefine.SEP_3);
            }
        }

        /** 安装包解压后的文件路径  ProgramData TORNETIXMaster */
        public string InstallPath_Source_ProgramData_TornetixMaster
        {
            get
            {
                return StringUtil.Combine2(StringUtil.Combine2(SourceBasePath, "ProgramData_TORNETIX5", ConstantDefine.SEP_3), "TornetixMaster5", ConstantDefine.SEP_3);
            }
        }

        /** 安装包解压后的文件路径  ProgramData nwPlugins */
        public string InstallPath_Source_ProgramData_NwPlugins_Navisworks
        {
            get
            {
                return StringUtil.Combine2(StringUtil.Combine2(SourceBasePath, "ProgramData_TORNETIX5", ConstantDefine.SEP_3), "NwPlugins", ConstantDefine.SEP_3);
            }
        }

        /** 安装包解压后的文件路径  ProgramData Bentley 配置文件 */
        public string InstallPath_Source_ProgramData_Bentley_MicroStation
        {
            get
            {
                // Unlike its siblings, this returns a file:
                // ...\ProgramData_TORNETIX5\Bentley\TornetixMaster5.cfg. The name repeats
                // ConstantDefine.BentleyCfgFileStr as a literal, so keep the two equal.
                return StringUtil.Combine2(
                    StringUtil.Combine2(
                    StringUtil.Combine2(SourceBasePath, "ProgramData_TORNETIX5", ConstantDefine.SEP_3),
                        "Bentley", ConstantDefine.SEP_3),
                    "TornetixMaster5.cfg"
                    , ConstantDefine.SEP_3
                    );
            }
        }


        /** 目标安装目录  Application TornetixMaster */
        public string TargetPath_Application_TornetixMaster { get; set; }

        /** 目标安装目录  ProgramData Addins Revit */
        public string TargetPath_ProgramData_Addins_Revit
        {
            get
            {
                // The four ProgramData targets come from DriverUtil and do not depend on BasePath
                // or on the application target.
                return DriverUtil.ProgramData_Addins_Revit;
            }
        }

        /** 目标安装目录  ProgramData TornetixMaster */
        public string TargetPath_ProgramData_TornetixMaster
        {
            get
            {
                return DriverUtil.PragramData_TornetixMaster;
            }
        }


        /** 目标安装目录  ProgramData nwPlugins Navisworks */
        public string TargetPath_ProgramData_NwPlugins_Navisworks
        {
            get
            {
                return DriverUtil.ProgramData_NwPlugins_Navisworks;
            }
        }


        public string TargetPath_ProgramData_Bentley_MicroStation
        {
            get
            {
                return DriverUtil.ProgramData_Bentley_MicroStation;
            }
        }


        /** 主程序路径  */
        public string TargetPath_Application_TornetixMaster_Exe
        {
            get
            {
                // The application target is null until the caller sets
                // TargetPath_Application_TornetixMaster. The exe, the uninstall folder and the
                // uninstaller exe all derive from that one value, so set it first.
                return StringUtil.Combine2(TargetPath_Application_TornetixMaster, "TornetixMaster5.exe", ConstantDefine.SEP_3);
            }
        }

        /** 安装文件列表路径  */
        public string TargetPath_Application_TornetixMaster_InstallFileList
        {
            get
            {
                // Despite the Application prefix, the file list lives in DriverUtil's cache
                // folder, not under the application target, so it does not depend on
                // TargetPath_Application_TornetixMaster.
                return StringUtil.Combine2(DriverUtil.PragramData_TornetixMaster_Cache, "fileList.conf", ConstantDefine.SEP_3);
            }
        }

        /// <summary>
        /// 卸载程序目录
        /// </summary>
        public string TargetPath_Application_TornetixMaster_UninstallTornetix
        {
            get
            {
                return StringUtil.Combine2(this.TargetPath_Application_TornetixMaster, "uninstallbdip", "\\");
            }
        }

        /// <summary>
        /// 卸载程序路径
        /// </summary>
        public string TargetPath_Application_TornetixMaster_UninstallExe
        {
            get
            {
                return StringUtil.Combine2(this.TargetPath_Application_TornetixMaster_UninstallTornetix, "AlneVel.exe", "\\");
            }
        }
    }





    /// <summary>
    /// A progress record for one copy run. FileCountTotal and FileCountCopySuccess are set by
    /// callers and are separate from SuccessCount and FailCount, which count the lists, so nothing
    /// here keeps them in step.
    /// </summary>
    public class ModelData
        {
            /// <summary>
            /// This is a public field, not a property; nothing here creates it, so it is null until
            /// assigned.
            /// </summary>
            public InstallPathEntity InstallPathEntityItem;

            /** 文件总数 */
            public int FileCountTotal { get; set; }

            /** 复制的文件总数 */
            public int FileCountCopySuccess { get; set; }

            /// <summary>
            /// 前一个复制百分比
            /// </summary>
            public int PercentPre { get; set; }
            /// <summary>
            /// 复制百分比
            /// </summary>
            public int Percent { get; set; }

            /// <summary>
            /// These are the backing lists behind the lazy properties. Reading SucessList or
            /// FailList creates an empty list, and assigning null through a setter makes the next
            /// read create a fresh one.
            /// </summary>
            private List<string> sucessList;
            private List<string> failList;

            /** 复制成功的文件 */
            public List<string> SucessList
            {
                get
                {
                    if (sucessList == null)
                    {
                        sucessList = new List<string>();
                    }
                    return sucessList;
                }
                set { sucessList = value; }
            }

            /** 复制失败的文件 */
            public List<string> FailList
            {
                get
                {
                    if (failList == null)
                    {
                        failList = new List<string>();
                    }
                    return failList;
                }
                set { failList = value; }
            }

            /// <summary>
            /// Returns this so that calls chain; for example, AppendSuccess(a).AppendFail(b) adds
            /// one entry to each list.
            /// </summary>
            public ModelData AppendSuccess(string fileUrl)
            {
                SucessList.Add(fileUrl);
                return this;
            }

            public ModelData AppendFail(string fileUrl)
            {
                FailList.Add(fileUrl);
                return this;
            }

            public int SuccessCount
            {
                get
                {
                    // Reads through the property, so an untouched list counts 0 instead of
                    // throwing.
                    return SucessList.Count;
                }
            }

            public int FailCount
            {
                get
                {
                    return FailList.Count;
                }
            }

            /** 失败列表字符串 */
            public string FailListStr
            {
                get
                {
                    // Reads the field, not the property, so asking for the string never creates
                    // the list; a null list gives an empty string.
                    if (failList == null || failList.Count < 0)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        string str = string.Empty;
                        // Each entry is followed by a comma, so ["a","b"] gives "a,b," with a
                        // trailing comma, and an empty list gives an empty string.
                        foreach (string s in failList) { str += s + ","; }
                        return str;
                    }
                }
            }
        }
}
