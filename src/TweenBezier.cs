/*
 * Moves this object's local position along a Bezier curve built from four points, with UITweener
 * supplying the progress factor on each update. Begin records the current local position as the
 * start, stores the other points and calls Init, which must run before any update reads the curve.
 */
using System.Linq;
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Alpha")]
public class TweenBezier : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 point1 = Vector3.zero;
    public Vector3 point2 = Vector3.zero;
    public Vector3 end = Vector3.zero;
    private Bezier m_Bezier;
    private Transform mTrans;
    void Awake()
    {
        mTrans = transform;
    }

    public void Init()
    {
        // Reads the current point fields, so setting them afterwards has no effect until Init runs
        // again.
        m_Bezier = new Bezier(from, point1, point2, end);
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        mTrans.localPosition = m_Bezier.GetPointAtTime(factor);
    }

    static public TweenBezier Begin(GameObject go, float duration, Vector3 point1, Vector3 point2, Vector3 end)
    {
        TweenBezier comp = UITweener.Begin<TweenBezier>(go, duration);
        comp.from = go.transform.localPosition;
        comp.point1 = point1;
        comp.point2 = point2;
        comp.end = end;
        comp.Init();
        // For a zero or negative duration, this jumps straight to the end of the curve and
        // disables the tween so it does not run.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
