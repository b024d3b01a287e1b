using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using AlneVel.Core.Utils;
using Xunit;

namespace AlneVel.Tests
{
    public class ZipHelperTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "alnevel-zip-" + Guid.NewGuid().ToString("N"));

        public ZipHelperTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void UnZip_DecodesGb2312NamesKeepsFoldersAndOverwrites()
        {
            string zipFile = Path.Combine(root, "Source.zip");
            using (ZipArchive archive = new ZipArchive(File.Create(zipFile), ZipArchiveMode.Create, false, Encoding.GetEncoding("gb2312")))
            {
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("Application/说明.txt").Open()))
                {
                    writer.Write("内容");
                }
            }
            string target = Path.Combine(root, "Source");
            Directory.CreateDirectory(Path.Combine(target, "Application"));
            File.WriteAllText(Path.Combine(target, "Application", "说明.txt"), "old");

            ZipHelper.UnZip(zipFile, target, true, "gb2312");

            Assert.Equal("内容", File.ReadAllText(Path.Combine(target, "Application", "说明.txt")));
        }

        [Fact]
        public void UnZip_BrokenZipThrows()
        {
            string zipFile = Path.Combine(root, "Source.zip");
            File.WriteAllText(zipFile, "not a zip");

            Assert.ThrowsAny<Exception>(() => ZipHelper.UnZip(zipFile, Path.Combine(root, "Source"), true, "gb2312"));
        }
    }
}
