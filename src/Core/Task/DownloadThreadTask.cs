using AlneVel.Core.Log;
using System;
using System.IO;
using System.Net;

namespace AlneVel.Core.Task
{
    /// <summary>
    /// 下载文件，并报告开始、进度与完成
    /// </summary>
    public class DownloadThreadTask
    {
        public delegate void DownloadStartDelegate(long totalSize);
        public delegate void DownloadIngDelegate(long curDownloadSize);
        public delegate void DownloadDoneDelegate();
        public event DownloadStartDelegate eventDownloadStart;
        public event DownloadIngDelegate eventDownloadIng;
        public event DownloadDoneDelegate eventDownloadDone;

        /// <summary>
        /// A failed download is logged and raises no done event, so no partial package is
        /// installed.
        /// </summary>
        public void RunMethod(string url, string savePath, long totalSize)
        {
            try
            {
                eventDownloadStart?.Invoke(totalSize);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (WebResponse response = request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(savePath, FileMode.Create))
                {
                    byte[] buffer = new byte[81920];
                    long curDownloadSize = 0;
                    int size;
                    while ((size = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, size);
                        curDownloadSize += size;
                        eventDownloadIng?.Invoke(curDownloadSize);
                    }
                }
                eventDownloadDone?.Invoke();
            }
            catch (Exception ex)
            {
                LogService.PageLog("下载文件失败--" + url + "--" + ex.Message);
            }
        }
    }
}
