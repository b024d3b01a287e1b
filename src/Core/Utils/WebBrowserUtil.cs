using AlneVel.Core.Log;
using System;
using System.Diagnostics;

namespace AlneVel.Core.Utils
{
    public class WebBrowserUtil
    {
        /// <summary>
        /// 用默认浏览器打开网址，失败只记录日志
        /// </summary>
        public static void OpenUrl(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                LogService.PageLog(ex.Message);
            }
        }
    }
}
