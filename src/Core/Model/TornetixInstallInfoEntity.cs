/*
 * Describes an installed program in the shape of a Windows uninstall registry entry, and splits
 * its uninstall command into a program path and arguments. Contact, Publisher and CompanyName all
 * read one company name field, and the link properties start with the company web address.
 * DisplayIcon and UninstallString build their value from InstallLocation and UninstallExePath on
 * first read and then keep it. ReadIsInstallerVersionOne and ReadIsInstallerVersionTwo tell which
 * installer generation wrote the entry, and UninstallString2Part prepares the command that removes
 * an older install.
 */
using AlneVel.Core.Commons;
using System;
using System.ComponentModel;

namespace AlneVel.Core.Model
{
    public class TornetixInstallInfoEntity
    {
        /// <summary>
        /// 注册名称
        /// </summary>
        public string RegistryKeyNodeName { get; set; }

        #region 必须存储项

        /// <summary>
        /// 公司名称
        /// </summary>
        public string Contact
        {
            get
            {
                return companyName;
            }
        }
        /// <summary>
        /// 安装根目录
        /// </summary>
        public string InstallLocation { get; set; }
        /// <summary>
        /// 程序名称
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// 安装版本号
        /// </summary>
        public string DisplayVersion { get; set; }
        /// <summary>
        /// Starts as the company address, as do urlInfoAbout and companyUrl; each one can be
        /// overwritten independently.
        /// </summary>
        private string helpLink = InstallInfoDefine.CompanyUrl;
        /// <summary>
        /// 帮助链接
        /// </summary>
        public string HelpLink
        {
            get
            {
                return helpLink;
            }
            set
            {
                helpLink = value;
            }
        }
        /// <summary>
        /// NoModify and NoRepair default to 1; in a Windows uninstall entry, a value of 1 hides the
        /// modify and repair options.
        /// </summary>
        private int noModify = 1;
        public int NoModify
        {
            get
            {
                return noModify;
            }
            set
            {
                noModify = value;
            }
        }
        private int noRepair = 1;
        public int NoRepair
        {
            get
            {
                return noRepair;
            }
            set
            {
                noRepair = value;
            }
        }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string Publisher
        {
            get
            {
                return companyName;
            }
        }
        private string urlInfoAbout = InstallInfoDefine.CompanyUrl;
        /// <summary>
        /// 公司网地
        /// </summary>
        public string URLInfoAbout
        {
            get
            {
                return urlInfoAbout;
            }
            set
            {
                urlInfoAbout = value;
            }
        }
        private string uninstallExePath;
        /// <summary>
        /// 卸载应用程序的路径
        /// </summary>
        public string UninstallExePath
        {
            get
            {
                return uninstallExePath;
            }
            set
            {
                uninstallExePath = value;
            }
        }

        public string InstallerVersion { get; set; }
        #endregion

        #region 自定义配置
        private string displayIcon;
        /// <summary>
        /// 应用程序的图标路径
        /// </summary>
        public string DisplayIcon
        {
            get
            {
                // Built once, while still empty and InstallLocation is set: D:\App gives
                // "D:\App\resources\dll\logo.ico" with the quotes. The value is kept, so a later
                // change to InstallLocation does not change it.
                if (string.IsNullOrEmpty(displayIcon) && !string.IsNullOrEmpty(InstallLocation)) { displayIcon = "\"" + string.Format("{0}\\resources\\dll\\logo.ico", InstallLocation) + "\""; }
                return displayIcon;
            }
            set
            {
                displayIcon = value;
            }
        }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName
        {
            get
            {
                return companyName;
            }
            set
            {
                companyName = value;
            }
        }
        /// <summary>
        /// This is the single backing field for CompanyName, Contact and Publisher, so setting
        /// CompanyName changes all three.
        /// </summary>
        private string companyName = InstallInfoDefine.CompanyName;
        /// <summary>
        /// 公司网址
        /// </summary>
        public string CompanyUrl
        {
            get
            {
                return companyUrl;
            }
            set
            {
                companyUrl = value;
            }
        }
        private string companyUrl = InstallInfoDefine.CompanyUrl;

