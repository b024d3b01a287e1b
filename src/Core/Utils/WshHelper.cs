using AlneVel.Core.Commons;
using IWshRuntimeLibrary;
using System;
using System.IO;
using System.Reflection;

namespace AlneVel.Core.Utils
{
    /// <summary>
    /// 桌面与开始菜单的快捷方式，通过 Windows Script Host 创建
    /// </summary>
    public class WshHelper
    {
        private static string DesktopLnkPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), InstallInfoDefine.lnkNameOne + ".lnk"); }
        }

        private static string MenuFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms), InstallInfoDefine.menuNameOne); }
        }

        public static void CreateNewLnk(string targetExePath, string workingDirectory)
        {
            CreateLnk(DesktopLnkPath, targetExePath, workingDirectory);
            Directory.CreateDirectory(MenuFolder);
            CreateLnk(Path.Combine(MenuFolder, InstallInfoDefine.lnkNameTwo + ".lnk"), targetExePath, workingDirectory);
        }

        public static void CleanLnk()
        {
            FileAccessHelper.DeleteFile(DesktopLnkPath);
            FileAccessHelper.DeleteDirectory(MenuFolder);
        }

        private static void CreateLnk(string lnkPath, string targetExePath, string workingDirectory)
        {
            Type shellType = Type.GetTypeFromProgID("WScript.Shell");
            object shell = Activator.CreateInstance(shellType);
            IWshShortcut shortcut = (IWshShortcut)shellType.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { lnkPath });
            shortcut.TargetPath = targetExePath;
            shortcut.WorkingDirectory = workingDirectory;
            shortcut.IconLocation = targetExePath;
            shortcut.Save();
        }
    }
}
