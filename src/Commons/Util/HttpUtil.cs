using System.Net;

namespace Commons.Util
{
    public static class HttpUtil
    {
        public static string urldecode(string text)
        {
            return WebUtility.UrlDecode(text);
        }
    }
}
