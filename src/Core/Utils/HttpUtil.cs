using System.IO;
using System.Net;
using System.Text;

namespace AlneVel.Core.Utils
{
    public class HttpUtil
    {
        /// <summary>
        /// GET 请求，返回响应内容；失败时抛出异常
        /// </summary>
        public static string HttpGet(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
