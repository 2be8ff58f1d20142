using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Commons.Util
{
    public static class ZipUtil
    {
        /// <summary>
        /// The bytes of the archive's entry; throws when data is not an archive.
        /// </summary>
        public static byte[] Decompress(byte[] data, string password)
        {
            using (var zip = new ZipFile(new MemoryStream(data)))
            using (var output = new MemoryStream())
            {
                if (!string.IsNullOrEmpty(password))
                {
                    zip.Password = password;
                }
                zip.GetInputStream(zip[0]).CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
