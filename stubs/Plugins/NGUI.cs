// Stand-in for NGUI: the widgets, tweens and event listener that the scripts use. Widgets hold
// their settings; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public float alpha = 1f;
    public Pivot pivot = Pivot.Center;

    // Sizes the widget to its image's pixels; no image is drawn here, so there is nothing to fit.
    public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    public string text = string.Empty;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = new Vector2(1, 1);
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

public class UITexture : UIWidget
{
    public Material material;
}

public class UIOrthoCamera : MonoBehaviour { }

// Receives the OnClick message that NGUI sends to the clicked object.
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

// Advances from 0 to 1 over its duration, one step each frame, then turns itself off.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float mFactor;

    void Update()
    {
        mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
        Sample(mFactor, mFactor >= 1f);
        if (mFactor >= 1f) enabled = false;
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(factor, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    static public T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    UIWidget mWidget;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        mWidget.alpha = from + (to - from) * factor;
    }

    static public TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.mWidget = go.GetComponent<UIWidget>();
        comp.from = comp.mWidget.alpha;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
