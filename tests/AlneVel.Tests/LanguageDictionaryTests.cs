using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace AlneVel.Tests
{
    public class LanguageDictionaryTests
    {
        [Fact]
        public void EveryKeyTheScreensAndCodeLookUpIsInEachLanguage()
        {
            string src = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(src, "src"))) src = Path.GetDirectoryName(src.TrimEnd('/', '\\'));
            src = Path.Combine(src, "src");

            string screens = string.Concat(Directory.GetFiles(src, "*.xaml", SearchOption.AllDirectories).Select(File.ReadAllText));
            string code = string.Concat(Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories).Select(File.ReadAllText));
            var keys = Regex.Matches(screens, @"\{DynamicResource (\w+)\}").Cast<Match>()
                .Concat(Regex.Matches(code, @"GetDefaultLanguageString\(""(\w+)""\)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.Contains("install_now", keys);

            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            foreach (string language in new[] { "Chinese", "English", "ChineseTradition" })
            {
                var defined = XDocument.Load(Path.Combine(src, "Helpers", "Languages", language + ".xaml"))
                    .Root.Elements().Select(e => (string)e.Attribute(x + "Key")).ToList();
                Assert.Empty(keys.Except(defined).Select(k => language + ": " + k));
            }
        }
    }
}
