using UnityEngine;

public class UIFixedWidthRoot : UIFixedRoot
{
    protected override int ScreenPixels { get { return Screen.width; } }

    protected override float WorldLength { get { return 2f * Screen.width / Screen.height; } }
}
