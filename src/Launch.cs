/*
 * Boots the application from a persistent startup object. It applies the inspector settings, then
 * loads the runtime config and the language config, then reads the version and package names
 * through the plugin. The runtime config comes from GameReplaceConfig.ini in persistent data when
 * that file exists, and from streaming assets otherwise. Control then passes by SendMessage
 * through OnStartLogo, OnLogoOver and OnDownloadOver, each named as a string, so renaming a method
 * quietly breaks the chain. The last step loads the game assembly and calls its static StartGame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public class Launch : MonoBehaviour
{
    /// <summary>
    /// The value is stored as an int, so the declaration order fixes each number; for example,
    /// ANDROID is 6.
    /// </summary>
    public enum PLATFORM_TYPE
    {
        NONE = 0,
        WINDOWS,
        LINUX,
        MAC,
        WEB_PLAYER,
        IOS,
        ANDROID,
        WINDOWS_PHONE,
        BLACK_BERRY,
        OTHER,
    };

    public  bool            EnableConfig;
    public  PLATFORM_TYPE   PlatformType;
    public  string          IP   = string.Empty;
    public  string          UID  = string.Empty;

    IEnumerator Start()
    {
        DontDestroyOnLoad(gameObject);
        Application.targetFrameRate = 30;
        // Outside the editor the inspector flag is ignored and config-driven behaviour is always
        // on.
        RuntimeUtil.EnableConfig    = Application.isEditor ? EnableConfig : true;
        RuntimeUtil.IP              = IP;
        RuntimeUtil.UID             = UID;
        RuntimeUtil.PlatformType    = (int)PlatformType;

        if (File.Exists(Application.persistentDataPath + "/GameReplaceConfig.ini"))
        {
            Runtimes.Initialize(Commons.Util.FileUtil.GetFileBuffer(Application.persistentDataPath + "/GameReplaceConfig.ini"));
        }
        else
        {
            StreamingAssetsData data = new StreamingAssetsData();
            yield return StartCoroutine(RuntimeUtil.GetStreamingAssets("runtime.config", data));

            if (!string.IsNullOrEmpty(data.error))
            {
                Debug.LogError("load runtime.config is error : " + data.error);
                // Stopping here means OnStartLogo is never sent, so startup halts on a config load
                // error.
                yield break;
            }

            Runtimes.Initialize(data.bytes);
        }

        {
            StreamingAssetsData data = new StreamingAssetsData();
            yield return StartCoroutine(RuntimeUtil.GetStreamingAssets("language.config", data));

            if (!string.IsNullOrEmpty(data.error))
            {
                Debug.LogError("load language.config is error : " + data.error);
                yield break;
            }

            Languages.Initialize(data.bytes);  
        }
        
        RuntimeUtil.InitializeLanguage();
        // A plugin failure here is only logged, and startup continues to the logo step.
        try
        {
            RuntimeUtil.VersionName = Plugin.CallFunction<string>("GetVersionName");
            RuntimeUtil.PackageName = Plugin.CallFunction<string>("GetPackageName");
        }
        catch (Exception e)
        {
            Debug.LogError("GetVersionName is error : " + e.ToString());
        }

        SendMessage("OnStartLogo", SendMessageOptions.DontRequireReceiver);
    }

    void OnStartLogo()
    {
        // The logo shows only when config is enabled and the runtime config does not set SkipLogo;
        // otherwise control goes straight to the download step.
        if(RuntimeUtil.EnableConfig && !Runtimes.SkipLogo)
        {
            GameObject logo = Instantiate(Resources.Load("Launch/Logo")) as GameObject;
            Logo      child = logo.AddComponent<Logo>();

            RuntimeUtil.AddResolutionHandle(logo);
            child.Initialize(gameObject, "OnLogoOver");
        }
        else
        {
            SendMessage("OnLogoOver", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnLogoOver()
    {
        RuntimeUtil.StartDownload<LogicDownload>(gameObject, "OnDownloadOver");
    }

    void OnDownloadOver()
    {
        AudioListener listener = GetComponent<AudioListener>();
        if(listener != null)
        {
            listener.enabled = false;
        }
        
        Commons.Util.Singleton<CodeDynamicManager>.GetInstance().LoadGameAssembly();
        Commons.Util.Singleton<CodeDynamicManager>.GetInstance().CallMethodStatic("CodeDynamicCommon", "StartGame");
    }
}
