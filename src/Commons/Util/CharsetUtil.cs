using System.Text;

namespace Commons.Util
{
    public static class CharsetUtil
    {
        public static readonly Encoding defaultEncoding = new UTF8Encoding(false);
    }
}
