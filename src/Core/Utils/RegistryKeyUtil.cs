/*
 * Reads and writes Windows registry entries for installing and removing the application: a custom
 * URL protocol under HKEY_CLASSES_ROOT, and an entry under the Uninstall key of
 * HKEY_LOCAL_MACHINE. The registration methods record the key names they create in an
 * InstallfileListEntity, and CleanInstallRetistInfo later deletes exactly those names.
 * CleanInstallRetistInfoAll instead finds the keys by comparing names, ignoring case. The read
 * methods scan the Uninstall key for entries whose key names match configured names and turn each
 * one into a TornetixInstallInfoEntity. Their One/Two variants then pick the last entry that
 * passes a version test. A few helpers with registry-style signatures store values in files under
 * the program data Cache folder instead of the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneVel.Core.Commons;
using AlneVel.Core.Log;
using AlneVel.Core.Model;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Principal;
using AlneVel.Helpers.Languages;

namespace AlneVel.Core.Utils
{
    /// <summary>
    /// 注册表操作相关
    /// </summary>
    public class RegistryKeyUtil
    {
        #region  基本 
        /// <summary>
        /// 创建一个子项
        /// </summary>
        /// <param name="subKey">子项路径完整</param>
        /// <param name="subKeyName">子项名称</param>
        /// <param name="subKeyValue">子项值</param>
        /// <returns></returns>
        public static bool CreateLocalMachineSubKey(string subKey, string subKeyName, string subKeyValue)
        {
            // Forwards to CreateSubKey with HKEY_LOCAL_MACHINE as the root, so the return value
            // follows that method's rule: true only when a value was also written successfully.
            return CreateSubKey(Registry.LocalMachine, subKey, subKeyName, subKeyValue);
        }

        /// <summary>
        /// 创建一个子项
        /// </summary>
        /// <param name="nodeKey"></param>
        /// <param name="subKey">目录的名字</param>
        /// <param name="subKeyName">子项名称</param>
        /// <param name="subKeyValue">子项值 </param>
        public static bool CreateSubKey(RegistryKey nodeKey, string subKey, string subKeyName, string subKeyValue)
        {
            // CreateSubKey creates each missing key along the path, or opens the key if it already
            // exists. The handle is closed at once because the value is written through a fresh
            // handle opened in UpdateSubKeyValue.
            RegistryKey myKey = nodeKey.CreateSubKey(subKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            myKey.Close();
            //设置键值，如果不为空，则创建子项的键值
            if (!string.IsNullOrEmpty(subKeyName) && subKeyValue != null)
            {
                // Both a non-empty name and a non-null value are required; an empty string is
                // still accepted as a value and written.
                return UpdateSubKeyValue(nodeKey, subKey, subKeyName, subKeyValue);
            }
            // False here means no value was written, even though the key itself now exists.
            return false;
        }
        /// <summary>
        /// 更新子项内容
        /// </summary>
        /// <param name="nodeKey"></param>
        /// <param name="subKey"></param>
        /// <param name="subKeyName"></param>
        /// <param name="subKeyValue"></param>
        /// <returns></returns>
        public static bool UpdateSubKeyValue(RegistryKey nodeKey, string subKey, string subKeyName, string subKeyValue)
        {
            // If the key is missing, OpenSubKey returns null and SetValue throws; the catch turns
            // that into false with a log entry. The string overload of SetValue stores a REG_SZ
            // value, so "Path" = "C:\x" becomes a string value.
            try
            {
                RegistryKey rsg = nodeKey.OpenSubKey(subKey, true);
                rsg.SetValue(subKeyName, subKeyValue);
                rsg.Close();
                return true;
            }
            catch (Exception ez)
            {
                LogService.PageLog(ez.Message);
                return false;
            }

        }
        /// <summary>
        /// Despite the name, nothing is written to the registry: nodeKey and subKey are ignored and
        /// the value goes to a text file. For example, subKeyName "token" is stored in
        /// &lt;PragramData_TornetixMaster&gt;\Cache\token.cache.
        /// </summary>
        public static bool SaveSubKeyValue(RegistryKey nodeKey, string subKey, string subKeyName, string subKeyValue)
        {
            // ReadSubKeyValue builds the same path, so the two methods form a small store keyed
            // only by subKeyName. Saving "token" twice leaves only the second value in
            // token.cache.
            string cacheFile = System.IO.Path.Combine(DriverUtil.PragramData_TornetixMaster, "Cache", subKeyName + ".cache");
            FileAccessHelper.CreateFileDirectory(cacheFile);
            FileAccessHelper.WriteTxtFile(subKeyValue, cacheFile);
            // Always true; no try block exists here, so an error from the file helpers reaches the
            // caller.
            return true;
        }
        /// <summary>
        /// Copies the image file whose path is given in subKeyValue into the Cache folder as
        /// subKeyName plus ".png". nodeKey and subKey play no part. An exception from File.Copy,
        /// for example when the source file is missing, reaches the caller because nothing is
        /// caught.
        /// </summary>
        public static bool SaveLogoPngValue(RegistryKey nodeKey, string subKey, string subKeyName, string subKeyValue)
        {
            string newLogoFile = System.IO.Path.Combine(DriverUtil.PragramData_TornetixMaster, "Cache", subKeyName + ".png");
            FileAccessHelper.CreateFileDirectory(newLogoFile);
            // A logo saved before under the same name is replaced.
            File.Copy(subKeyValue, newLogoFile, true);
            return true;
        }
        /// <summary>
        /// Reads back what SaveSubKeyValue wrote under the same subKeyName; "token" reads
        /// Cache\token.cache. nodeKey and subKey play no part in the lookup.
        /// </summary>
        public static string ReadSubKeyValue(RegistryKey nodeKey, string subKey, string subKeyName)
        {
            string cacheFile = System.IO.Path.Combine(DriverUtil.PragramData_TornetixMaster, "Cache", subKeyName + ".cache");
            string value = FileAccessHelper.ReaderTxtFile(cacheFile);
            return value;
        }
        /// <summary>
        /// 删除注册表的键值
        /// </summary>
        /// <param name="nodeKey"></param>
        /// <param name="subKey"></param>
        /// <param name="subKeyName"></param>
        /// <returns></returns>
        public static bool DeleteSubKeyValue(RegistryKey nodeKey, string subKey, string subKeyName)
        {
            // Starts as null so the finally block closes the key only if OpenSubKey returned one.
            RegistryKey myKey = null;
            try
            {
                // A missing key gives null, so DeleteValue then throws. DeleteValue also throws
                // when the value name does not exist. Both cases end in the catch and return false
                // after logging.
                myKey = nodeKey.OpenSubKey(subKey, true);
                myKey.DeleteValue(subKeyName);
                return true;
            }
            catch (Exception ex)
            {
                LogService.PageLog(ex.Message);
                return false;
            }
            finally
            {
                myKey?.Close();
            }
        }
        /// <summary>
        /// 确定注册表中的项是否存在
        /// </summary>
        /// <param name="nodeKey">检测项的上级项</param>
        /// <param name="subKey">检测子项中的某一项</param>
        /// <param name="subKeyName">查询的项</param>
        /// <returns></returns>
        public static bool IsRegeditItemExist(RegistryKey nodeKey, string subKey, string subKeyName)
        {
            string[] subKeyNames;
            // Looks for a child key, not a value. The result is true only when subKey exists under
            // nodeKey and has a direct child named exactly subKeyName; a missing subKey returns
            // false at once.
            RegistryKey cmd = nodeKey.OpenSubKey(subKey);
            if (cmd == null)
            {
                return false;
            }
            subKeyNames = cmd.GetSubKeyNames();
            foreach (string strSubKeyName in subKeyNames)
            {
                // The check is a case-sensitive ordinal comparison, although registry names are
                // case-insensitive. A child "Foo" does not match a query for "foo".
                if (strSubKeyName == subKeyName) //判断子项的名称 
                {
                    cmd.Close();
                    return true;
                }
            }
            cmd.Close();
            return false;
        }
        #endregion
        /// <summary>
        /// 注册windows协议
        /// </summary>
        /// <param name="installfileListEntity"></param>
        public static void RegisteWindowsSelfProtocal(InstallfileListEntity installfileListEntity)
        {
            //32位系统和64位系统的蓝删十项
            RegistryKey currentUser = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            //添加新的自定义网页浏览协议并添加项目
            RegistryKey TornetixAtt = currentUser;
            // CreateSubKey opens the key if it already exists, so earlier values are overwritten
            // while extra values or subkeys stay. A null name in SetValue sets the key's default
            // value. The presence of the "URL Protocol" value is what makes Windows treat the key
            // as a URL protocol handler.
            RegistryKey TornetixMaster = TornetixAtt.CreateSubKey(InstallInfoDefine.自定义协议_子项_TornetixMaster);
            TornetixMaster.SetValue(null, InstallInfoDefine.自定义协议_属性_TORNETIXMaster);
            TornetixMaster.SetValue("URL Protocol", InstallInfoDefine.自定义协议_属性_TORNETIXMaster);
            RegistryKey shell = TornetixMaster.CreateSubKey("shell");
            RegistryKey open = shell.CreateSubKey("open");
            RegistryKey command = open.CreateSubKey("command");
            // Windows replaces %1 with the invoked URL. Both parts are quoted so that paths or
            // URLs with spaces arrive as one argument each. For example, C:\Program Files\A\a.exe
            // gives "C:\Program Files\A\a.exe" "%1".
            string strPath = $"\"{WpfApplicationHelper.ApplicationRunPath}\" \"%1\"";
            command.SetValue(null, strPath);
            // Keys are closed from the innermost outward; the base key handle itself stays open.
            command.Close();
            open.Close();
            shell.Close();
            TornetixMaster.Close();
            // Records the protocol key name so that CleanInstallRetistInfo can remove its tree
            // later. Calling twice with the same entity adds the name twice; the second delete
            // then fails and is only logged.
            if (installfileListEntity != null)
            {
                installfileListEntity.RegeditClassesRoot.Add(InstallInfoDefine.自定义协议_子项_TornetixMaster);
            }

        }

        /// <summary>
        /// IIS重装会吧网页放式菜单的注册拿掉
        /// </summary>
        /// <param name="installfileListEntity"></param>
        /// <param name="runExePath"></param>
        public static void RegisteWindowsSelfProtocal2( InstallfileListEntity installfileListEntity ,string runExePath=null)
        {
            //32位系统和64位系统的蓝删十项
            RegistryKey currentUser = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            //添加新的自定义网页浏览协议并添加项目
            RegistryKey TornetixAtt = currentUser;
            // Same layout as RegisteWindowsSelfProtocal, with two differences. The old tree is
            // removed first, so nothing from an earlier registration survives. "URL Protocol" also
            // gets its own constant instead of the display text.
            string subDick = InstallInfoDefine.自定义协议_子项_TornetixMaster;
            try
            {
                // Failures are ignored so that a key which does not exist yet does not stop the
                // registration that follows. The tree form also removes the shell child keys.
                TornetixAtt.DeleteSubKeyTree(subDick);
            }
            catch (Exception)
            {
            }
            RegistryKey TornetixMaster = TornetixAtt.CreateSubKey(subDick);
            TornetixMaster.SetValue(null, InstallInfoDefine.自定义协议_属性_TORNETIXMaster);
            TornetixMaster.SetValue("URL Protocol", InstallInfoDefine.自定义协议_URLProtocol_TORNETIXMaster);//电子印章
            RegistryKey shell = TornetixMaster.CreateSubKey("shell");
            RegistryKey open = shell.CreateSubKey("open");
            RegistryKey command = open.CreateSubKey("command");
            // A null or empty runExePath falls back to the running application's path. A caller
            // can therefore register another executable as the handler.
            runExePath = string.IsNullOrEmpty(runExePath) ? WpfApplicationHelper.ApplicationRunPath : runExePath;
            string strPath = $"\"{runExePath}\" \"%1\"";
            command.SetValue(null, strPath);
            command.Close();
            open.Close();
            shell.Close();
            TornetixMaster.Close();
            if (installfileListEntity != null)
            {
                // Recorded the same way as in RegisteWindowsSelfProtocal, for later cleanup.
                installfileListEntity.RegeditClassesRoot.Add(InstallInfoDefine.自定义协议_子项_TornetixMaster);
            }

        }
        /// <summary>
        /// 注册卸载插件（子编号信息查看和审批版）
        /// </summary>
        /// <param name="tornetixInstallInfoEntity"></param>
        public static void RegisteUninstallInfo(TornetixInstallInfoEntity tornetixInstallInfoEntity)
        {
            //32位系统和64位系统的蓝删十项
            RegistryKey currentUser = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            // The Wow6432Node path is named explicitly, so entries land in the same place that the
            // clean and read methods below look in. Where it is absent (32-bit Windows), they all
            // use the native Uninstall key instead.
            RegistryKey currentUserNew = currentUser.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall", true)
                ?? currentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall", true);
            // The key name, not DisplayName, is what the read methods match. An entry is found
            // again only if this name equals one of InstallInfoDefine's menu names, ignoring case.
            string subDick = tornetixInstallInfoEntity.RegistryKeyNodeName;
            try
            {
                // DeleteSubKey removes only a key without child keys; it throws if the key has
                // children or does not exist. The empty catch lets both cases pass. CreateSubKey
                // then opens any key still present, and each value below is overwritten.
                currentUserNew.DeleteSubKey(subDick);
            }
            catch (Exception)
            {

            }
            RegistryKey TornetixMaster = currentUserNew.CreateSubKey(subDick);
            // SetValue rejects a null value with an exception that is not caught here, so every
            // property written must be non-null.
            TornetixMaster.SetValue("Contact", tornetixInstallInfoEntity.Contact);
            TornetixMaster.SetValue("DisplayIcon", tornetixInstallInfoEntity.DisplayIcon);
            TornetixMaster.SetValue("DisplayName", tornetixInstallInfoEntity.DisplayName);
            TornetixMaster.SetValue("DisplayVersion", tornetixInstallInfoEntity.DisplayVersion);
            TornetixMaster.SetValue("HelpLink", tornetixInstallInfoEntity.HelpLink);
            TornetixMaster.SetValue("InstallLocation", tornetixInstallInfoEntity.InstallLocation);
            // SetValue picks the registry type from the value's runtime type; an int, for example,
            // becomes REG_DWORD.
            TornetixMaster.SetValue("NoModify", tornetixInstallInfoEntity.NoModify);
            TornetixMaster.SetValue("NoRepair", tornetixInstallInfoEntity.NoRepair);
            TornetixMaster.SetValue("Publisher", tornetixInstallInfoEntity.Publisher);
            TornetixMaster.SetValue("UninstallString", tornetixInstallInfoEntity.UninstallString);
            TornetixMaster.SetValue("URLInfoAbout", tornetixInstallInfoEntity.URLInfoAbout);
            TornetixMaster.SetValue("InstallerVersion", tornetixInstallInfoEntity.InstallerVersion);
        }
        /// <summary>
        /// 清理插件安装注册表信息
        /// </summary>
        /// <returns></returns>
        public static bool CleanInstallRetistInfoAll()
        {
            // Walks every top-level key of HKEY_CLASSES_ROOT and deletes, with its subtree, the
            // one whose lowercased name equals the lowercased protocol key name. A key "ABC"
            // therefore matches a configured "abc".
            RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            string[] keyNames = hklm.GetSubKeyNames();
            // Becomes true if at least one key in either section was deleted. False means nothing
            // matched, or every delete failed.
            bool ret = false;
            string name = InstallInfoDefine.自定义协议_子项_TornetixMaster.ToLower();
            //1、清理数字化工具
            foreach (string keyName in keyNames)
            {
                try
                {
                    var currentName = keyName.ToLower();
                    if (currentName == name)
                    {
                        hklm.DeleteSubKeyTree(keyName);
                        ret = true;
                    }
                }
                catch (Exception ez)
                {
                    // A failed delete is logged and the scan continues with the next key.
                    LogService.LogByName(ez.Message);
                }

            }
            //2、清理自研插件的
            RegistryKey hklm2 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            // The key is opened writable because DeleteSubKey needs it. It uses the same
            // Wow6432Node-first choice as RegisteUninstallInfo, so it finds the entries that
            // method wrote.
            RegistryKey reg_uninstall = hklm2.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", true)
                ?? hklm2.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", true);
            string[] subKeyName2 = reg_uninstall.GetSubKeyNames();
            string one = InstallInfoDefine.menuNameOne.ToLower();
            string two = InstallInfoDefine.menuNameTwo.ToLower();
            foreach (string codeName in subKeyName2)
            {
                try
                {
                    string currentName = codeName.ToLower();
                    if (currentName.Equals(one) || currentName.Equals(two))
                    {
                        // Uses DeleteSubKey, not the tree form, so an entry that has child keys
                        // raises an exception. That exception is logged and the entry stays.
                        reg_uninstall.DeleteSubKey(codeName);
                        ret = true;

                    }
                }
                catch (Exception ez)
                {
                    LogService.LogByName(ez.Message);
                }

            }
            return ret;
        }
        /// <summary>
        /// Removes only the names recorded in the entity, whereas CleanInstallRetistInfoAll
        /// searches by name. It returns false only for a null entity; otherwise it returns true
        /// even if some deletes failed, since each failure is only logged.
        /// </summary>
        public static bool CleanInstallRetistInfo(InstallfileListEntity installfileListEntity)
        {
            if (installfileListEntity == null)
            {
                return false;
            }
            // The count check skips opening the base key when there is nothing to delete.
            if (installfileListEntity.RegeditClassesRoot.Count > 0)
            {
                RegistryKey cr1 = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                foreach (string item in installfileListEntity.RegeditClassesRoot)
                {
                    try
                    {
                        cr1.DeleteSubKeyTree(item);
                    }
                    catch (Exception ez)
                    {
                        LogService.LogByName(ez.Message);
                    }

                }
            }
            // These names are deleted from the same Uninstall key that RegisteUninstallInfo writes
            // to. An entry with child keys cannot be removed by DeleteSubKey and is logged
            // instead.
            if (installfileListEntity.RegeditUninstall.Count > 0)
            {
                RegistryKey cr2 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                RegistryKey reg_uninstall = cr2.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", true)
                    ?? cr2.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", true);
                foreach (string item in installfileListEntity.RegeditUninstall)
                {
                    try
                    {
                        reg_uninstall.DeleteSubKey(item);
                    }
                    catch (Exception ez)
                    {
                        LogService.LogByName(ez.Message);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 读取注册表中的中间件安装信息
        /// </summary>
        public static List<TornetixInstallInfoEntity> ReadInstallTornetixMasters()
        {
            // The result is never null: it is empty when nothing matches. A failure on one entry
            // is logged and skips only that entry.
            List<TornetixInstallInfoEntity> tornetixInstallInfos = new List<TornetixInstallInfoEntity>();
            RegistryKey cr2 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            // Opened read-only, since this method only reads.
            RegistryKey reg_uninstall = cr2.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", false)
                ?? cr2.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", false);
            // Entries are added in the order GetSubKeyNames returns them, and the One/Two pickers
            // rely on that order through LastOrDefault.
            string[] names = reg_uninstall.GetSubKeyNames();
            string targetMenuNameOne = InstallInfoDefine.menuNameOne.ToLower();
            string targetMenuNameTwo = InstallInfoDefine.menuNameTwo.ToLower();
            List<string> codeNames = new List<string>();
            foreach (string name in names)
            {
                try
                {
                    string compareName = name.ToLower();
                    // Compares lowercased key names with the two configured names, so "ABC" and
                    // "abc" are treated as the same entry.
                    if ((compareName.Equals(targetMenuNameOne) || compareName.Equals(targetMenuNameTwo)))
                    {
                        RegistryKey reg_app = reg_uninstall.OpenSubKey(name);
                        var detailedUninstallInfo = new TornetixInstallInfoEntity();
                        detailedUninstallInfo.RegistryKeyNodeName = name;
                        //DisplayVersion InstallerVersion InstallLocation  UninstallString
                        detailedUninstallInfo.InstallLocation = reg_app.GetValue("InstallLocation") == null ? string.Empty : reg_app.GetValue("InstallLocation").ToString();
                        detailedUninstallInfo.UninstallString = reg_app.GetValue("UninstallString") == null ? string.Empty : reg_app.GetValue("UninstallString").ToString();
                        detailedUninstallInfo.DisplayVersion = reg_app.GetValue("DisplayVersion") == null ? string.Empty : reg_app.GetValue("DisplayVersion").ToString();
                        detailedUninstallInfo.DisplayName = reg_app.GetValue("DisplayName") == null ? string.Empty : reg_app.GetValue("DisplayName").ToString();
                        detailedUninstallInfo.DisplayIcon = reg_app.GetValue("DisplayIcon") == null ? string.Empty : reg_app.GetValue("DisplayIcon").ToString();
                        detailedUninstallInfo.HelpLink = reg_app.GetValue("HelpLink") == null ? string.Empty : reg_app.GetValue("HelpLink").ToString();
                        detailedUninstallInfo.URLInfoAbout = reg_app.GetValue("URLInfoAbout") == null ? string.Empty : reg_app.GetValue("URLInfoAbout").ToString();
                        // RegisteUninstallInfo does not write UninstallExePath, CompanyName or
                        // CompanyUrl, so for entries it created these come back as empty strings.
                        detailedUninstallInfo.UninstallExePath = reg_app.GetValue("UninstallExePath") == null ? string.Empty : reg_app.GetValue("UninstallExePath").ToString();
                        detailedUninstallInfo.CompanyName = reg_app.GetValue("CompanyName") == null ? string.Empty : reg_app.GetValue("CompanyName").ToString();
                        detailedUninstallInfo.CompanyUrl = reg_app.GetValue("CompanyUrl") == null ? string.Empty : reg_app.GetValue("CompanyUrl").ToString();
                        detailedUninstallInfo.InstallerVersion = reg_app.GetValue("InstallerVersion") == null ? string.Empty : reg_app.GetValue("InstallerVersion").ToString();
                        tornetixInstallInfos.Add(detailedUninstallInfo);
                        reg_app.Close();
                    }

                }
                catch (Exception ez)
                {
                    LogService.LogByName(ez.Message);
                }

            }
            return tornetixInstallInfos;
        }
        /// <summary>
        /// 读取编号信息安装目录
        /// </summary>
        /// <returns></returns>
        public static TornetixInstallInfoEntity ReadInstallTornetixMasterOne()
        {
            // The list is never null, so the check matters only when it is empty; an empty list
            // leaves the result null.
            var tornetixInstallInfos = ReadInstallTornetixMasters();
            TornetixInstallInfoEntity curEntity = null;
            if (tornetixInstallInfos != null && tornetixInstallInfos.Count > 0)
            {
                // Takes the last entry that passes ReadIsInstallerVersionOne. For entries A
                // (passes), B (fails) and C (passes), the result is C; if none pass, the result is
                // null.
                curEntity = tornetixInstallInfos.LastOrDefault(c => c.ReadIsInstallerVersionOne());
            }
            return curEntity;
        }
        /// <summary>
        /// 读取印章信息安装目录
        /// </summary>
        /// <returns></returns>
        public static TornetixInstallInfoEntity ReadInstallTornetixMasterTwo()
        {
            // Same selection as ReadInstallTornetixMasterOne, but filtered by
            // ReadIsInstallerVersionTwo.
            var tornetixInstallInfos = ReadInstallTornetixMasters();
            TornetixInstallInfoEntity curEntity = null;
            if (tornetixInstallInfos != null && tornetixInstallInfos.Count > 0)
            {
                curEntity = tornetixInstallInfos.LastOrDefault(c => c.ReadIsInstallerVersionTwo());
            }
            // Null when the list is empty or no entry passes ReadIsInstallerVersionTwo.
            return curEntity;
        }
        /// <summary>
        /// 读取老微吧的安装信息
        /// </summary>
        /// <returns></returns>
        public static List<TornetixInstallInfoEntity> ReadInstallOldMicroMasters()
        {
            List<TornetixInstallInfoEntity> tornetixInstallInfos = new List<TornetixInstallInfoEntity>();
            RegistryKey cr2 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
            // Opened read-only, like ReadInstallTornetixMasters, since this method only reads.
            RegistryKey reg_uninstall = cr2.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall", false)
                ?? cr2.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", false);
            string[] names = reg_uninstall.GetSubKeyNames();
            // Both target names come from the same "appName" language string, so in effect a
            // single name is matched, ignoring case.
            string targetMenuNameOne = MultiLanguage.GetDefaultLanguageString("appName").ToLower();
            string targetMenuNameTwo = MultiLanguage.GetDefaultLanguageString("appName").ToLower();
            List<string> codeNames = new List<string>();
            foreach (string name in names)
            {
                try
                {
                    string compareName = name.ToLower();
                    if ((compareName.Equals(targetMenuNameOne) || compareName.Equals(targetMenuNameTwo)))
                    {
                        RegistryKey reg_app = reg_uninstall.OpenSubKey(name);
                        var detailedUninstallInfo = new TornetixInstallInfoEntity();
                        detailedUninstallInfo.RegistryKeyNodeName = name;
                        //DisplayVersion InstallerVersion InstallLocation  UninstallString
                        detailedUninstallInfo.InstallLocation = reg_app.GetValue("InstallLocation") == null ? string.Empty : reg_app.GetValue("InstallLocation").ToString();
                        detailedUninstallInfo.UninstallString = reg_app.GetValue("UninstallString") == null ? string.Empty : reg_app.GetValue("UninstallString").ToString();
                        detailedUninstallInfo.DisplayVersion = reg_app.GetValue("DisplayVersion") == null ? string.Empty : reg_app.GetValue("DisplayVersion").ToString();
                        detailedUninstallInfo.DisplayName = reg_app.GetValue("DisplayName") == null ? string.Empty : reg_app.GetValue("DisplayName").ToString();
                        detailedUninstallInfo.DisplayIcon = reg_app.GetValue("DisplayIcon") == null ? string.Empty : reg_app.GetValue("DisplayIcon").ToString();
                        detailedUninstallInfo.HelpLink = reg_app.GetValue("HelpLink") == null ? string.Empty : reg_app.GetValue("HelpLink").ToString();
                        detailedUninstallInfo.URLInfoAbout = reg_app.GetValue("URLInfoAbout") == null ? string.Empty : reg_app.GetValue("URLInfoAbout").ToString();
                        detailedUninstallInfo.UninstallExePath = reg_app.GetValue("UninstallExePath") == null ? string.Empty : reg_app.GetValue("UninstallExePath").ToString();
                        detailedUninstallInfo.CompanyName = reg_app.GetValue("CompanyName") == null ? string.Empty : reg_app.GetValue("CompanyName").ToString();
                        detailedUninstallInfo.CompanyUrl = reg_app.GetValue("CompanyUrl") == null ? string.Empty : reg_app.GetValue("CompanyUrl").ToString();
                        detailedUninstallInfo.InstallerVersion = reg_app.GetValue("InstallerVersion") == null ? string.Empty : reg_app.GetValue("InstallerVersion").ToString();
                        // Entries are kept in enumeration order, which decides which match the
                        // Micro pickers return.
                        tornetixInstallInfos.Add(detailedUninstallInfo);
                        reg_app.Close();
                    }
                }
                catch (Exception ez)
                {
                    LogService.LogByName(ez.Message);
                }
            }
            return tornetixInstallInfos;
        }
        /// <summary>
        /// 读取微吧编号信息
        /// </summary>
        /// <returns></returns>
        public static TornetixInstallInfoEntity ReadInstallMicroMasterOne()
        {
            // The pick from this list follows the same last-match rule as
            // ReadInstallTornetixMasterOne.
            var tornetixInstallInfos = ReadInstallOldMicroMasters();
            TornetixInstallInfoEntity curEntity = null;
            if (tornetixInstallInfos != null && tornetixInstallInfos.Count > 0)
            {
                // Null when nothing was found or no entry passes ReadIsInstallerVersionOne.
                curEntity = tornetixInstallInfos.LastOrDefault(c => c.ReadIsInstallerVersionOne());
            }
            return curEntity;
        }
        /// <summary>
        /// 读取微吧印章信息
        /// </summary>
        /// <returns></returns>
        public static TornetixInstallInfoEntity ReadInstallMicroMasterTwo()
        {
            // The pick from this list follows the same last-match rule as
            // ReadInstallTornetixMasterTwo.
            var tornetixInstallInfos = ReadInstallOldMicroMasters();
            TornetixInstallInfoEntity curEntity = null;
            if (tornetixInstallInfos != null && tornetixInstallInfos.Count > 0)
            {
                // Null when nothing was found or no entry passes ReadIsInstallerVersionTwo.
                curEntity = tornetixInstallInfos.LastOrDefault(c => c.ReadIsInstallerVersionTwo());
            }
            return curEntity;
        }
    }
}
