// Stand-in for the game's server, on 127.0.0.1: the address route names the logic route, the
// logic route answers the program's version and where to get it, the program route sends the
// file. Answers are url-encoded JSON, as LogicDownload url-decodes them.
// Usage: GameServer PORT PROGRAM_FILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Commons.Util;

public static class GameServer
{
    public static HttpListener Start(int port, string programFile)
    {
        var listener = new HttpListener();
        string root = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(root);
        listener.Start();
        Task.Run(() => Serve(listener, root, programFile));
        return listener;
    }

    static void Serve(HttpListener listener, string root, string programFile)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return; // stopped
            }
            string path = context.Request.Url.AbsolutePath;
            Console.WriteLine("Server: " + context.Request.HttpMethod + " " + path + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
            byte[] answer = null;
            if (path == "/address")
            {
                answer = Encode(new RequestAddressResult { LogicAddress = root + "logic", ResourceAddress = string.Empty });
            }
            else if (path == "/logic")
            {
                answer = Encode(new Dictionary<string, object>
                {
                    { "UseDynamicAssembly", true },
                    { "Version", FileUtil.GetMD5FromFile(programFile) },
                    { "ProgramAddress", root + "program" },
                    { "FileName", Path.GetFileName(programFile) },
                    { "AssemblyName", "Game" },
                });
            }
            else if (path == "/program")
            {
                answer = FileUtil.GetFileBuffer(programFile);
            }
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentLength64 = answer == null ? 0 : answer.Length;
            if (answer != null) context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }

    static byte[] Encode(object data)
    {
        return Encoding.UTF8.GetBytes(WebUtility.UrlEncode(JsonUtil.ObjectToJson(data)));
    }

    static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Server: listening on 127.0.0.1:" + args[0] + ", program " + args[1]);
        Thread.Sleep(Timeout.Infinite);
    }
}
