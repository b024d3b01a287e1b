using Microsoft.Win32;
using System;
using AlneVel.Core.Utils;

namespace  AlneVel.Helpers
{
    public class InstallHelper
    {
        /// <summary>
        /// Opens the machine-wide hive in the view matching the OS bitness, so a 32-bit process on
        /// 64-bit Windows reads and writes the same keys as 64-bit tools rather than the
        /// WOW6432Node copy.
        /// </summary>
        public static RegistryKey REGISTRY_NODE_KEY = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, System.Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);

        /// <summary>
        /// Every value below lives under this one subkey of the machine hive, so writes need rights
        /// to that hive.
        /// </summary>
        public static String REGISTRY_SUB_KEY = "SOFTWARE\\BIM\\BDIPMASTER5";

        public static String REGISTRY_SUB_KEY_NAME = "InstallPath";
        public static String REGISTRY_SUB_KEY_NAME_CLIENTNO = "ClientNo";

        public static String REGISTRY_SUB_KEY_NAME_LOGIN_INFO = "TornetixMicroLoginInfo";
        public static String REGISTRY_SUB_KEY_NAME_RUN_PATH = "TornetixMicroRunPath";
        /// <summary>
        /// Read-only here; this class never writes the upload, token, server URL or server name
        /// values.
        /// </summary>
        public static String REGISTRY_SUB_KEY_NAME_UPLOAD_PATH = "uploadRevitInfo";

        public static String REGISTRY_SUB_KEY_NAME_TOKEN_INFO = "TornetixMicroTokenInfo";

        public static String REGISTRY_SUB_KEY_NAME_SERVERURL_INFO = "TornetixMicroServerUrlInfo";
        public static String REGISTRY_SUB_KEY_NAME_SERVERNAME_INFO = "TornetixMicroServerNameInfo";
        public static String REGISTRY_SUB_KEY_NAME_LANGUAGES = "TornetixMicroLanguagesInfo";

        /// <summary>
        /// Cleared by CleanIsRunInstallExe, which stores an empty string rather than deleting the
        /// value.
        /// </summary>
        public static String REGISTRY_SUB_KEY__NAME_ISRUNINSTALLEXE = "isRunInstallExe";

        /// <summary>
        /// Returns whatever RegistryKeyUtil.SaveSubKeyValue reports for the write.
        /// </summary>
        public static bool RegistrySaveInstallPath(String installPath)
        {
            return RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME, installPath);
        }

        public static bool RegistrySaveClientNo(String clientNo)
        {
            return RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_CLIENTNO, clientNo);
        }

        public static bool RegistrySaveLoginInfo(String loginInfo)
        {
            return RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_LOGIN_INFO, loginInfo);
        }

        public static bool RegistrySaveRunPath(String runPath)
        {
            return RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_RUN_PATH, runPath);
        }

        public static String RegistryReadInstallPath()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME);
        }


        public static String RegistryReadClientNo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_CLIENTNO);
        }

        public static String RegistryReadLoginInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_LOGIN_INFO);
        }

        public static String RegistryReadRunPath()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_RUN_PATH);
        }

        public static String RegistryReadUploadPath()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_UPLOAD_PATH);
        }


        public static String RegistryReadTokenInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_TOKEN_INFO);
        }

        public static String RegistryReadServerUrlInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_SERVERURL_INFO);
        }

        /// <summary>
        /// Despite its name this reads the server name value; it does not return a constant.
        /// </summary>
        public static String TornetixMicroServerNameInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_SERVERNAME_INFO);
        }

        public static String TornetixMicroLanguagesInfo()
        {
            return RegistryKeyUtil.ReadSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_LANGUAGES);
        }

        /// <summary>
        /// With no argument the stored language becomes "Chinese", the same fallback
        /// GetDefaultLanguage uses.
        /// </summary>
        public static void UpdateTornetixMicroLanguagesInfo(String language= "Chinese")
        {
            RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY_NAME_LANGUAGES, language);
        }

        /// <summary>
        /// Readers of this value see an empty string afterwards, not a missing value.
        /// </summary>
        public static void CleanIsRunInstallExe()
        {
            RegistryKeyUtil.SaveSubKeyValue(REGISTRY_NODE_KEY, REGISTRY_SUB_KEY, REGISTRY_SUB_KEY__NAME_ISRUNINSTALLEXE, "");
        }

    }
}
