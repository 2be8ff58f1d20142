/*
 * Checks the screen helpers with Screen.width and Screen.height set by hand. AddResolutionHandle
 * picks a fixed-height or a fixed-width root from the aspect, and GetScreenSize reports the size
 * that root works to. After a frame, the roots scale their object by 2 over the fixed side. The
 * file also covers UIStretchRoot with its ortho camera, reading StreamingAssets through
 * coroutines, the shared download object with TriggerEvent, and GetMemory formatting.
 */
using UnityEngine;
using Xunit;

// Screen fitting and the runtime helpers.
public class ScreenTests
{
    /// <summary>
    /// Probe gives StartDownload a Receiver type whose Execute and Update_impl do nothing.
    /// </summary>
    class Probe : Receiver
    {
        protected override void Execute() { }
        protected override void Update_impl() { }
    }

    [Fact]
    public void ResolutionHandleFixesHeightOrWidthAndScalesAsGetScreenSizeSays()
    {
        Screen.width = 1136;
        Screen.height = 640;
        var wide = new GameObject("wide");
        // At 1136x640 the height is fixed at 640, and the screen size stays 1136x640.
        Assert.Equal(640, Assert.IsType<UIFixedHeightRoot>(RuntimeUtil.AddResolutionHandle(wide)).fixedValue);
        Assert.Equal(new Vector2(1136, 640), RuntimeUtil.GetScreenSize());

        Screen.width = 1024;
        Screen.height = 768;
        var square = new GameObject("square");
        var root = RuntimeUtil.AddResolutionHandle(square);
        // A second call returns the existing root instead of adding another one.
        Assert.Same(root, RuntimeUtil.AddResolutionHandle(square));
        Assert.Single(square.GetComponents<UIFixedRoot>());
        // At 1024x768 the width is fixed at 960, and the height scales by 960/1024 to 720.
        Assert.Equal(960, root.fixedValue);
        Assert.Equal(new Vector2(960, 720), RuntimeUtil.GetScreenSize());
        Host.Frame();
        // After a frame, each scale is 2 over the fixed height: 2/720 for square and 2/640 for
        // wide.
        Assert.Equal(2f / 720, square.transform.localScale.y, 6);
        Assert.Equal(2f / 640, wide.transform.localScale.x, 6);
    }

    [Fact]
    public void StretchRootFollowsTheScreenAndTurnsTheOrthoCameraOff()
    {
        Screen.width = 1280;
        Screen.height = 640;
        var root = new GameObject("root");
        var camera = new GameObject("camera");
        camera.transform.parent = root.transform;
        var cam = camera.AddComponent<Camera>();
        cam.orthographicSize = 5;
        var ortho = camera.AddComponent<UIOrthoCamera>();
        root.AddComponent<UIStretchRoot>();
        Host.Frame();
        // After a frame, the stretch root has disabled UIOrthoCamera and set orthographicSize to
        // 1.
        Assert.False(ortho.enabled);
        Assert.Equal(1f, cam.orthographicSize);
        // At 1280x640, x scales by 2/960·2 while y scales by 2/640.
        Assert.Equal(2f / 960 * 2, root.transform.localScale.x, 6);
        Assert.Equal(2f / 640, root.transform.localScale.y, 6);
    }

    [Fact]
    public void StreamingAssetsDownloadObjectEventsAndMemory()
    {
        var found = new StreamingAssetsData();
        var missing = new StreamingAssetsData();
        var runner = new GameObject("runner").AddComponent<UISlider>();
        // The UISlider only serves to run the coroutines. A found file fills bytes and leaves
        // error null; a missing file fills error and leaves bytes null.
        runner.StartCoroutine(RuntimeUtil.GetStreamingAssets("language.config", found));
        runner.StartCoroutine(RuntimeUtil.GetStreamingAssets("missing.config", missing));
        Device.Until(() => found.bytes != null && missing.error != null);
        Assert.Null(found.error);
        Assert.Null(missing.bytes);

        int calls = 0;
        var target = UIEventListener.Get(new GameObject("target"));
        target.onClick = go => calls++;
        RuntimeUtil.StartDownload<Probe>(target.gameObject, "OnClick");
        var second = RuntimeUtil.StartDownload<Probe>(target.gameObject, "OnClick");
        // The second StartDownload replaces the first Receiver, so only one remains on
        // DownloadObject.
        Assert.Same(second, Assert.Single(RuntimeUtil.DownloadObject.GetComponents<Receiver>()));
        RuntimeUtil.TriggerEvent(target.gameObject, "OnClick");
        RuntimeUtil.TriggerEvent(target.gameObject, "NoSuchFunction");
        RuntimeUtil.TriggerEvent(null, "OnClick");
        // Only the real event reaches onClick. An unknown function name and a null object are
        // ignored without throwing, so calls ends at 1.
        Assert.Equal(1, calls);

        // GetMemory divides by 1024 per unit and prints two decimals: 1536/1024 gives 1.50KB, and
        // 3145728/1048576 gives 3.00MB.
        Assert.Equal("1.50KB", RuntimeUtil.GetMemory(1536));
        Assert.Equal("3.00MB", RuntimeUtil.GetMemory(3145728));
    }
}
