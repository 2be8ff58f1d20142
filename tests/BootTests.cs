/*
 * Drives the boot end to end. Each test writes GameReplaceConfig.ini and the stored language,
 * resets the shared download object, and adds Launch to a new GameObject. It then polls with
 * Device.Until until the logo, the download panel or the game start appears. The main test serves
 * a built game zip from GameServer on a free port and checks the panel texts, the slider, the
 * activity events, the request body, the saved Game.zip and the loaded assembly. The other tests
 * add skip keys, or boot with nothing listening so the error panel appears, then start the server
 * and press Retry.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The boot, the logo and the logic download with its errors: Launch started as the example starts it, against the server stand-in.
public class BootTests
{
    // GameReplaceConfig.ini in the persistent folder is the boot's own override of runtime.config.
    static GameObject Boot(int port, string language, string options = "")
    {
        // The file is written before Launch is added, so the boot finds these values. The options
        // text is appended as it is, so each entry must end with its own newline, as the callers'
        // entries do.
        File.WriteAllText(Path.Combine(Device.Persistent, "GameReplaceConfig.ini"),
            "address = http://127.0.0.1:" + port + "/address\nchannel = 1\nlanguages = en;zh\ndefaultlanguage = en\n" + options);
        // The stored choice the boot reads; LanguageTests shows that a value in the languages list
        // wins over defaultlanguage.
        PlayerPrefs.SetString("____Language", language);
        // A fresh download object: a skipped download leaves its hint on the shared one.
        Object.DestroyImmediate(RuntimeUtil.DownloadObject);
        var boot = new GameObject("Launch");
        // SkipLogoAndSkipLogicGoStraightToTheGame waits for the boot to disable this listener.
        boot.AddComponent<AudioListener>();
        boot.AddComponent<Launch>();
        return boot;
    }

    /// <summary>
    /// The panel is looked up again on every read, so it follows the download object after Boot
    /// destroys it. The lookup throws while DownloadObject is null, which is why the waits test
    /// DownloadObject != null first.
    /// </summary>
    static Transform Panel { get { return RuntimeUtil.DownloadObject.transform.FindChild("RootCamera/Anchor/Panel/Download"); } }

    [Fact]
    public void BootShowsTheLogoDownloadsTheGameAndStartsIt()
    {
        var log = Device.Capture();
        var zip = Device.GameZip(Path.Combine(Device.Persistent, "server"));
        // Removing a Game.zip left by an earlier run lets the byte comparison at the end prove
        // that this boot downloaded it.
        File.Delete(Path.Combine(Device.Persistent, "Game.zip"));
        int port = Device.FreePort();
        // The server is closed in finally, so the port is released even when an assertion fails.
        var server = GameServer.Start(port, zip);
        try
        {
            Boot(port, "en");
            Device.Until(() => Object.FindObjectOfType(typeof(Logo)) != null);
            var sprite = ((Logo)Object.FindObjectOfType(typeof(Logo))).transform.FindChild("RootCamera/Sprite").GetComponent<UISprite>();
            // The logo sprite starts fully transparent and must fade in to alpha 1. Once the logo
            // is gone, its destroyed sprite compares equal to null.
            Assert.Equal(0f, sprite.alpha);
            Device.Until(() => sprite.alpha == 1f);
            Device.Until(() => sprite == null && RuntimeUtil.DownloadObject != null && Panel.FindChild("Normal/Stage(Clone)") != null);
            var hint = Panel.FindChild("Normal/Stage(Clone)").GetComponent<UILabel>();
            var slider = Panel.FindChild("Normal/Slider").GetComponent<UISlider>();
            // Waiting for the game's own StartGame line means the download, the unzip and the
            // assembly load have all finished.
            Device.Until(() => log.ToString().Contains("Game: StartGame"));
            // The bar shows the value of the frame before.
            Host.Frame();

            long size = new FileInfo(zip).Length;
            Assert.Equal("1/1", Panel.FindChild("Normal/Stage").GetComponent<UILabel>().text);
            // Both sides show the full zip size because the whole file has arrived. GetMemory
            // formats it as ScreenTests shows, for example 1536 bytes as 1.50KB.
            Assert.Equal("Downloading " + RuntimeUtil.GetMemory(size) + "/" + RuntimeUtil.GetMemory(size), hint.text);
            Assert.Equal(1f, slider.sliderValue);
            Assert.Contains("Activity: CallFunctionNoReturn OnEvent [DownloadLogicBegin]", log.ToString());
            Assert.Contains("Activity: CallFunctionNoReturn OnEvent [DownloadLogicEnd]", log.ToString());
            // Only the start of the JSON body is matched, so fields after versionName do not
            // affect the test.
            Assert.Contains("Server: POST /address {\"platform\":11,\"channel\":1,\"versionName\":\"1.0.0\"", log.ToString());
            Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(Path.Combine(Device.Persistent, "Game.zip")));
            Assert.Equal("Game", Commons.Util.Singleton<CodeDynamicManager>.GetInstance().CodeAssembly.GetName().Name);
            // Any logged line containing Error during the whole boot fails the test.
            Assert.DoesNotContain("Error", log.ToString());
        }
        finally
        {
            server.Close();
        }
    }

    [Fact]
    public void SkipLogoAndSkipLogicGoStraightToTheGame()
    {
        var log = Device.Capture();
        // Nothing listens on this port. With skiplogic set, no address request is expected, and
        // the RequestAddressListener check confirms that.
        var boot = Boot(Device.FreePort(), "en", "skiplogo = true\nskiplogic = true\n");
        // The boot's end turns the AudioListener off.
        Device.Until(() => !boot.GetComponent<AudioListener>().enabled, 5);
        Assert.Null(Object.FindObjectOfType(typeof(Logo)));
        Assert.DoesNotContain("RequestAddressListener", log.ToString());
    }

    [Fact]
    public void FailedRequestShowsTheErrorPanelAndRetryCarriesOn()
    {
        var log = Device.Capture();
        int port = Device.FreePort();
        // No server runs yet, so the address request fails. With zh, the error panel uses the
        // Chinese texts from language.config.
        Boot(port, "zh", "skiplogo = true\n");
        Device.Until(() => RuntimeUtil.DownloadObject != null && Panel.FindChild("Error").gameObject.activeSelf);
        Assert.Equal("重试", Panel.FindChild("Error/Retry/Label").GetComponent<UILabel>().text);
        Assert.Equal("下载失败, 请检查网络后重试.", Panel.FindChild("Error/Hint").GetComponent<UILabel>().text);
        // The Normal part of the panel is hidden while Error is shown.
        Assert.False(Panel.FindChild("Normal").gameObject.activeSelf);
        Assert.Contains("Error: RequestAddressListener Result is error", log.ToString());

        // The server starts on the same port only after the failure, so only the retry can reach
        // it.
        var server = GameServer.Start(port, Device.GameZip(Path.Combine(Device.Persistent, "retry")));
        try
        {
            // SendMessage invokes OnClick the way NGUI does for a click.
            Panel.FindChild("Error/Retry").gameObject.SendMessage("OnClick");
            Device.Until(() => log.ToString().Contains("Game: StartGame"));
            Assert.False(Panel.FindChild("Error").gameObject.activeSelf);
        }
        finally
        {
            server.Close();
        }
    }
}
