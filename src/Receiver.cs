/*
 * Base component for a progress panel with a normal view, holding a stage label and a slider, and
 * an error view with a retry button. Awake finds these children, lays them out for fixed-height
 * screens, wires the retry button to Execute and shows stage 1. Subclasses do the work in Execute
 * and report through SliderValue, ShowError, ShowNormal and Finished. Update turns those flags
 * into UI changes each frame. SetEvent supplies the receiver and function name used by the
 * completion event.
 */
using UnityEngine;

public abstract class Receiver : MonoBehaviour
{
    // 物体
    protected GameObject m_Object = null;
    // 正常
    protected GameObject m_Normal = null;
    // 故障
    protected GameObject m_Error = null;
    // 阶段
    protected UILabel m_Stage = null;
    // 滑块
    protected UISlider m_Slider = null;
    // 事件
    protected GameObject m_EventReceiver = null;
    // 是否完成
    protected bool m_Finished = false;
    // 完成
    protected bool m_Complete = false;
    // 显示错误
    protected bool m_bShowError = false;
    /// <summary>
    /// Holds the last error state applied to the UI. Update compares it with m_bShowError so the
    /// views toggle only on a change; both start false.
    /// </summary>
    protected bool m_bOldShowError = false;
    // 推送函数名
    protected string m_FunctionName;

    // 执行
    protected abstract void Execute();

    // 更新
    protected abstract void Update_impl();

    // 滑块值
    protected float SliderValue { get; set; }

    // 阶段序数
    protected int Stage
    {
        set
        {
            // Write-only. For example, Stage = 2 with StagetCount 3 shows "2/3". It needs m_Stage,
            // so it works only after Awake.
            m_Stage.text = value + "/" + StagetCount;
        }
    }

    private void Awake()
    {
        Vector2 screen = RuntimeUtil.GetScreenSize();
        m_Object = transform.FindChild("RootCamera/Anchor/Panel/Download").gameObject;

        m_Normal = m_Object.transform.FindChild("Normal").gameObject;
        m_Error = m_Object.transform.FindChild("Error").gameObject;

        m_Stage = m_Normal.transform.FindChild("Stage").GetComponent<UILabel>();
        m_Slider = m_Normal.transform.FindChild("Slider").GetComponent<UISlider>();

        // The label sits 20 units in from the right edge and the slider scales with width over
        // 960. A width of 1280 gives x = 620 and an x-scale of about 1.33.
        if (RuntimeUtil.IsFixedHeight)
        {
            Vector3 stageOldPosition = m_Stage.transform.localPosition;
            m_Stage.transform.localPosition = new Vector3(screen.x / 2 - 20, stageOldPosition.y, stageOldPosition.z);

            Vector3 sliderOldScale = m_Slider.transform.localScale;
            m_Slider.transform.localScale = new Vector3(screen.x / 960, sliderOldScale.y, sliderOldScale.z);
        }

        var retry = m_Error.transform.FindChild("Retry");
        UIEventListener.Get(retry.gameObject).onClick = OnClickRetry;

        var retryLabel = m_Error.transform.FindChild("Retry/Label").GetComponent<UILabel>();
        retryLabel.text = Languages.Button;

        var hintLabel = m_Error.transform.FindChild("Hint").GetComponent<UILabel>();
        hintLabel.text = Languages.Hint;

        Stage = 1;
    }

    private void Update()
    {
        if (m_bOldShowError != m_bShowError)
        {
            m_bOldShowError = m_bShowError;
            m_Normal.SetActive(!m_bShowError);
            m_Error.SetActive(m_bShowError);
        }

        // m_Complete latches, so OnComplete and TriggerEvent run once even though m_Finished stays
        // true.
        if (m_Finished && !m_Complete)
        {
            m_Complete = true;
            OnComplete();
            TriggerEvent();
        }

        // Copied every frame, so subclasses only set SliderValue.
        m_Slider.sliderValue = SliderValue;

        Update_impl();
    }

    // 设置事件
    public void SetEvent(GameObject eventReceiver, string functionName)
    {
        m_EventReceiver = eventReceiver;
        m_FunctionName = functionName;
    }

    // 触发事件
    protected void TriggerEvent()
    {
        RuntimeUtil.TriggerEvent(m_EventReceiver, m_FunctionName);
    }

    // 点击重试
    private void OnClickRetry(GameObject go)
    {
        // The error view stays visible until ShowNormal is called.
        Execute();
    }

    // 显示错误并记录日志
    protected void ShowError(string error, params object[] args)
    {
        // Only sets the flag; the views switch on the next Update.
        m_bShowError = true;
        RuntimeUtil.LogError(error, args);
    }

    // 正常显示
    protected void ShowNormal()
    {
        m_bShowError = false;
    }

    // 完成执行
    protected void Finished()
    {
        // Finished_impl runs now, while OnComplete and the event wait for the next Update.
        m_Finished = true;
        Finished_impl();
    }

    // 阶段数量
    protected virtual int StagetCount { get { return 1; } }

    // 实施完成
    protected virtual void Finished_impl() { }

    // 完成
    protected virtual void OnComplete() { }
}
