using UnityEngine;

public class UIFixedHeightRoot : UIFixedRoot
{
    protected override int ScreenPixels { get { return Screen.height; } }

    protected override float WorldLength { get { return 2f; } }
}
