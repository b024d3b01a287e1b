using System;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;

namespace AlneVel.Helpers
{
    class RegistryKeyHelper
    {
        /// <summary>
        /// 更改注册表指向本版本的模型查看器
        /// </summary>
        public static void UpdateRegistryKey(string targetAppPath)
        {
            string command = targetAppPath + "\\BimViewer.exe";//默认运行程序
            string keyExt = ".bim";
            string descKey = "bim File";
            string type = "text/plain";  
            //查看bim默认指向
            RegistryKey rFileExt = Registry.ClassesRoot.OpenSubKey(keyExt);
            if (rFileExt != null)
            {
                if (rFileExt.OpenSubKey("shell") != null && rFileExt.OpenSubKey("shell").OpenSubKey("open") != null && rFileExt.OpenSubKey("shell").OpenSubKey("open").OpenSubKey("command") != null)
                {
                    RegistryKey r2 = rFileExt.OpenSubKey("shell").OpenSubKey("open").OpenSubKey("command");
                    object obj = r2.GetValue("");
                    if (object.Equals(obj, command + " %1"))
                    {
                        return;
                    }
                }
            }
           
            //如果不是本程序，更改注册表内容
            Registry.ClassesRoot.DeleteSubKeyTree(keyExt,false);//首先删除对应关系
            rFileExt = Registry.ClassesRoot.CreateSubKey(keyExt);
            rFileExt.SetValue("文件类型", descKey);//可选项
            rFileExt.SetValue("Content Type", type);

            RegistryKey rDefaultIcon = rFileExt.CreateSubKey("DefaultIcon");
            rDefaultIcon.SetValue("", Application.StartupPath + "\\logo.ico");

            rFileExt = rFileExt.CreateSubKey(@"shell\open\command");//设置默认打开对应的应用名称等
            rFileExt.SetValue("", command + " %1");
            rFileExt.Close();
        }
    }
}
