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
    }
}
