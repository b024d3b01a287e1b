/*
 * Checks, before installing, whether any watched program is running and whether the older patch
 * installs are registered, and reports the outcome through EventBusService. Start runs
 * CheckProcess synchronously while Running is true, so a Start made during that run does nothing.
 * CheckProcess refills the shared AppData.CheckProcessData object and returns it.
 */
using AlneVel.Core.Commons;
using AlneVel.Core.Model;
using AlneVel.Core.Service;
using AlneVel.Core.Utils;
using AlneVel.Helpers.Languages;
using System;
using System.Diagnostics;

namespace AlneVel.Core.Service
{
    /// <summary>
    /// 安装前的检查，检查是否有前置操作
    /// </summary>
    public class InstallCheckService : BaseService
    {
        private static InstallCheckService instance;

        /// <summary>
        /// Lazily created shared instance; the setter lets another instance take its place.
        /// </summary>
        public static InstallCheckService Instance
        {
            get
            {
                if (instance == null) instance = new InstallCheckService();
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
                CheckProcess();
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
        public CheckProcessEntity CheckProcess(bool invokeEvent = true)
        {
            if (invokeEvent) EventBusService.Instance.OnClickMouseInvoke("install_check_start", null, null, null);

            Process currentprocess = System.Diagnostics.Process.GetCurrentProcess();
            Process[] processes = System.Diagnostics.Process.GetProcesses();

            // Reset returns the shared object itself, so every call hands back the same instance
            // and earlier results are overwritten.
            CheckProcessEntity checkProcessEntity = AppData.CheckProcessData.Reset();
                // With one process or none, the install flags are not refreshed and
                // install_check_done is not raised, but the reset object is still returned.
                if (processes.Length > 1)
            {
                String processNames = string.Empty;
                foreach (Process p in processes)
                {
                    checkProcessEntity.CheckProcessName(p.ProcessName);
                }
                checkProcessEntity.HasInstallOne = HasInstallOne();
                checkProcessEntity.HasInstallTwo = HasInstallTwo();
                if (invokeEvent) EventBusService.Instance.OnClickMouseInvoke("install_check_done", checkProcessEntity, null, null);
            }
            return checkProcessEntity;
        }

        public bool HasInstallOne()
        {
            // A registry entry found by RegistryKeyUtil counts as installed.
            var reg = RegistryKeyUtil.ReadInstallMicroMasterOne();
            return reg != null;
        }
        public bool HasInstallTwo()
        {
            var reg = RegistryKeyUtil.ReadInstallMicroMasterTwo();
            return reg != null;
        }
    }
}
