using AlneVel.Core.Model;
using Xunit;

namespace AlneVel.Tests
{
    public class CheckProcessEntityTests
    {
        [Fact]
        public void CheckProcessName_FlagsEachProgramInAnyCase()
        {
            CheckProcessEntity entity = new CheckProcessEntity();
            entity.CheckProcessName("explorer").CheckProcessName("Revit.exe");
            Assert.False(entity.HasExe);

            Assert.True(entity.CheckProcessName("Revit").HasRevitExe);
            Assert.True(entity.CheckProcessName("ROAMER").HasNavisworksExe);
            Assert.True(entity.CheckProcessName("TornetixMaster5").HasTornetixMasterExe);
            Assert.True(entity.CheckProcessName("MicroStation").HasMicrostationExe);
            Assert.True(entity.CheckProcessName("OpenPlantModeler").HasOpenPlantModelerExe);
        }

        [Fact]
        public void HasExe_FollowsRunningProgramsAndResetKeepsInstallFlags()
        {
            CheckProcessEntity entity = new CheckProcessEntity { HasInstallOne = true, HasInstallTwo = true };
            Assert.False(entity.HasExe);
            Assert.True(entity.CheckProcessName("openplantmodeler").HasExe);

            entity.Reset();

            Assert.False(entity.HasExe);
            Assert.False(entity.HasOpenPlantModelerExe);
            Assert.True(entity.HasInstallOne);
            Assert.True(entity.HasInstallTwo);
        }
    }
}
