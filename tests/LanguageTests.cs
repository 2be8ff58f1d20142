/*
 * Loads the shipped runtime.config, then calls InitializeLanguage under different stored choices.
 * It checks the chosen language, its index and the texts in Languages. A missing or unknown stored
 * value falls back to the default en, which is written back to PlayerPrefs. A known value such as
 * zh is kept.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The choice of language and the texts of language.config.
public class LanguageTests
{
    [Fact]
    public void StoredChoiceWinsUnknownFallsBackToTheSavedDefault()
    {
        Runtimes.Initialize(File.ReadAllBytes(Path.Combine(Device.Root, "src/StreamingAssets/runtime.config")));
        Assert.Equal(new[] { "en", "zh" }, Runtimes.Languages.ToArray());
        PlayerPrefs.DeleteKey("____Language");
        // With no stored key, the default from runtime.config is used.
        RuntimeUtil.InitializeLanguage();
        Assert.Equal("en", RuntimeUtil.Language);

        PlayerPrefs.SetString("____Language", "fr");
        RuntimeUtil.InitializeLanguage();
        Assert.Equal("en", RuntimeUtil.Language);
        // The unknown fr is replaced by en in PlayerPrefs, so it is not seen again.
        Assert.Equal("en", PlayerPrefs.GetString("____Language"));
        Assert.Equal(new[] { "Retry", "The download failed. Please check the network and try again.", "Close", "The server is under maintenance.", "Downloading {0}/{1}" },
            new[] { Languages.Button, Languages.Hint, Languages.Close, Languages.Maintain, Languages.Downloading });

        PlayerPrefs.SetString("____Language", "zh");
        RuntimeUtil.InitializeLanguage();
        // Index 1 is zh's place in the languages list en, zh.
        Assert.Equal(1, Runtimes.LanguageIndex);
        Assert.Equal(new[] { "重试", "下载失败, 请检查网络后重试.", "关闭", "服务器维护中.", "正在下载 {0}/{1}" },
            new[] { Languages.Button, Languages.Hint, Languages.Close, Languages.Maintain, Languages.Downloading });
    }
}
