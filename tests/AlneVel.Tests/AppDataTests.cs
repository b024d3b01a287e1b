using AlneVel.Core.Commons;
using Xunit;

namespace AlneVel.Tests
{
    public class AppDataTests
    {
        [Fact]
        public void StartArgument_UninstallMatchesByPrefixAndUninstallNowExactly()
        {
            AppData.Callby = "-uninstallnow";
            Assert.True(AppData.IsCallbyUninstall);
            Assert.True(AppData.IsCallbyUninstallNow);

            AppData.Callby = "-uninstall";
            Assert.True(AppData.IsCallbyUninstall);
            Assert.False(AppData.IsCallbyUninstallNow);

            AppData.Callby = null;
            Assert.False(AppData.IsCallbyUninstall);
            Assert.False(AppData.IsCallbyUninstallNow);
        }
    }
}
