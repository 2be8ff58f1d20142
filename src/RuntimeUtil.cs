/*
 * Holds shared runtime settings and helpers for Unity startup code. These cover the saved UI
 * language, a single persistent download object whose receiver component is swapped per call, and
 * screen-fit components against a 960×640 reference. The file also has a coroutine that reads
 * files from StreamingAssets into a StreamingAssetsData, and a byte-count formatter.
 */
using System;
using UnityEngine;
using System.Collections;

public static class RuntimeUtil
{
    private const string LANGUAGE_KEY = "____Language";
    private const string LOGO_PREFAB = "Launch/Logo";
    private const string DOWNLOAD_PREFAB = "Launch/Download";

    public const long KB_LENGTH = 1 * 1024L;
    public const long MB_LENGTH = 1 * 1024 * 1024L;
    /// <summary>
    /// Here the final multiply by a long literal is done in 64 bits, so the GB value fits.
    /// </summary>
    public const long GB_LENGTH = 1 * 1024 * 1024 * 1024L;

    public static bool EnableConfig { get; set; }

    public static string PackageName { get; set; }

    public static string VersionName { get; set; }
    
    public static string IP { get; set; }

    public static string UID { get; set; }

    public static int PlatformType { get; set; }

    public static string Language { get; private set; }

    public static void InitializeLanguage()
    {
        // Uses the language saved in PlayerPrefs if present, and passes it through SetLanguage so
        // a stale value falls back to the default.
        SetLanguage(PlayerPrefs.HasKey(LANGUAGE_KEY) ? PlayerPrefs.GetString(LANGUAGE_KEY) : Runtimes.DefaultLanguage);
    }

    public static void SetLanguage(string language)
    {
        if (!Runtimes.Languages.Contains(language))
        {
            language = Runtimes.DefaultLanguage;
        }
        Language = language;
        PlayerPrefs.SetString(LANGUAGE_KEY, language);
    }

    public static GameObject DownloadObject = null;
    /// <summary>
    /// The download object is created once and kept across scene loads; later calls destroy every
    /// Receiver component on it immediately before adding the new one, so only one receiver is
    /// active.
    /// </summary>
    public static T StartDownload<T>(GameObject eventReceiver, string functionName) where T : Receiver
    {
        T receiver = null;
        if (DownloadObject == null)
        {
            DownloadObject = GameObject.Instantiate(Resources.Load(DOWNLOAD_PREFAB)) as GameObject;
            RuntimeUtil.AddResolutionHandle(DownloadObject);

            GameObject.DontDestroyOnLoad(DownloadObject);
            receiver = DownloadObject.AddComponent<T>();
        }
        else
        {
            var all = DownloadObject.GetComponents<Receiver>();
            foreach (var item in all)
            {
                GameObject.DestroyImmediate(item);
            }
            receiver = DownloadObject.AddComponent<T>();
        }
        receiver.SetEvent(eventReceiver, functionName);

        return receiver;
    }

    public static void LogError(string format, params object[] args)
    {
        Debug.LogError(string.Format(format, args));
    }

    public static void TriggerEvent(GameObject eventReceiver, string functionName)
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            // DontRequireReceiver means no error is raised when no script on the target has a
            // method of that name.
            eventReceiver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Compares the aspect ratio with 2:3; a screen at least that tall relative to its width is
    /// fitted by width.
    /// </summary>
    public static bool IsFixedWidth { get { return ((float)Screen.height / Screen.width) >= (640f / 960f); } }
    public static bool IsFixedHeight { get { return !IsFixedWidth; } }
    /// <summary>
    /// 添加适配
    /// </summary>
    public static UIFixedRoot AddResolutionHandle(GameObject obj)
    {
        if (obj == null)
        {
            return null;
        }
        if (IsFixedHeight)
        {
            var height = obj.GetComponent<UIFixedHeightRoot>();
            if (height == null)
            {
                height = obj.AddComponent<UIFixedHeightRoot>();
            }
            height.automatic = false;
            // The values 640 and 960 are the same reference sizes GetScreenSize uses, so both stay
            // in step.
            height.fixedValue = 640;
            return height;
        }
        else
        {
            var width = obj.GetComponent<UIFixedWidthRoot>();
            if (width == null)
            {
                width = obj.AddComponent<UIFixedWidthRoot>();
            }
            width.automatic = false;
            width.fixedValue = 960;
            return width;

        }
    }

    public static Vector2 GetScreenSize()
    {
        if (IsFixedHeight)
        {
            // At 1920×1080 the ratio 0.5625 is below 2:3, so this gives about (1137.8, 640).
            return new Vector2((float)Screen.width / Screen.height * 640, 640);
        }
        else
        {
            // Example: at 1024x768 this gives (960, 720).
            return new Vector2(960, (float)Screen.height / Screen.width * 960);
        }
    }

    public static IEnumerator GetStreamingAssets(string fileName, StreamingAssetsData data)
    {
        // The fields are cleared before the load, so a caller that finds error null after the
        // coroutine has finished can use bytes.
        data.error = null;
        data.bytes = null;

        var configFile = Application.streamingAssetsPath + "/" + fileName;
        // On an Android device the streaming assets path is already a URL inside the package, so
        // the file scheme is added on every other platform and in the editor.
        if (Application.platform != RuntimePlatform.Android || Application.isEditor)
        {
            configFile = "file://" + configFile;
        }
        var www = new WWW(configFile);
        // The coroutine suspends until the request finishes; callers must run it with
        // StartCoroutine and read data afterwards.
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            data.error = www.error;
            Debug.LogError(string.Format("GetStreamingAssets is error  file:{0} error:{1}", fileName, www.error));
            yield break;
        }
        data.www = www;
        data.bytes = www.bytes;
    }

    public static int GetPlatform()
    {
        return (int)Application.platform;
    }

    public static string GetMemory(long by)
    {
        // Values below 1 MB are shown in KB, so 512000 gives "500.00KB" and 3145728 gives
        // "3.00MB".
        if (by < MB_LENGTH)
            return string.Format("{0:f2}KB", Convert.ToDouble(by) / Convert.ToDouble(KB_LENGTH));
        return string.Format("{0:f2}MB", Convert.ToDouble(by) / Convert.ToDouble(MB_LENGTH));
    }
}
