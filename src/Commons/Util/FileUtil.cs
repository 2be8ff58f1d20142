using System;
using System.IO;
using System.Security.Cryptography;

namespace Commons.Util
{
    public static class FileUtil
    {
        public static byte[] GetFileBuffer(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// The file's MD5 in lower-case hex; empty when there is no file, so it equals no version.
        /// </summary>
        public static string GetMD5FromFile(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            return Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(path)));
        }
    }
}
