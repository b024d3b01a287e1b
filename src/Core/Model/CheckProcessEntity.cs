/*
 * Records which of five watched programs are running and whether the two older patch installs
 * exist, then turns that into a message for the user. A caller clears the process flags with
 * Reset, feeds every running process name to CheckProcessName, and sets HasInstallOne and
 * HasInstallTwo itself. HasExe and ErrorMsg read the flags afterward. Reset and CheckProcessName
 * both return the same instance, so calls can be chained.
 */
using AlneVel.Helpers.Languages;
using System;

namespace AlneVel.Core.Model
{
    /// <summary>
    /// 检查程序的类型
    /// </summary>
    public class CheckProcessEntity
    {
        /// <summary>
        /// 是否启动了 revit
        /// </summary>
        public bool HasRevitExe { get; set; }
        /// <summary>
        /// 是否启动了 navisworks roamer
        /// </summary>
        public bool HasNavisworksExe { get; set; }
        /// <summary>
        /// 是否启动了 TornetixMaster5.exe
        /// </summary>
        public bool HasTornetixMasterExe { get; set; }
        /// <summary>
        /// 是否启动了 microstation
        /// </summary>
        public bool HasMicrostationExe { get; set; }
        /// <summary>
        /// 是否启动了 openplantmodeler
        /// </summary>
        public bool HasOpenPlantModelerExe { get; set; }
        /// <summary>
        /// 是否安装过 TornetixMaster5MirosoftPatch.dll
        /// </summary>
        public bool HasInstallOne { get; set; }
        /// <summary>
        /// 是否安装过 TornetixMaster5MirosoftPatch2017/TornetixMaster5MirosoftPatch2018.dll
        /// </summary>
        public bool HasInstallTwo { get; set; }


        /// <summary>
        /// 初始化为新的
        /// </summary>
        /// <returns></returns>
        public CheckProcessEntity Reset()
        {
            // Only the five process flags are cleared; HasInstallOne and HasInstallTwo keep their
            // values until a caller assigns them again.
            this.HasRevitExe = false;
            this.HasNavisworksExe = false;
            this.HasTornetixMasterExe = false;
            this.HasMicrostationExe = false;
            this.HasOpenPlantModelerExe = false;
            return this;
        }

        /// <summary>
        /// 检查程序
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public CheckProcessEntity CheckProcessName(string processName)
        {
            // The name is lowered and must equal a name field exactly, so "Revit" sets HasRevitExe
            // but "RevitWorker" matches nothing. A null name throws here. Flags are only set,
            // never cleared, so one call per running process accumulates the result.
            processName = processName.ToLower();
            if (RevitExeName.Equals(processName))
            {
                this.HasRevitExe = true;
            }
            else if (NavisworksExeName.Equals(processName))
            {
                this.HasNavisworksExe = true;
            }
            else if (TornetixMasterExeName.Equals(processName))
            {
                this.HasTornetixMasterExe = true;
            }
            else if (MicrostationExeName.Equals(processName))
            {
                this.HasMicrostationExe = true;
            }
            else if (OpenPlantModelerExeName.Equals(processName))
            {
                this.HasOpenPlantModelerExe = true;
            }
            return this;
        }

        /// <summary>
        /// These names are lowercase and have no extension because they are compared with the
        /// lowered process name; a name with capitals here would never match.
        /// </summary>
        public string RevitExeName = "revit";
        public string NavisworksExeName = "roamer";
        /// <summary>
        /// The installed program runs as TornetixMaster5.exe.
        /// </summary>
        public string TornetixMasterExeName = "tornetixmaster5";
        public string MicrostationExeName = "microstation";
        public string OpenPlantModelerExeName = "openplantmodeler";

        /// <summary>
        /// True when any of the five process flags is set; the two install flags do not count.
        /// </summary>
        public bool HasExe
        {
            get
            {
                return this.HasRevitExe || this.HasNavisworksExe || this.HasTornetixMasterExe || this.HasMicrostationExe || this.HasOpenPlantModelerExe;
            }
        }

        /// <summary>
        /// When a program is detected, the names are joined and put into the localized
        /// "detected_close" text; for Revit and MicroStation the argument is " ( Revit ) (
        /// MicroStation )". Otherwise the localized "passed_the_test" text is returned.
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                string msg = string.Empty;
                if (this.HasExe)
                {
                    var processNames = string.Empty;
                    // Every detected program is named, in this order.
                    if (this.HasRevitExe) processNames += " ( Revit )";
                    if (this.HasNavisworksExe) processNames += " ( Navisworks )";
                    if (this.HasTornetixMasterExe) processNames += string.Format(" ( {0} )", MultiLanguage.GetDefaultLanguageString("appName"));
                    if (this.HasMicrostationExe) processNames += " ( MicroStation )";
                    if (this.HasOpenPlantModelerExe) processNames += " ( OpenPlantModeler )";
                    msg = string.Format(MultiLanguage.GetDefaultLanguageString("detected_close"), processNames);
                }
                else
                {
                    msg = MultiLanguage.GetDefaultLanguageString("passed_the_test");
                }
                return msg;
            }
        }
    }
}
