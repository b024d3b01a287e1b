/*
 * Holds a uniform call result with code, text, data and url, plus fluent setters that set a status
 * code and return the same instance.
 */
namespace AlneVel.Core.Model
{
    /// <summary>
    /// 用于统一返回的结果类
    /// </summary>
    public class ResultEntity
    {
        public string code { get; set; }

        public string message { get; set; }
        public string msg { get; set; }

        public object data { get; set; }

        public string url { get; set; }

        public bool ReadIsOk()
        {
            // Success means the code is "200" or "ok"; null or any other code, including "102" and
            // "103", reads as not ok.
            return "200" == this.code || "ok" == this.code;
        }


        public ResultEntity LetIsOk(bool isok)
        {
            // Only the code changes here; message and msg keep whatever they held.
            if (isok)
                this.code = "200";
            else
                this.code = "error";

            return this;
        }


        public ResultEntity Let102()
        {
            this.code = "102";
            return this;
        }
        public ResultEntity Let103()
        {
            this.code = "103";
            return this;
        }
        public ResultEntity LetNetError()
        {
            this.code = "net error";
            // These two setters fill message but never msg, so code that reads msg sees nothing
            // new.
            this.message = "网络异常，请求失败";
            return this;
        }

        public ResultEntity LetRequestFail()
        {
            this.code = "request fail";
            this.message = "请求失败";
            return this;
        }

    }

}
