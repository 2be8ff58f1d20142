using UnityEngine;

/// <summary>
/// Scales its transform each frame, as UIStretchRoot does with manualHeight, so that fixedValue
/// virtual pixels span the screen along the fixed side, or the screen's own pixels when
/// automatic; the size it gives agrees with RuntimeUtil.GetScreenSize.
/// </summary>
public abstract class UIFixedRoot : MonoBehaviour
{
    public bool automatic = false;
    public int fixedValue = 640;

    // 固定方向上屏幕的像素
    protected abstract int ScreenPixels { get; }

    // 固定方向上的世界长度, 正交相机 size 1 时高为 2
    protected abstract float WorldLength { get; }

    void Update()
    {
        float scale = WorldLength / (automatic ? ScreenPixels : fixedValue);
        transform.localScale = new Vector3(scale, scale, scale);
    }
}