        private string uninstallString;
        /// <summary>
        /// 调用卸载程序的命令
        /// </summary>
        public string UninstallString
        {
            get
            {
                if (string.IsNullOrEmpty(uninstallString))
                {
                    if (!string.IsNullOrEmpty(uninstallExePath)) { uninstallString = "\"" + UninstallExePath + "\" \"-uninstall\""; }

                    return uninstallString;
                }
                else
                {
                    return uninstallString;
                }
            }
            set
            {
                uninstallString = value;
            }
        }
        #endregion

        /// <summary>
        /// 判断是否是老版本的安装命令（没有 Version 或者有Version为一代）
        /// </summary>
        /// <returns></returns>
        public bool ReadIsInstallerVersionOne()
        {
            // True for an entry that has no InstallerVersion or the first-generation value, and
            // that has a stored uninstall command. It reads the field, not the property, so a
            // command derived from UninstallExePath counts only after UninstallString has been
            // read or set.
            return (
                string.IsNullOrEmpty(InstallerVersion) || InstallInfoDefine.安装程序版本_一代 == InstallerVersion
                ) && (!string.IsNullOrEmpty(uninstallString));
        }
        public bool ReadIsInstallerVersionTwo()
        {
            // Needs the exact second-generation version value and a stored uninstall command; an
            // empty InstallerVersion never qualifies here.
            return InstallInfoDefine.安装程序版本_二代 == InstallerVersion && !string.IsNullOrEmpty(uninstallString);
        }


        /// <summary>
        /// 拆分卸载字符串
        /// UninstallString "C:\Program Files (x86)\Tornetix\TornetixMaster5\unins000.exe" "/U:C:\Program Files (x86)\Tornetix\TornetixMaster5\TornetixMaster5.InstallerXml"
        /// UninstallString "C:\Program Files (x86)\Tornetix\TornetixMaster\unins000.exe" "-uninstall"
        /// </summary>
        /// <returns></returns>
        public UninstallStringEntity UninstallString2Part()
        {
            UninstallStringEntity uninstallStringEntity = new UninstallStringEntity();
            // 1，5.0版本，存在 BUG，卸载注册表会在A S I V E之内，需要截取  /U:C:\Program Files (x86)\Tornetix\TornetixMaster
            var key1 = "\"/U:";
            if (!string.IsNullOrEmpty(this.UninstallString) && this.UninstallString.IndexOf(key1) > 0)
            {
                var index = this.UninstallString.IndexOf(key1);
                uninstallStringEntity.ExeArgs = this.UninstallString.Substring(index);
                uninstallStringEntity.ExePath = this.UninstallString.Substring(0, index).Trim();
            }

            // The second form is tried only when the first did not give a result that ReadIsOk
            // accepts; its arguments are then rewritten to -uninstallnow. Replace changes every
            // -uninstall in the arguments.
            if (!uninstallStringEntity.ReadIsOk())
            {
                // 2,5.1版本，卸载只识别这个格式  uinstallString= "C:\Program Files (x86)\Tornetix\TornetixMaster\unins000.exe" "-uninstall"
                var key2 = "\"-uninstall";
                if (!string.IsNullOrEmpty(this.UninstallString) && this.UninstallString.IndexOf(key2) > 0)
                {
                    var index = this.UninstallString.IndexOf(key2);
                    uninstallStringEntity.ExeArgs = this.UninstallString.Substring(index);
                    uninstallStringEntity.ExePath = this.UninstallString.Substring(0, index).Trim();
                    if (!string.IsNullOrEmpty(uninstallStringEntity.ExeArgs))
                    {
                        uninstallStringEntity.ExeArgs = uninstallStringEntity.ExeArgs.Replace("-uninstall", "-uninstallnow");
                    }
                }
            }
            return uninstallStringEntity;
        }
    }
}
