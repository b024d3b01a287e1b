/*
 * Does the installer's work: removing older patch installs, installing the application files and
 * uninstalling them again, with progress sent as events through EventBusService.
 * InstallProcessStart unzips the package and copies its folders to their targets. It then places
 * the Bentley config file, deletes the temporary files, registers the uninstall entry and a custom
 * protocol, creates a shortcut, writes the list of what it made as JSON and runs a licence setup
 * script. UninstallProcessStart finds that JSON through the registered install location and
 * deletes what it lists. Each stage passes along one ModelData object whose Percent rises from 0
 * toward 100.
 */
using AlneVel.Core.Log;
using AlneVel.Core.Model;
using AlneVel.Core.Service;
using AlneVel.Core.Utils;
using AlneVel.Helpers.Languages;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using AppData = AlneVel.Core.Commons.AppData;
using AlneVel.Core.Commons;

namespace AlneVel.Core.Service
{
    public class InstallProcessService : BaseService
    {
        private static InstallProcessService instance;

        /// <summary>
        /// Lazily created shared instance, replaceable through the setter.
        /// </summary>
        public static InstallProcessService Instance
        {
            get
            {
                if (instance == null) instance = new InstallProcessService();
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        public bool Running { get; set; }
        public void Start()
        {
            if (!Running)
            {
                Running = true;

                Running = false;
            }
        }
        public void Stop(bool doCallback = true)
        {
            Running = false;
        }

        public void Restart()
        {
            Stop(false);
            Start();
        }

        #region 安装前置操作
        /// <summary>
        /// 安装前置操作-卸载 TornetixMaster5MirosoftPatch.dll
        /// </summary>
        public ResultEntity BeforeInstall_UninstallOne()
        {
            // The result is OK when there is nothing to remove, meaning no registry entry or no
            // command that ReadIsOk accepts. Otherwise the old uninstaller runs and this thread
            // blocks until it exits.
            ResultEntity result = new ResultEntity();
            TornetixInstallInfoEntity tornetixInstallInfoEntityOne = RegistryKeyUtil.ReadInstallMicroMasterOne();
            if (tornetixInstallInfoEntityOne != null)
            {
                var uninstallStringEntityOne = tornetixInstallInfoEntityOne.UninstallString2Part();
                if (uninstallStringEntityOne.ReadIsOk())
                {
                    try
                    {
                        Process process = Process.Start(uninstallStringEntityOne.ExePath, uninstallStringEntityOne.ExeArgs);
                        // If Process.Start gives no process, the result is left as created and is
                        // not marked OK.
                        if (process != null)
                        {
                            process.WaitForExit();
                            process.Dispose();
                            result.LetIsOk(true);
                        }
                    }
                    catch (Exception msg)
                    {
                        // Any exception while starting or waiting is logged and turns the result
                        // into a failure.
                        LogService.PageLog(msg.Message);
                        result.LetRequestFail();
                    }
                }
                else
                {
                    result.LetIsOk(true);
                }
            }
            else
            {
                result.LetIsOk(true);
            }
            return result;
        }

        /// <summary>
        /// 安装前置操作-卸载 TornetixMaster5MirosoftPatch2017/TornetixMaster5MirosoftPatch2018.dll
        /// </summary>
        public ResultEntity BeforeInstall_UninstallTwo()
        {
            // Follows the same flow as BeforeInstall_UninstallOne with two differences. The
            // uninstaller must exist on disk, and only ArgumentException is caught, so other
            // exceptions reach the caller.
            ResultEntity result = new ResultEntity();
            TornetixInstallInfoEntity tornetixInstallInfoEntityTwo = RegistryKeyUtil.ReadInstallMicroMasterTwo();
            if (tornetixInstallInfoEntityTwo != null)
            {
                var uninstallStringEntityTwo = tornetixInstallInfoEntityTwo.UninstallString2Part();
                if (uninstallStringEntityTwo.ReadIsOk())
                {
                    try
                    {
                        if (File.Exists(uninstallStringEntityTwo.ExePath))
                        {
                            Process process = Process.Start(uninstallStringEntityTwo.ExePath, uninstallStringEntityTwo.ExeArgs);
                            if (process != null)
                            {
                                process.WaitForExit();
                                process.Dispose();
                                result.LetIsOk(true);
                            }
                        }
                        else
                        {
                            // The entry points to an uninstaller that is not on disk, so the
                            // leftover registry information is cleared instead and the step still
                            // counts as OK.
                            RegistryKeyUtil.CleanInstallRetistInfoAll();
                            result.LetIsOk(true);
                        }
                    }
                    catch (ArgumentException msg)
                    {
                        LogService.PageLog(msg.Message);
                        result.LetRequestFail();
                    }
                }
                else
                {
                    result.LetIsOk(true);
                }
            }
            else
            {
                result.LetIsOk(true);
            }
            return result;
        }
        #endregion

        #region 安装本程序的核心功能程序

        /// <summary>
        /// 开始安装
        /// </summary>
        public ResultEntity InstallProcessStart(string sourceBasePath, string targetAppPath,string isUpdate)
        {
            // Progress budget in percent: 10 for the start, 10 for unzip, 70 for copying, then 2,
            // 3, 2, 2 and 1 for the closing stages, 100 in all. isUpdate is compared with the
            // exact string "true"; any other value, including "True", gives a full install.
            // Success and failure are reported only as events, and the returned result is the
            // fresh ResultEntity.
            ResultEntity result = new ResultEntity();
            ModelData modelData = new ModelData();
            modelData.PercentPre = 0;
            modelData.Percent = 0;
            try
            {
                InstallPathEntity installPathEntity = new InstallPathEntity()
                {
                    BasePath = sourceBasePath,
                    /*
                     * 如果是无法选择路径的自定义安装，那它的路径生成逻辑与进度条运行时间（顺序）有关联
                     * 所以，在加载完毕时就生成路径
                     * 但是，目标路径在用户选择路径后，需要生成路径
                     * (非用户自定义路径不会重置目标路径)
                     */
                    TargetPath_Application_TornetixMaster = targetAppPath
                };
                modelData.InstallPathEntityItem = installPathEntity;

                var percentPre1 = 10;
                var percentUnZip = 10;
                var percentCopy = 70;
                var percentPre2 = 2;
                var percentPre3 = 3;
                var percentPre4 = 2;
                var percentPre5 = 2;
                var percentPre6 = 1;

                // Collects every copied file and registered key so that UninstallProcessStart can
                // undo exactly these. It is serialized only near the end, after all the stages
                // that add to it.
                InstallfileListEntity installfileListEntity = new InstallfileListEntity();
                installfileListEntity.InstallPath = targetAppPath;

                EventBusService.Instance.OnClickMouseInvoke("install_process_start", modelData, null, null);
                modelData.PercentPre += percentPre1;
                modelData.Percent += percentPre1;
                EventBusService.Instance.OnClickMouseInvoke("install_process_doing", modelData, null, null);

                // 解压文件包
                ZipHelper.UnZip(installPathEntity.SourceBaseFile, installPathEntity.SourceBasePath, true, "gb2312");
                modelData.PercentPre += percentUnZip;
                modelData.Percent += percentUnZip;
                EventBusService.Instance.OnClickMouseInvoke("install_process_doing", modelData, null, null);
                // 获取待复制的文件列表
                List<FileInfo> sourceFileList_Program = new List<FileInfo>();
                List<FileInfo> sourceFileList_Revit = new List<FileInfo>();
                List<FileInfo> sourceFileList_Navisworks = new List<FileInfo>();
                List<FileInfo> sourceFileList_ProgramData_TornetixMaster = new List<FileInfo>();
                List<FileInfo> sourceFileList_OPM = new List<FileInfo>();
                var sourceFileList_TornetixMaster_Program_Data_Location = installPathEntity.InstallPath_Source_Application_TornetixMaster;
                var sourceFileList_TornetixMaster_Revit_Data_Location = installPathEntity.InstallPath_Source_ProgramData_Addins_Revit;
                var sourceFileList_TornetixMaster_Navisworks_Data_Location = installPathEntity.InstallPath_Source_ProgramData_NwPlugins_Navisworks;
                var sourceFileList_TornetixMaster_ProgramData_TornetixMaster_Data_Location = installPathEntity.InstallPath_Source_ProgramData_TornetixMaster;
                var sourceFileList_OPM_Data_Location = installPathEntity.InstallPath_Source_ProgramData_Bentley_MicroStation;

                // Each source folder fills its own list, so each list is later copied with its own
                // source root for the path mapping in CopyFileList.
                FileAccessHelper.FindAllSubFile(sourceFileList_TornetixMaster_Program_Data_Location, sourceFileList_Program, true);
                FileAccessHelper.FindAllSubFile(sourceFileList_TornetixMaster_Revit_Data_Location, sourceFileList_Revit, true);
                FileAccessHelper.FindAllSubFile(sourceFileList_TornetixMaster_Navisworks_Data_Location, sourceFileList_Navisworks, true);
                // On update the ProgramData files are not copied, so they are not counted either.
                if (!"true".Equals(isUpdate)) FileAccessHelper.FindAllSubFile(sourceFileList_TornetixMaster_ProgramData_TornetixMaster_Data_Location, sourceFileList_ProgramData_TornetixMaster, true);
                // The total counts only the lists that will be copied, so the copy stage reaches
                // its full 70 exactly when every counted file is copied.
                var fileCountTotal = sourceFileList_Program.Count +
                    sourceFileList_Revit.Count +
                    sourceFileList_Navisworks.Count +
                    sourceFileList_ProgramData_TornetixMaster.Count +
                    sourceFileList_OPM.Count;

                var percentCalculator = fileCountTotal == 0 ? 0 : percentCopy / fileCountTotal;
                var targetAppPath_Program = installPathEntity.TargetPath_Application_TornetixMaster;
                var targetAppPath_Revit = installPathEntity.TargetPath_ProgramData_Addins_Revit;
                var targetAppPath_Navisworks = installPathEntity.TargetPath_ProgramData_NwPlugins_Navisworks;
                var targetAppPath_TornetixMaster = installPathEntity.TargetPath_ProgramData_TornetixMaster;

                // FileCountTotal must be set before CopyFileList runs, because it divides by it.
                // PercentPre stays at 20 through all the copy calls, and each call returns the
                // same ModelData it was given.
                modelData.FileCountTotal = fileCountTotal;
                modelData = CopyFileList(
                    sourceFileList_Program, sourceFileList_TornetixMaster_Program_Data_Location, targetAppPath_Program,
                    modelData, percentCopy, installfileListEntity);
                modelData = CopyFileList(
                    sourceFileList_Revit, sourceFileList_TornetixMaster_Revit_Data_Location, targetAppPath_Revit,
                    modelData, percentCopy, installfileListEntity);
                modelData = CopyFileList(
                    sourceFileList_Navisworks, sourceFileList_TornetixMaster_Navisworks_Data_Location, targetAppPath_Navisworks,
                    modelData, percentCopy, installfileListEntity);
                // On update the ProgramData TornetixMaster folder is left as it is.
                if (!"true".Equals(isUpdate))
                {
                    modelData = CopyFileList(
                    sourceFileList_ProgramData_TornetixMaster, sourceFileList_TornetixMaster_ProgramData_TornetixMaster_Data_Location, targetAppPath_TornetixMaster,
                    modelData, percentCopy, installfileListEntity);
                }

                // Places TornetixMaster5.cfg in the config\appl folder of each Bentley product
                // found in the registry.
                InstallBentleyService.InstallBentley(true, sourceFileList_OPM_Data_Location);

                // 删除解压后的文件包
                FileAccessHelper.DeleteFile(installPathEntity.SourceBaseFile);
                // From here PercentPre grows only by the small stages, while Percent continues
                // from where the copy left it. With all files copied, Percent goes 90, 92, 95, 97,
                // 99, 100.
                modelData.PercentPre += percentPre2;
                modelData.Percent += percentPre2;
                EventBusService.Instance.OnClickMouseInvoke("install_process_doing", modelData, null, null);

                // 删除解压缩的临时文件包目录
                FileAccessHelper.DeleteDirectory(installPathEntity.SourceBasePath);
                modelData.PercentPre += percentPre3;
                modelData.Percent += percentPre3;
                EventBusService.Instance.OnClickMouseInvoke("install_process_doing", modelData, null, null);

                // 注册在注册表中
                TornetixInstallInfoEntity tornetixInstallInfoEntity = new TornetixInstallInfoEntity()
                {
                    RegistryKeyNodeName = InstallInfoDefine.menuNameTwo,
                    DisplayName = InstallInfoDefine.menuNameTwo,
                    DisplayVersion = Properties.Settings.Default.AppVersion,
                    HelpLink = InstallInfoDefine.CompanyUrl,
                    InstallLocation = installPathEntity.TargetPath_Application_TornetixMaster,
                    UninstallExePath = installPathEntity.TargetPath_Application_TornetixMaster_UninstallExe,
                    InstallerVersion = InstallInfoDefine.安装程序版本_二代
                };
                // The node name is added to RegeditUninstall so uninstall can remove the entry by
                // name. InstallerVersion is the second-generation value, which
                // ReadIsInstallerVersionTwo checks for.
                RegistryKeyUtil.RegisteUninstallInfo(tornetixInstallInfoEntity);
                installfileListEntity.RegeditUninstall.Add(tornetixInstallInfoEntity.RegistryKeyNodeName);

                // 注册自定义协议
                var selfAppPath = installPathEntity.TargetPath_Application_TornetixMaster_Exe;
                // The file list is passed in before it is serialized, so anything this call adds
                // to it is saved too.
                RegistryKeyUtil.RegisteWindowsSelfProtocal2(installfileListEntity, selfAppPath);
                modelData.PercentPre += percentPre4;
                modelData.Percent += percentPre4;
                EventBusService.Instance.OnClickMouseInvoke("install_process_doing", modelData, null, null);

                // 生成快捷方式
                WshHelper.CleanLnk();
                // The shortcut is made only after the files have been copied to the exe path it
                // points to.
                WshHelper.CreateNewLnk(installPathEntity.TargetPath_Application_TornetixMaster_Exe, installPathEntity.TargetPath_Application_TornetixMaster);
                modelData.PercentPre += percentPre5;
                modelData.Percent += percentPre5;
                EventBusService.Instance.OnClickMouseInvoke("install_process_doing", modelData, null, null);

                // 生成json文件，用于安装程序卸载程序的读取
                var installFileListJson = JsonHelper.Serialize(installfileListEntity);
                // Written after every registry and file entry is in the list;
                // UninstallProcessStart reads the file back from the same install-folder path.
                FileAccessHelper.WriteTxtFile(installFileListJson, installPathEntity.TargetPath_Application_TornetixMaster_InstallFileList);

                //激活Licence文件
                using (Process p = new Process())
                {
                    // The script runs only if it exists at this fixed path. Its folder is the
                    // working directory, no window is shown, and the loop checks every second
                    // until the script exits.
                    var setupFile = "C:\\TornetixMaster5\\Share\\sign-dist\\setup.bat";
                    if (File.Exists(setupFile))
                    {
                        p.StartInfo.FileName = setupFile;
                        p.StartInfo.WorkingDirectory = Path.GetDirectoryName(setupFile);
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.CreateNoWindow = true;
                        p.StartInfo.Verb = "runas";
                        p.Start();
                        while (!p.HasExited)
                        {
                            p.WaitForExit(1000);
                        }
                    }

                }
                modelData.PercentPre += percentPre6;
                modelData.Percent += percentPre6;
                EventBusService.Instance.OnClickMouseInvoke("install_process_doing", modelData, null, null);

                // 成功的动作
                EventBusService.Instance.OnClickMouseInvoke("install_process_done", modelData, null, null);
            }
            catch (Exception)
            {
                // An exception in any stage ends the install here. Files already copied and keys
                // already written stay in place, and modelData carries the progress reached.
                EventBusService.Instance.OnClickMouseInvoke("install_process_fail", modelData, null, null);
            }
            return result;
        }

        /// <summary>
        /// Maps each file from sourcePath to targetPath by text replacement: with sourcePath
        /// D:\tmp\pkg\App and targetPath C:\X, the file D:\tmp\pkg\App\bin\a.dll becomes
        /// C:\X\bin\a.dll. Replace is case-sensitive and replaces every occurrence.
        /// </summary>
        public ModelData CopyFileList(List<FileInfo> fileList, string sourcePath, string targetPath,
            ModelData modelData, int percentCopy, InstallfileListEntity installfileListEntity)
        {
            foreach (FileInfo f in fileList)
            {
                var sourceFilePath = f.FullName;
                var targetFilePath = sourceFilePath.Replace(sourcePath, targetPath);
                // The target folder is created before the copy so that nested files can be
                // written.
                FileAccessHelper.CreateFileDirectory(targetFilePath);
                // 启动之前说关闭进程 = 无法杀死指定进程，文件覆盖 TornetixMaster5.exe显示文件被占用，所以文件md5不一样则覆盖
                // 无法覆盖的文件就直接丢弃
                var isOk = FileAccessHelper.CopyFileFilterByMd5(sourceFilePath, targetFilePath);

                // 追加安装列表
                if (isOk)
                {
                    // Only files that CopyFileFilterByMd5 reports as copied are recorded and
                    // counted, so uninstall deletes only those and skipped files do not advance
                    // progress.
                    installfileListEntity.AppendFileList(new FileInfo(targetFilePath));
                    modelData.FileCountCopySuccess++;
                    // Integer math over the whole install, not just this list: with 200 files in
                    // total and 50 copied, Percent is 20 + 50 * 70 / 200 = 20 + 17 = 37.
                    modelData.Percent = modelData.PercentPre +
                        (modelData.FileCountTotal == 0 ?
                            0 :
                            (modelData.FileCountCopySuccess * percentCopy / modelData.FileCountTotal)
                            );
                    EventBusService.Instance.OnClickMouseInvoke("install_process_doing", modelData, null, null);
                }
            }
            return modelData;
        }
        #endregion

        #region 卸载功能
        /// <summary>
        /// 卸载功能程序 - 已经安装的功能
        /// </summary>
        public ResultEntity UninstallProcessStart()
        {
            ResultEntity result = new ResultEntity();
            try
            {
                ModelData modelData = new ModelData();

                TornetixInstallInfoEntity regeditInfo = RegistryKeyUtil.ReadInstallTornetixMasterTwo();
                // Without a registry entry there is nothing to remove, so it reports done at 100
                // and returns.
                if (regeditInfo == null)
                {
                    modelData.Percent = 100;
                    EventBusService.Instance.OnClickMouseInvoke("uninstall_process_done", modelData, null, null);
                    return result;
                }
                InstallPathEntity installPathEntity = new InstallPathEntity()
                {
                    TargetPath_Application_TornetixMaster = regeditInfo.InstallLocation
                };
                var installFilePath = installPathEntity.TargetPath_Application_TornetixMaster_InstallFileList;
                var installFileJson = FileAccessHelper.ReaderTxtFile(installFilePath);
                InstallfileListEntity installfileList = JsonHelper.Deserialize<InstallfileListEntity>(installFileJson);

                // A null list counts as zero files.
                var fileCnt = installfileList == null ? 0 : installfileList.FileList.Count;
                var percent = 90;
                var percentPre1 = 5;
                var percentPre2 = 5;
                // Each file gets an integer share of the 90, so rounding loses ground. With 7
                // files each share is 12, deleting reaches 84 and the run ends at 94; with more
                // than 90 files each share is 0 and the run ends at 10.
                var percentCal = fileCnt == 0 ? 0 : (percent / fileCnt);

                modelData.Percent = 0;
                modelData.FileCountTotal = fileCnt;
                // The start event carries the file total, so the listener has it before deleting
                // begins.
                EventBusService.Instance.OnClickMouseInvoke("uninstall_process_start", modelData, null, null);

                if (fileCnt > 0)
                {
                    foreach (var fileItem in installfileList.FileList)
                    {
                        // Files are deleted one at a time in recorded order, with a progress event
                        // after each one.
                        FileAccessHelper.DeleteFile(fileItem);
                        modelData.Percent += percentCal;
                        EventBusService.Instance.OnClickMouseInvoke("uninstall_process_doing", modelData, null, null);
                    }
                }
                // 删除BdipMaster的安装目录
                // Without a readable install list, the folder comes from the registry entry and
                // the keys are removed by name.
                FileAccessHelper.DeleteDirectory(installfileList == null ? regeditInfo.InstallLocation : installfileList.InstallPath);
                if (!RegistryKeyUtil.CleanInstallRetistInfo(installfileList)) RegistryKeyUtil.CleanInstallRetistInfoAll();
                modelData.Percent += percentPre1;
                EventBusService.Instance.OnClickMouseInvoke("uninstall_process_doing", modelData, null, null);

                // 删除快捷方式
                WshHelper.CleanLnk();
                modelData.Percent += percentPre2;
                EventBusService.Instance.OnClickMouseInvoke("uninstall_process_doing", modelData, null, null);

                // 卸载安装的Bentley文件
                InstallBentleyService.InstallBentley(false, "");

                // 删除生成的配置文件
                FileAccessHelper.DeleteDirectory("C:\\TornetixMaster5");
                // Raised after C:\TornetixMaster5, the folder of the licence script run during
                // install, has been removed as a whole.
                EventBusService.Instance.OnClickMouseInvoke("uninstall_process_done", modelData, null, null);
            }
            catch (Exception msg)
            {
                // The error is logged and reported through the fail event.
                LogService.PageLog(msg.StackTrace);
                // A fresh ModelData goes with the fail event, so the listener sees zero progress
                // rather than the point reached.
                EventBusService.Instance.OnClickMouseInvoke("uninstall_process_fail", new ModelData(), null, null);
            }
            return result;
        }
        #endregion
    }
}
