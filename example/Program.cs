// The host's part: stands for Unity starting the game on an Android device. It sets the device
// up, creates the boot object with Launch and runs frames for the seconds given.
// Usage (from the repository's root): dotnet run --project example -- SECONDS
using System;
using System.IO;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        Application.platform = RuntimePlatform.Android;
        // Android's streaming assets are a URL inside the package.
        Application.streamingAssetsPath = "file://" + Path.GetFullPath("src/StreamingAssets");
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
        Directory.CreateDirectory(Application.persistentDataPath);
        Host.ResourcesFolder = "src/Resources";
        Screen.width = 1136;
        Screen.height = 640;
        // As the app's manifest gives them.
        Host.ActivityAnswers["GetVersionName"] = "1.0.0";
        Host.ActivityAnswers["GetPackageName"] = "com.example.launcher";

        var boot = new GameObject("Launch");
        boot.AddComponent<AudioListener>();
        boot.AddComponent<Launch>().PlatformType = Launch.PLATFORM_TYPE.ANDROID;
        for (float seconds = float.Parse(args.Length > 0 ? args[0] : "10"); seconds > 0; seconds -= 0.5f)
        {
            Host.Run(0.5f);
            ShowScreen();
        }
    }

    // Prints what the screen shows: the logo's sprite, the download's stage, bar and hint.
    static void ShowScreen()
    {
        var logo = UnityEngine.Object.FindObjectOfType(typeof(Logo)) as Logo;
        if (logo != null)
        {
            Console.WriteLine("Screen: logo, alpha " + logo.transform.FindChild("RootCamera/Sprite").GetComponent<UISprite>().alpha.ToString("F2"));
        }
        // The hint lives while the logic download runs.
        var download = RuntimeUtil.DownloadObject == null ? null : RuntimeUtil.DownloadObject.transform.FindChild("RootCamera/Anchor/Panel/Download");
        var hint = download == null ? null : download.FindChild("Normal/Stage(Clone)");
        if (hint != null)
        {
            Console.WriteLine("Screen: download, stage " + download.FindChild("Normal/Stage").GetComponent<UILabel>().text
                + ", bar " + download.FindChild("Normal/Slider").GetComponent<UISlider>().sliderValue.ToString("F2")
                + ", hint \"" + hint.GetComponent<UILabel>().text + "\""
                + (download.FindChild("Error").gameObject.activeSelf ? ", error: " + download.FindChild("Error/Hint").GetComponent<UILabel>().text : ""));
        }
    }
}
