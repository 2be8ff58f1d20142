/*
 * Runs the pre-game update check on top of the Receiver base class. Execute posts to
 * Runtimes.Address, whose reply gives a logic address, and a second post there returns the runtime
 * config. When that config asks for a dynamic assembly whose MD5 differs from the local file, the
 * file is downloaded before Finished is called; otherwise Finished is called at once. Update_impl
 * drives the progress slider and hint label throughout, and each listener routes its failures to
 * ShowError.
 */
using System;
using UnityEngine;
using Commons.Util;

public class LogicDownload : Receiver
{
    private DownloadFile        m_Download      = null;
    private UILabel             m_DownloadHint  = null;
    /// <summary>
    /// Captured once when the class is first used and shared by all instances.
    /// </summary>
    private static readonly string PERSISTENT_DATA_PATH = Application.persistentDataPath;

    void Start()
    {
        // The hint label is cloned from the m_Stage label and placed under m_Normal, 90 units
        // above its origin.
        m_DownloadHint                      = Instantiate(m_Stage) as UILabel;
        m_DownloadHint.text                 = string.Empty;
        m_DownloadHint.transform.parent     = m_Normal.transform;
        m_DownloadHint.pivot                = UIWidget.Pivot.Center;
        m_DownloadHint.effectStyle          = UILabel.Effect.Outline;
        m_DownloadHint.effectColor          = Color.black;
        m_DownloadHint.effectDistance       = new Vector2(1, 1);
        m_DownloadHint.transform.localPosition = new Vector3(0, 90, -1);
        m_DownloadHint.transform.localScale    = new Vector3(25, 25, 1);

        Plugin.CallFunction("OnEvent", "DownloadLogicBegin");
        Execute();
    }

    protected override void OnComplete()
    {
        Destroy(m_DownloadHint.gameObject);
        Plugin.CallFunction("OnEvent", "DownloadLogicEnd");
    }

    protected override void Update_impl()
    {
        if (m_Download == null || m_Download.FileLength <= 0)
        {
            // Before the file size is known, the bar only creeps forward by 0.01 per second.
            SliderValue += (Time.deltaTime * 0.01f);
        }
        else
        {
            // The download fills the upper half of the bar, with Percent clamped to 1: a Percent
            // of 0.4 gives 0.7.
            SliderValue         = 0.5f + 0.5f * (m_Download.Percent < 1 ? m_Download.Percent : 1);
            // Languages.Downloading must carry {0} and {1} placeholders for the downloaded and
            // total sizes.
            m_DownloadHint.text = string.Format(Languages.Downloading, RuntimeUtil.GetMemory(m_Download.DownLength), RuntimeUtil.GetMemory(m_Download.FileLength));
        }    
    }

    protected override void Execute()
    {
        ShowNormal();
        SliderValue = 0; 
        // The server checks are skipped on iPhone, when config is disabled, or when SkipLogic is
        // set, and TriggerEvent is called instead.
        if (RuntimeUtil.EnableConfig && Application.platform != RuntimePlatform.IPhonePlayer && !Runtimes.SkipLogic)
        {
            WWWRuntimeRequest.httpPost(Runtimes.Address, JsonUtil.ObjectToJson(new RequestAddressData()), RequestAddressListener);
        }
        else
        {
            TriggerEvent();
        }
    }

    private void RequestAddressListener(string error, byte[] result)
    {
        string httpRet = string.Empty;
        try
        {
            if(!string.IsNullOrEmpty(error))
            {
                ShowError("RequestAddressListener Result is error : {0}", error);
                return;
            }
            
            httpRet = WWWRuntimeRequest.toString(result);

            RequestAddressResult data = JsonUtil.JsonToObject<RequestAddressResult>(HttpUtil.urldecode(httpRet));
            WWWRuntimeRequest.httpPost(data.LogicAddress, JsonUtil.ObjectToJson(new RequestAddressData()), RequestVersionListener);

        }
        catch (Exception e)
        {
            ShowError("RequestAddressListener error httpRet : {0}  error : {1}", httpRet, e.ToString());
        }
    }

    private void RequestVersionListener(string error, byte[] result)
    {
        string httpRet = string.Empty;
        try
        {
            if (!string.IsNullOrEmpty(error))
            {
                ShowError("RequestVersionListener Result is error : {0}", error);
                return;
            }

            httpRet = WWWRuntimeRequest.toString(result);
            // The returned object is discarded; the code below reads RuntimeConfig's static
            // members.
            JsonUtil.JsonToObject<RuntimeConfig>(HttpUtil.urldecode(httpRet));

            if(RuntimeConfig.UseDynamicAssembly)
            {
                string localfile                                            = PERSISTENT_DATA_PATH + "/" + RuntimeConfig.FileName;
                Singleton<CodeDynamicManager>.GetInstance().AssemblyFile    = localfile;
                Singleton<CodeDynamicManager>.GetInstance().AssemblyName    = RuntimeConfig.AssemblyName;

                // Any difference starts a download into the same local path.
                if (RuntimeConfig.Version != FileUtil.GetMD5FromFile(localfile))
                {
                    m_Download = new DownloadFile(RuntimeConfig.ProgramAddress, localfile, OnDownloadListener);
                }
                else
                {
                    Finished();
                }
            }
            else
            {
                Finished();
            }
        }
        catch (Exception e)
        {          
            ShowError("RequestVersionListener error httpRet : {0}  error : {1}", httpRet, e.ToString());
        }
    }

    /// <summary>
    /// Called when the download ends; only a successful download reaches Finished.
    /// </summary>
    private void OnDownloadListener(bool succeed, string fileName, string error)
    {
        if (!succeed)
        {
            ShowError("OnDownloadListener is error : {0}", error);
            return;
        }

        Finished();
    }
}
