// Stand-in for the update server that the installer downloads from: not the real server, only
// enough of it for an install or update to run against this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace UpdateServer
{
    public class Program
    {
        private static string basePath;
        private static string zipName;
        private static string zipPath;
        private static byte[] versionJson;

        /// <summary>
        /// UpdateServer.exe packageFolder version description prefix, e.g.
        /// UpdateServer.exe package 5.0.1 "first release" http://127.0.0.1:8080/clientapp/
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: UpdateServer packageFolder version description prefix");
                return 2;
            }
            string packageFolder = args[0];
            string version = args[1];
            string prefix = args[3].EndsWith("/") ? args[3] : args[3] + "/";

            basePath = new Uri(prefix).AbsolutePath;
            zipName = "SourceV" + version + ".zip";
            zipPath = Path.Combine(Path.GetTempPath(), "UpdateServer-" + zipName);
            File.Delete(zipPath);
            ZipFile.CreateFromDirectory(packageFolder, zipPath, CompressionLevel.Optimal, false);

            var currentVersion = new Dictionary<string, object> { { "version", version }, { "description", args[2] } };
            versionJson = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(
                new Dictionary<string, object> { { "currentVersion", currentVersion } }));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Serving " + zipName + " at " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // A client may leave a response unread; the next request must not wait behind it.
                new Thread(() => Answer(context)) { IsBackground = true }.Start();
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                string rest = context.Request.HttpMethod == "GET" && path.StartsWith(basePath) ? path.Substring(basePath.Length) : null;
                Console.WriteLine(context.Request.HttpMethod + " " + path);
                if (rest == "conf/SourceZipVersion.json" || rest == "conf/Versions.json")
                {
                    response.ContentType = "application/json; charset=utf-8";
                    response.ContentLength64 = versionJson.Length;
                    response.OutputStream.Write(versionJson, 0, versionJson.Length);
                }
                else if (rest == zipName)
                {
                    response.ContentType = "application/zip";
                    using (FileStream zip = File.OpenRead(zipPath))
                    {
                        response.ContentLength64 = zip.Length;
                        zip.CopyTo(response.OutputStream);
                    }
                }
                else
                {
                    response.StatusCode = 404;
                }
            }
            catch (Exception ex)
            {
                // The client went away before it read the whole answer.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                try { response.Close(); } catch (Exception) { }
            }
        }
    }
}
