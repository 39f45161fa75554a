/*
 * Static helpers that turn submitted text into displayable HTML and read the visitor's address
 * from the current request. SafeFormatWithUrl chains SafeFormat and then EnableUrls.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace jalrirel.FrameWork
{
    public class Common
    {
        #region//获取用户ip
        /// <summary>
        /// Returns empty when context is null; otherwise reads the request through
        /// HttpContext.Current, taking X-Forwarded-For first and REMOTE_ADDR when that is missing
        /// or empty.
        /// </summary>
        public static string GetUserIpAddress(HttpContext context)
        {
            string result = string.Empty;
            if (context == null) return result;
            result = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (result == null || result == string.Empty)
            {
                result = System.Web.HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            }

            return result;
        }
        #endregion

        #region 补全链接的 http:// 前缀
        public static string CheckForUrl(string text)
        {
            if (text == null || text.Trim().Length == 0 || text.Trim().ToLower().StartsWith("http://") || text.Trim().ToLower().StartsWith("https://"))
                return text;
            else
                return "http://" + text;
        }
        #endregion

        #region 对提交内容进行格式化
        public static string SafeFormat(string stringToTransform)
        {
            if (stringToTransform == null) return null;
            stringToTransform = HttpContext.Current.Server.HtmlEncode(stringToTransform);
            // Newlines become <br> only after encoding, or the tag would be escaped; carriage
            // returns stay.
            return stringToTransform.Replace("\n", "<br>");
        }
        #endregion

        #region 对提交的超链接进行自动判断处理
        /// <summary>
        /// 对超链接的处理
        /// </summary>
        /// <param name="text">超链处理</param>
        /// <returns></returns>
        public static string EnableUrls(string text)
        {
            string re1 = @"(http|ftp|https):\/\/[\w]+(.[\w]+)([\w\-\.,@?^=%&amp;:/~\+#]*[\w\-\@?^=%&amp;/~\+#])";

            return Regex.Replace(text, re1, @"<a target=""_new"" href=""$0"">$0</a>", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        }
        #endregion

        #region 同时进行格式和超链接的处理
        public static string SafeFormatWithUrl(string stringToTransform)
        {
            // Encoding runs first so the anchor tags EnableUrls adds are not themselves escaped.
            return Common.EnableUrls(Common.SafeFormat(stringToTransform));
        }
        #endregion
    }
}
