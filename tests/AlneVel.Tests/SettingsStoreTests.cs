using System;
using System.IO;
using AlneVel.Core.Utils;
using Xunit;

namespace AlneVel.Tests
{
    public class SettingsStoreTests
    {
        private const string SubKey = @"SOFTWARE\BIM\BDIPMASTER5";

        [Fact]
        public void SavedValueReadsBackExactlyAndUnsavedNameIsNotTrue()
        {
            string runPath = @"D:\软件 目录\TornetixMaster5\TornetixMaster5.exe";
            RegistryKeyUtil.SaveSubKeyValue(null, SubKey, "TornetixMicroRunPath", runPath);
            Assert.Equal(runPath, RegistryKeyUtil.ReadSubKeyValue(null, SubKey, "TornetixMicroRunPath"));

            // Closing the window writes an empty flag, which lets the next start through.
            RegistryKeyUtil.SaveSubKeyValue(null, SubKey, "testRunFlag", "true");
            RegistryKeyUtil.SaveSubKeyValue(null, SubKey, "testRunFlag", "");
            Assert.Equal("", RegistryKeyUtil.ReadSubKeyValue(null, SubKey, "testRunFlag"));

            Assert.NotEqual("true", RegistryKeyUtil.ReadSubKeyValue(null, SubKey, "neverSaved"));
        }

        [Fact]
        public void SavingTheLogoAgainReplacesTheEarlierCopy()
        {
            string folder = Path.Combine(Path.GetTempPath(), "alnevel-logo-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "old.png"), "old");
            File.WriteAllText(Path.Combine(folder, "new.png"), "new");

            Assert.True(RegistryKeyUtil.SaveLogoPngValue(null, SubKey, "testLogo", Path.Combine(folder, "old.png")));
            Assert.True(RegistryKeyUtil.SaveLogoPngValue(null, SubKey, "testLogo", Path.Combine(folder, "new.png")));

            Assert.Equal("new", File.ReadAllText(Path.Combine(DriverUtil.PragramData_TornetixMaster, "Cache", "testLogo.png")));
            Directory.Delete(folder, true);
        }
    }
}
