using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using AlneVel.Core.Task;
using Xunit;

namespace AlneVel.Tests
{
    public class DownloadThreadTaskTests : IDisposable
    {
        private readonly string savePath = Path.Combine(Path.GetTempPath(), "alnevel-download-" + Guid.NewGuid().ToString("N") + ".zip");
        private readonly HttpListener listener = new HttpListener();
        private readonly string prefix;

        public DownloadThreadTaskTests()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
        }

        public void Dispose()
        {
            listener.Close();
            File.Delete(savePath);
        }

        private Task Serve(byte[] body, int statusCode)
        {
            return Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                context.Response.StatusCode = statusCode;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
        }

        [Fact]
        public async Task RunMethod_SavesBodyAndReportsStartProgressDone()
        {
            byte[] body = new byte[300000];
            new Random(5).NextBytes(body);
            File.WriteAllText(savePath, "an older, longer package file that is replaced");
            Task server = Serve(body, 200);
            DownloadThreadTask task = new DownloadThreadTask();
            List<string> events = new List<string>();
            long lastSize = 0;
            bool ordered = true;
            task.eventDownloadStart += size => events.Add("start " + size);
            task.eventDownloadIng += size => { ordered &= size > lastSize; lastSize = size; events.Add("ing"); };
            task.eventDownloadDone += () => events.Add("done");

            task.RunMethod(prefix + "SourceV1.zip", savePath, body.Length);
            await server;

            Assert.Equal(body, File.ReadAllBytes(savePath));
            Assert.Equal("start " + body.Length, events[0]);
            Assert.Equal("done", events[events.Count - 1]);
            Assert.True(events.Count > 3);
            Assert.True(ordered);
            Assert.Equal(body.Length, lastSize);
        }

        [Fact]
        public async Task RunMethod_FailedDownloadRaisesNoDone()
        {
            Task server = Serve(new byte[0], 404);
            DownloadThreadTask task = new DownloadThreadTask();
            bool done = false;
            task.eventDownloadDone += () => done = true;

            task.RunMethod(prefix + "SourceV1.zip", savePath, 0);
            await server;

            Assert.False(done);
        }
    }
}
