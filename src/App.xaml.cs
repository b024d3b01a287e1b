/*
 * Guards application start-up with a machine-wide registry flag and administrator rights.
 * OnStartup reads the flag under the local-machine hive and exits at once when it holds "true".
 * Otherwise it makes sure the process is elevated, relaunching itself through the runas verb and
 * exiting when it is not. An elevated start then sets the log folder, keeps the first command-line
 * argument in AppData.Callby, writes "true" to the flag and lets WPF carry on. MainWindow's close
 * button writes an empty value back, which lets a later start get past the check.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using AlneVel.Core.Commons;
using AlneVel.Core.Log;
using AlneVel.Core.Utils;
using AlneVel.Helpers.Languages;
using Microsoft.Win32;

namespace AlneVel
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Opens the registry view that matches the operating system's bitness, so a 32-bit process
        /// on 64-bit Windows uses the same 64-bit location as a 64-bit one.
        /// </summary>
        public static RegistryKey REGISTRY_NODE_KEY = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
        public static String REGISTRY_SUB_KEY = "SOFTWARE\\BIM\\BDIPMASTER5";
        public static String REGISTRY_SUB_KEY_isRunInstallExe = "isRunInstallExe";

        protected override void OnStartup(StartupEventArgs e)
        {

            // Makes relative paths resolve against the executable's folder, whatever folder the
            // program was launched from.
            Directory.SetCurrentDirectory(System.Windows.Forms.Application.StartupPath);

            string value = RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_isRunInstallExe);
          
            if (!("true".Equals(value)) )
            {
                bool isAdmin = CheckAdministrator(e.Args.Length == 0 ? null : e.Args[0]);
                // The setter creates the log folder, which may need the admin rights confirmed above.
                LogService.LogFileSavePath = WpfApplicationHelper.ApplicationPath + "\\" + ConfigurationManager.AppSettings["LogPath"] + "\\";

                if (e.Args != null && e.Args.Length != 0)
                {
                   
                    AppData.Callby = e.Args[0];
                }

                // Written after elevation, since writing under the local-machine hive needs
                // administrator rights.
                RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_isRunInstallExe, "true");

                base.OnStartup(e);
            }
            else
            {
                Environment.Exit(0);
            }

        }
        private bool IsAdministrator()
        {

            WindowsIdentity current = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
            bool flag = windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
            return flag;
        }
        private bool CheckAdministrator(String args)
        {
            bool isAdmin = this.IsAdministrator();

            if (!isAdmin)
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo(Assembly.GetExecutingAssembly().CodeBase);
                processStartInfo.Arguments = args;
                processStartInfo.UseShellExecute = true;
                processStartInfo.Verb = "runas";
                try
                {
                    Process.Start(processStartInfo);
                }
                catch (Exception)
                {
                    // Nothing has loaded a language dictionary yet at startup.
                    MultiLanguage.SetDefaultLanguage();
                    MessageBox.Show(MultiLanguage.GetDefaultLanguageString("startup_failure"),
                        MultiLanguage.GetDefaultLanguageString("exit"), MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                finally
                {
                    // Runs whether or not the elevated copy started, so a call from a non-elevated
                    // process never returns to OnStartup.
                    Environment.Exit(0);
                }
            }
            return isAdmin;
        }
    }
}
