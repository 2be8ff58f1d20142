using System.Collections.Generic;

namespace Commons.Util
{
    /// <summary>
    /// UTF-8 "key = value" lines; blank lines and # comments are skipped, keys are lower case.
    /// </summary>
    public class Config
    {
        private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

        public void InitializeFromBuffer(byte[] buffer)
        {
            m_Values.Clear();
            foreach (string raw in CharsetUtil.defaultEncoding.GetString(buffer).Split('\n'))
            {
                string line = raw.Trim();
                int equal = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || equal < 0)
                {
                    continue;
                }
                m_Values[line.Substring(0, equal).Trim().ToLowerInvariant()] = line.Substring(equal + 1).Trim();
            }
        }

        public string Get(string key)
        {
            string value;
            return m_Values.TryGetValue(key, out value) ? value : null;
        }
    }
}
