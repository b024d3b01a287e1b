using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneVel.Core.Model;
using AlneVel.Core.Service;
using AlneVel.Core.Utils;
using Xunit;

namespace AlneVel.Tests
{
    public class InstallProcessServiceTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "alnevel-copy-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private static void Write(string path, string content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        [Fact]
        public void CopyFileList_CopiesTreeRecordsTargetsAndReportsProgress()
        {
            string source = Path.Combine(root, "Source", "Application", "TornetixMaster5");
            string target = Path.Combine(root, "Program", "TornetixMaster5");
            Write(Path.Combine(source, "TornetixMaster5.exe"), "exe");
            Write(Path.Combine(source, "dll", "a.dll"), "a");
            Write(Path.Combine(source, "dll", "x64", "b.dll"), "b");
            Write(Path.Combine(source, "locked.dll"), "new");
            // Already installed with the same bytes: left as it is, still part of the install.
            Write(Path.Combine(target, "dll", "a.dll"), "a");
            // A target in use can't be overwritten, so it is left out of the install list.
            Write(Path.Combine(target, "locked.dll"), "old");

            List<FileInfo> files = new List<FileInfo>();
            FileAccessHelper.FindAllSubFile(source, files, true);
            FileAccessHelper.FindAllSubFile(Path.Combine(root, "Source", "Missing"), files, true);
            Assert.Equal(4, files.Count);

            List<int> percents = new List<int>();
            BaseService.OnClickMouseDelegate listener = (code, data, sender, e) =>
            {
                if (code == "install_process_doing") percents.Add(((ModelData)data).Percent);
            };
            ModelData modelData = new ModelData { PercentPre = 20, Percent = 20, FileCountTotal = files.Count };
            InstallfileListEntity installList = new InstallfileListEntity();
            EventBusService.Instance.OnClickMouse += listener;
            using (File.Open(Path.Combine(target, "locked.dll"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                InstallProcessService.Instance.CopyFileList(files, source, target, modelData, 70, installList);
            }
            EventBusService.Instance.OnClickMouse -= listener;

            Assert.Equal("exe", File.ReadAllText(Path.Combine(target, "TornetixMaster5.exe")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(target, "dll", "x64", "b.dll")));
            Assert.Equal(new[]
            {
                Path.Combine(target, "TornetixMaster5.exe"),
                Path.Combine(target, "dll", "a.dll"),
                Path.Combine(target, "dll", "x64", "b.dll"),
            }.OrderBy(p => p), installList.FileList.OrderBy(p => p));
            Assert.Equal(3, modelData.FileCountCopySuccess);
            // 20 + n * 70 / 4 for each file copied.
            Assert.Equal(new[] { 37, 55, 72 }, percents);
        }
    }
}
