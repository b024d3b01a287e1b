using ICSharpCode.SharpZipLib.Zip;
using System.Text;

namespace AlneVel.Core.Utils
{
    public class ZipHelper
    {
        /// <summary>
        /// 解压全部文件到目标目录，保留子目录；文件名按 encodingName 的代码页解码。压缩包损坏时抛出异常。
        /// </summary>
        public static void UnZip(string zipFile, string targetFolder, bool overwrite, string encodingName)
        {
            FastZip fastZip = new FastZip();
            fastZip.LegacyCodePage = Encoding.GetEncoding(encodingName).CodePage;
            fastZip.ExtractZip(zipFile, targetFolder, overwrite ? FastZip.Overwrite.Always : FastZip.Overwrite.Never,
                null, null, null, true, false);
        }
    }
}
