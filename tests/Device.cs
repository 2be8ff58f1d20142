using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

// The scripts keep static state: one test at a time, on one device set up once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part, as the example plays it: an Android device with the project's data.
static class Device
{
    public static readonly string Root = FindRoot(AppContext.BaseDirectory);
    public static readonly string Persistent = Directory.CreateTempSubdirectory("launcher-tests").FullName;

    // Before any test, as the device is ready before the game starts.
    [ModuleInitializer]
    internal static void SetUp()
    {
        Application.platform = RuntimePlatform.Android;
        Application.streamingAssetsPath = "file://" + Path.Combine(Root, "src/StreamingAssets");
        Application.persistentDataPath = Persistent;
        Host.ResourcesFolder = Path.Combine(Root, "src/Resources");
        Host.ActivityAnswers["GetVersionName"] = "1.0.0";
        Host.ActivityAnswers["GetPackageName"] = "com.example.launcher";
        Runtimes.Initialize(File.ReadAllBytes(Path.Combine(Root, "src/StreamingAssets/runtime.config")));
        Languages.Initialize(File.ReadAllBytes(Path.Combine(Root, "src/StreamingAssets/language.config")));
        RuntimeUtil.InitializeLanguage();
    }

    static string FindRoot(string dir)
    {
        return Directory.Exists(Path.Combine(dir, "src/StreamingAssets")) ? dir : FindRoot(Path.GetDirectoryName(dir));
    }

    // What the scripts log and print from now on.
    public static StringWriter Capture()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        return log;
    }

    // Runs frames until done, failing after the given seconds.
    public static void Until(Func<bool> done, double seconds = 10)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Host.Frame();
            Thread.Sleep(1);
        }
    }

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // The Game stand-in packed in a zip, as the server hands it out.
    public static string GameZip(string folder)
    {
        Directory.CreateDirectory(folder);
        var zip = Path.Combine(folder, "Game.zip");
        File.Delete(zip);
        using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            archive.CreateEntryFromFile(Path.Combine(AppContext.BaseDirectory, "Game.dll"), "Game.dll");
        }
        return zip;
    }
}
