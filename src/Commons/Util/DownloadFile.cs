using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace Commons.Util
{
    /// <summary>
    /// Downloads url into localFile in the background and calls the listener once, at the end.
    /// </summary>
    public class DownloadFile
    {
        public delegate void Listener(bool succeed, string fileName, string error);

        private static readonly HttpClient m_Client = new HttpClient();

        // 总长度, 0 or less until known
        public long FileLength { get; private set; }

        // 已下载
        public long DownLength { get; private set; }

        public float Percent { get { return FileLength > 0 ? (float)DownLength / FileLength : 0; } }

        public DownloadFile(string url, string localFile, Listener listener)
        {
            Task.Run(() => Download(url, localFile, listener));
        }

        private async Task Download(string url, string localFile, Listener listener)
        {
            try
            {
                using (var response = await m_Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
                {
                    response.EnsureSuccessStatusCode();
                    FileLength = response.Content.Headers.ContentLength ?? -1;
                    using (var input = await response.Content.ReadAsStreamAsync())
                    using (var output = File.Create(localFile))
                    {
                        byte[] buffer = new byte[8192];
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            DownLength += read;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                listener(false, localFile, e.Message);
                return;
            }
            listener(true, localFile, null);
        }
    }
}
