// Stand-in for Unity's WWW: reads file:// URLs, and sends HTTP GET, or POST when there is a
// body, in the background; a coroutine that yields it resumes once isDone.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, byte[] postData) { task = Task.Run(() => Load(url, postData)); }

        public bool isDone { get { return task.IsCompleted; } }

        public string error { get; private set; }

        public byte[] bytes { get; private set; }

        async Task Load(string url, byte[] postData)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    bytes = File.ReadAllBytes(url.Substring("file://".Length));
                    return;
                }
                using (var response = postData == null ? await client.GetAsync(url) : await client.PostAsync(url, new ByteArrayContent(postData)))
                {
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
