using AlneVel.Core.Model;
using AlneVel.Core.Utils;
using Xunit;

namespace AlneVel.Tests
{
    public class InstallFileListTests
    {
        [Fact]
        public void FileList_CarriesFromInstallToUninstall()
        {
            InstallfileListEntity installed = new InstallfileListEntity { InstallPath = @"D:\TornetixMaster5" };
            installed.FileList.Add(@"D:\TornetixMaster5\TornetixMaster5.exe");
            installed.RegeditClassesRoot.Add("TornetixMaster5");
            installed.RegeditUninstall.Add("TornetixMaster5");

            InstallfileListEntity read = JsonHelper.Deserialize<InstallfileListEntity>(JsonHelper.Serialize(installed));

            Assert.Equal(@"D:\TornetixMaster5", read.InstallPath);
            Assert.Equal(installed.FileList, read.FileList);
            Assert.Equal(installed.RegeditClassesRoot, read.RegeditClassesRoot);
            Assert.Equal(installed.RegeditUninstall, read.RegeditUninstall);
            // No list file: the uninstall finds nothing to remove.
            Assert.Null(JsonHelper.Deserialize<InstallfileListEntity>(null));
        }
    }
}
