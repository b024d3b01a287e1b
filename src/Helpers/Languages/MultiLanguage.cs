/*
 * Switches the WPF application's string resources between language dictionaries and looks up
 * translated strings. The language name comes from the registry through InstallHelper, with
 * "Chinese" used when nothing is stored. A name maps to the merged dictionary whose source is
 * Helpers\Languages\<name>.xaml. SetDefaultLanguage must run before GetDefaultLanguageString,
 * because it fills the shared dictionaryList that lookups search.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace AlneVel.Helpers.Languages
{
    /// <summary>
    /// 多语言处理类
    /// </summary>
    class MultiLanguage
    {
        /// <summary>
        /// Snapshot of the application's merged dictionaries, retaken on every SetDefaultLanguage
        /// call and null until the first call.
        /// </summary>
        public static List<ResourceDictionary> dictionaryList;
        /// <summary>
        /// 获取系统默认语言
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultSystemLanguage()
        {
            // Returns a culture name such as "en-US". The other methods here work with stored
            // names such as "Chinese" instead.
            string strlang = Thread.CurrentThread.CurrentCulture.Name;
            return strlang;
        }

        /// <summary>
        /// 获取当前语言
        /// </summary>
        public static string GetDefaultLanguage()
        {
            string strLang = string.Empty;
            // 获取注册表中的默认语言
            strLang = InstallHelper.TornetixMicroLanguagesInfo();
            if (string.IsNullOrEmpty(strLang))
            {
                strLang = "Chinese";
            }

            return strLang;
        }

        /// <summary>
        /// 初始化项目启动多语言
        /// </summary>
        public static void SetDefaultLanguage()
        {
            SetDefaultLanguage(GetDefaultLanguage());
        }

        /// <summary>
        /// 设置当前语言
        /// </summary>
        /// <param name="lang">语言</param>
        public static void SetDefaultLanguage(string lang)
        {
            // 初始化多语言字典
            dictionaryList = new List<ResourceDictionary>();
            // The method first snapshots the merged dictionaries. It then builds the source path,
            // so a stored English gives Helpers\Languages\English.xaml, and finds that dictionary
            // by an exact, case-sensitive match on Source.OriginalString. Removing and re-adding
            // the dictionary moves it to the end, and WPF resolves duplicate keys from the last
            // merged dictionary, so its strings win. Finally the chosen name is stored in the
            // registry.
            foreach (ResourceDictionary dictionary in Application.Current.Resources.MergedDictionaries)
            {
                dictionaryList.Add(dictionary);
            }

            // 需要切换的目标语言
            string requestedCulture = @"Helpers\Languages\" + lang + ".xaml";
            // 获取当前使用的语言
            ResourceDictionary resourceDictionary =
                dictionaryList.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));
            // 清除当前语言
            Application.Current.Resources.MergedDictionaries.Remove(resourceDictionary);
            // 切换目标语言
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);

            // 记录语言到配置信息
            InstallHelper.UpdateTornetixMicroLanguagesInfo(lang);
        }

        /// <summary>
        /// 获取对应语言的语言字符串
        /// </summary>
        /// <param name="langStr"></param>
        /// <returns></returns>
        public static string GetDefaultLanguageString(string langStr)
        {
            // Uses the language stored in the registry at call time, which SetDefaultLanguage
            // keeps equal to the one it last applied.
            string lang = GetDefaultLanguage();

            // 获取当前使用的语言词库
            string requestedCulture = @"Helpers\Languages\" + lang + ".xaml";
            // 获取当前使用的语言
            ResourceDictionary resourceDictionary =
                dictionaryList.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));

            // A missing key and a non-string value both give null here, which the check below
            // turns into an empty string.
            var langValue = resourceDictionary[langStr] as string;
            if (string.IsNullOrEmpty(langValue))
            {
                langValue = "";
            }
            return langValue;
        }
    }
}
