using AlneVel.Core.Model;
using Xunit;

namespace AlneVel.Tests
{
    public class InstallPathEntityTests
    {
        [Fact]
        public void PackageLayout_SourcesFromBasePathAndExesFromTarget()
        {
            InstallPathEntity entity = new InstallPathEntity
            {
                BasePath = @"C:\TornetixMaster5",
                TargetPath_Application_TornetixMaster = @"D:\Program Files\TornetixMaster5"
            };

            Assert.Equal(@"C:\TornetixMaster5\Source.zip", entity.SourceBaseFile);
            Assert.Equal(@"C:\TornetixMaster5\Source", entity.SourceBasePath);
            Assert.Equal(@"C:\TornetixMaster5\Source\Application\TornetixMaster5", entity.InstallPath_Source_Application_TornetixMaster);
            Assert.Equal(@"C:\TornetixMaster5\Source\ProgramData_TORNETIX5\Addins", entity.InstallPath_Source_ProgramData_Addins_Revit);
            Assert.Equal(@"C:\TornetixMaster5\Source\ProgramData_TORNETIX5\TornetixMaster5", entity.InstallPath_Source_ProgramData_TornetixMaster);
            Assert.Equal(@"C:\TornetixMaster5\Source\ProgramData_TORNETIX5\NwPlugins", entity.InstallPath_Source_ProgramData_NwPlugins_Navisworks);
            Assert.Equal(@"C:\TornetixMaster5\Source\ProgramData_TORNETIX5\Bentley\TornetixMaster5.cfg", entity.InstallPath_Source_ProgramData_Bentley_MicroStation);
            Assert.Equal(@"D:\Program Files\TornetixMaster5\TornetixMaster5.exe", entity.TargetPath_Application_TornetixMaster_Exe);
            Assert.Equal(@"D:\Program Files\TornetixMaster5\uninstallbdip\AlneVel.exe", entity.TargetPath_Application_TornetixMaster_UninstallExe);

            // A folder that already ends with the separator does not get a second one.
            entity.BasePath = @"C:\TornetixMaster5\";
            Assert.Equal(@"C:\TornetixMaster5\Source.zip", entity.SourceBaseFile);
        }
    }
}
