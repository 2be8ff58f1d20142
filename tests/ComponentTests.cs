/*
 * Builds game components on GameObjects in code and sets their fields. Each test then calls their
 * methods directly, sends NGUI messages such as OnHover and OnPress with SendMessage, or runs a
 * frame with Host.Frame so their frame work runs. The families covered are click and check
 * conditions, carpet tiling and land decorations, button children, the Bézier tween, the chained
 * camera image effects, texture buttons and initors, and the MonoSingleton lookup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The components, driven as Unity and NGUI drive them.
public class ComponentTests
{
    /// <summary>
    /// Two separate singleton types, so one instance can be placed by hand while the other must be
    /// made by GetInstance.
    /// </summary>
    class Manager : MonoSingleton<Manager> { }
    class Made : MonoSingleton<Made> { }

    [Fact]
    public void ConditionsComeFromLuaThenTheDelegatesElseTrue()
    {
        var conditions = new GameObject("button").AddComponent<ConditionsComponent>();
        // With no Lua table, no function and no delegates, both checks default to true.
        Assert.True(conditions.IsClickConditions() && conditions.IsCheckConditions(false));

        var lua = new NLua.Lua();
        lua.DoString("button = { allowed = false } function check(self, state) if state == nil then return self.allowed end return state end");
        // The Lua function gets the table as self. With a nil state it returns allowed, which is
        // false; otherwise it echoes the state. So click gives false and check(true) gives true.
        conditions.luaTable = (NLua.LuaTable)lua["button"];
        conditions.luaFunction = lua.GetFunction("check");
        Assert.False(conditions.IsClickConditions());
        Assert.True(conditions.IsCheckConditions(true));

        // Once the delegates are set their answers are used instead of Lua's: click becomes true,
        // and check(true) gives !true, which is false.
        conditions.onClickConditions = args => true;
        conditions.onCheckConditions = (state, args) => !state;
        Assert.True(conditions.IsClickConditions());
        Assert.False(conditions.IsCheckConditions(true));
    }

    [Fact]
    public void CarpetLevelSetsScaleAndTilingAndRemovesLowerDecorations()
    {
        var land = new GameObject("land");
        var carpet = new GameObject("carpet");
        carpet.transform.parent = land.transform;
        carpet.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
        var tiling = carpet.AddComponent<CarpetTiling>();
        // Level 2 scales the parent land to 0.35 and tiles the carpet material at 1.75; level 9
        // tiles it at 2.5.
        tiling.SetCarpet(2);
        Assert.Equal(new Vector3(0.35f, 0.35f, 0.35f), land.transform.localScale);
        Assert.Equal(new Vector2(1.75f, 1.75f), carpet.GetComponent<Renderer>().material.mainTextureScale);
        tiling.SetCarpet(9);
        Assert.Equal(new Vector2(2.5f, 2.5f), carpet.GetComponent<Renderer>().material.mainTextureScale);

        var low = new GameObject("low").AddComponent<LandDecorate>();
        var high = new GameObject("high").AddComponent<LandDecorate>();
        low.Level = 3;
        high.Level = 4;
        // At state 3, the decoration with Level 3 is removed and the one with Level 4 stays. The
        // removal only shows after a frame, and a destroyed component compares equal to null.
        low.UpdateState(3);
        high.UpdateState(3);
        Host.Frame();
        Assert.True(low == null);
        Assert.True(high != null);
    }

    [Fact]
    public void ButtonSetsTheSpriteAndLabelOfItsChildren()
    {
        var button = new GameObject("button");
        var icon = new GameObject("icon").AddComponent<UISprite>();
        var text = new GameObject("text").AddComponent<UILabel>();
        icon.transform.parent = button.transform;
        text.transform.parent = button.transform;
        // setSpriteLable finds the UISprite and UILabel among the button's children and sets the
        // sprite name and the text.
        button.AddComponent<NGUIButton>().setSpriteLable("ok", "OK");
        Assert.Equal("ok", icon.spriteName);
        Assert.Equal("OK", text.text);
    }

    [Fact]
    public void TweenBezierMovesAlongTheCurveAndEndsOnTheEnd()
    {
        var moving = new GameObject("moving");
        // The tween starts at the current localPosition, the origin here, and runs for 2 seconds
        // through two control points to the end point.
        var tween = TweenBezier.Begin(moving, 2f, new Vector3(0, 4, 0), new Vector3(4, 4, 0), new Vector3(4, 0, 0));
        // Fifteen frames reach a quarter of 2 seconds, so each Host.Frame advances time by 1/30 s.
        for (int i = 0; i < 15; i++) Host.Frame();
        // A quarter of the way: 0.421875 of point1 and 0.140625 of point2, with 0.015625 of end.
        Assert.Equal(0.625f, moving.transform.localPosition.x, 3);
        Assert.Equal(2.25f, moving.transform.localPosition.y, 3);
        // Fifty more frames pass the 2 seconds, so the tween lands exactly on the end and disables
        // itself.
        for (int i = 0; i < 50; i++) Host.Frame();
        Assert.Equal(new Vector3(4, 0, 0), moving.transform.localPosition);
        Assert.False(tween.enabled);

        var jumping = new GameObject("jumping");
        // A zero duration puts the object on the end inside Begin, before any frame runs.
        TweenBezier.Begin(jumping, 0f, new Vector3(1, 1, 0), new Vector3(2, 2, 0), new Vector3(3, 0, 0));
        Assert.Equal(new Vector3(3, 0, 0), jumping.transform.localPosition);
    }

    [Fact]
    public void ImageEffectsDrawTheCameraImageWithTheirMaterial()
    {
        // All three effects sit on one camera, and rendering chains them: sepia draws first, twirl
        // draws from sepia's output, and vortex draws from twirl's output into the target texture.
        var camera = new GameObject("camera").AddComponent<Camera>();
        var sepia = camera.gameObject.AddComponent<SepiaToneEffect>();
        var twirl = camera.gameObject.AddComponent<TwirlEffect>();
        var vortex = camera.gameObject.AddComponent<VortexEffect>();
        sepia.shader = Shader.Find("Hidden/Sepia Tone");
        twirl.shader = Shader.Find("Hidden/Twirl Effect");
        vortex.shader = Shader.Find("Hidden/Twist Effect");
        twirl.angle = 30;
        vortex.center = new Vector2(0.25f, 0.75f);
        camera.targetTexture = new RenderTexture();
        camera.Render();

        var vortexMaterial = camera.targetTexture.drawnWith;
        Assert.Same(vortex.shader, vortexMaterial.shader);
        // The vortex angle of 50 and radius of 0.4 were never set here, so they are the
        // component's own values. The center passes through as a Vector4 with zero z and w.
        Assert.Equal(50f, vortexMaterial.GetFloat("_Angle"));
        Assert.Equal(new Vector4(0.25f, 0.75f, 0, 0), vortexMaterial.GetVector("_Center"));
        Assert.Equal(new Vector4(0.4f, 0.4f, 0, 0), vortexMaterial.GetVector("_Radius"));
        // drawnFrom steps back one stage at a time, from the vortex output to the twirl output and
        // then to the sepia output.
        var twirled = (RenderTexture)camera.targetTexture.drawnFrom;
        Assert.Same(twirl.shader, twirled.drawnWith.shader);
        Assert.Equal(30f, twirled.drawnWith.GetFloat("_Angle"));
        Assert.Same(sepia.shader, ((RenderTexture)twirled.drawnFrom).drawnWith.shader);
    }

    [Fact]
    public void TextureButtonSwapsTexturesAndInitorSetsTextureAndGrey()
    {
        var normal = new Texture();
        var sample = new Material(Shader.Find("Unlit/Transparent"));
        var button = new GameObject("button");
        var texture = button.AddComponent<UITexture>();
        var swap = button.AddComponent<UITextureButton>();
        swap.target = texture;
        swap.normalTexture = normal;
        swap.hoverTexture = new Texture();
        swap.pressedTexture = new Texture();
        swap.sample = sample;
        // The first frame gives the texture a copy of sample with sample's shader and
        // normalTexture. Sample itself keeps no texture.
        Host.Frame();
        Assert.NotSame(sample, texture.material);
        Assert.Equal("Unlit/Transparent", texture.material.shader.name);
        Assert.Null(sample.mainTexture);
        Assert.Same(normal, texture.material.mainTexture);
        button.SendMessage("OnHover", true);
        Assert.Same(swap.hoverTexture, texture.material.mainTexture);
        button.SendMessage("OnPress", true);
        Assert.Same(swap.pressedTexture, texture.material.mainTexture);
        // Releasing the press returns to normalTexture, not the hover texture.
        button.SendMessage("OnPress", false);
        Assert.Same(normal, texture.material.mainTexture);

        // With no sample, both the button and the initor fall back to the
        // Mobile/Transparent/Vertex Color shader. The initor also sets a grey _Color of 0.5.
        var bare = new GameObject("bare").AddComponent<UITexture>();
        bare.gameObject.AddComponent<UITextureButton>().target = bare;
        var log = Device.Capture();
        var plain = new GameObject("plain").AddComponent<UITexture>();
        plain.gameObject.AddComponent<UITextureInitor>().texture = normal;
        // An initor without a UITexture and a button with no target must only warn; the
        // NullReferenceException check covers both.
        new GameObject("empty").AddComponent<UITextureInitor>();
        new GameObject("untargeted").AddComponent<UITextureButton>();
        Host.Frame();
        Assert.Equal("Mobile/Transparent/Vertex Color", bare.material.shader.name);
        Assert.Equal("Mobile/Transparent/Vertex Color", plain.material.shader.name);
        Assert.Same(normal, plain.material.mainTexture);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), plain.material.GetColor("_Color"));
        Assert.Contains("Warning: UITexture not found.", log.ToString());
        Assert.DoesNotContain("NullReferenceException", log.ToString());
    }

    [Fact]
    public void MonoSingletonFindsTheOneThereElseMakesIt()
    {
        var existing = new GameObject("manager").AddComponent<Manager>();
        // GetInstance returns a component already in the scene.
        Assert.Same(existing, Manager.GetInstance());
        // With none in the scene, GetInstance makes a GameObject named after the nested type's
        // full name, with its + separator, and returns that same one afterwards.
        var made = Made.GetInstance();
        Assert.Equal("Singleton of ComponentTests+Made", made.gameObject.name);
        Assert.Same(made, Made.GetInstance());
    }
}
