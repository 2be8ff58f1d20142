using System;
using System.Globalization;

namespace Commons.Util
{
    /// <summary>
    /// Converts a config value to the type its reader asks for.
    /// </summary>
    public static class PropertyTransformerFactory
    {
        public static T Transform<T>(string text)
        {
            return (T)Transform(text, typeof(T));
        }

        public static object Transform(string text, Type type)
        {
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
