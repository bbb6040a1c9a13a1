using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test.
    /// </summary>
    public ComponentTests()
    {
        Player.Reset();
    }

    /// <summary>
    /// These are the names Animate and Value switch on. Both send any name they do not list to
    /// their FadeMesh branch, so a new kind needs a case in both switches.
    /// </summary>
    private static readonly string[] kinds =
    {
        "Move", "Rotate", "Tween", "TweenSprite", "TweenText", "ColorizeSprite", "ColorizeText", "ColorizeRenderer",
        "ColorizeMesh", "FadeSprite", "FadeText", "FadeRenderer", "FadeMesh"
    };

    /// <summary>
    /// Every kind of animation on every curve, on scaled and unscaled time; Move on Linear and
    /// scaled time is HelperTests' own.
    /// </summary>
    public static IEnumerable<object[]> Animations()
    {
        // Enum.GetValues makes a new CurveType member part of the theory at once. Expected must
        // then give its formula, or the member is compared against Expected's default smoothstep.
        return from kind in kinds
               from CurveType curve in Enum.GetValues(typeof(CurveType))
               from unscaled in new[] { false, true }
               where kind != "Move" || curve != CurveType.Linear || unscaled
               select new object[] { kind, curve, unscaled };
    }

    /// <summary>
    /// Starts an animation of one kind from 0 to 100 (a position, angle, scale, red or alpha) over
    /// one second.
    /// </summary>
    private static Coroutine Animate(string kind, GameObject go, CurveType curve, bool unscaled)
    {
        // Only x of a vector and r or alpha of a colour move from 0 to 100, matching what Value
        // reads. The red colour's alpha is 0 like clear's, so a Colorize case changes r alone.
        Vector3 to = new Vector3(100, 0, 0);
        Color red = new Color(100, 0, 0, 0);
        switch (kind)
        {
            case "Move": return DalrilinAnimate.Move(go.transform, Vector3.zero, to, curve, 1f, false, unscaled);
            case "Rotate": return DalrilinAnimate.Rotate(go.transform, Vector3.zero, to, curve, 1f, unscaled);
            case "Tween": return DalrilinAnimate.Tween(go.transform, Vector3.zero, to, curve, 1f, unscaled);
            case "TweenSprite": return DalrilinAnimate.Tween(go.GetComponent<tk2dSprite>(), Vector3.zero, to, curve, 1f, unscaled);
            case "TweenText": return DalrilinAnimate.Tween(go.GetComponent<tk2dTextMesh>(), Vector3.zero, to, curve, 1f, unscaled);
            case "ColorizeSprite": return DalrilinAnimate.Colorize(go.GetComponent<tk2dSprite>(), Color.clear, red, curve, 1f, unscaled);
            case "ColorizeText": return DalrilinAnimate.Colorize(go.GetComponent<tk2dTextMesh>(), Color.clear, red, curve, 1f, unscaled);
            case "ColorizeRenderer": return DalrilinAnimate.Colorize(go.GetComponent<SpriteRenderer>(), Color.clear, red, curve, 1f, unscaled);
            case "ColorizeMesh": return DalrilinAnimate.Colorize(go.GetComponent<TextMesh>(), Color.clear, red, curve, 1f, unscaled);
            case "FadeSprite": return DalrilinAnimate.Fade(go.GetComponent<tk2dSprite>(), 0, 100, curve, 1f, unscaled);
            case "FadeText": return DalrilinAnimate.Fade(go.GetComponent<tk2dTextMesh>(), 0, 100, curve, 1f, unscaled);
            case "FadeRenderer": return DalrilinAnimate.Fade(go.GetComponent<SpriteRenderer>(), 0, 100, curve, 1f, unscaled);
            default: return DalrilinAnimate.Fade(go.GetComponent<TextMesh>(), 0, 100, curve, 1f, unscaled);
        }
    }

    /// <summary>
    /// Reads the one number that the matching Animate case drives toward 100.
    /// </summary>
    private static float Value(string kind, GameObject go)
    {
        switch (kind)
        {
            case "Move": return go.transform.localPosition.x;
            case "Rotate": return go.transform.localEulerAngles.x;
            case "Tween": return go.transform.localScale.x;
            case "TweenSprite": return go.GetComponent<tk2dSprite>().scale.x;
            case "TweenText": return go.GetComponent<tk2dTextMesh>().scale.x;
            case "ColorizeSprite": return go.GetComponent<tk2dSprite>().color.r;
            case "ColorizeText": return go.GetComponent<tk2dTextMesh>().color.r;
            case "ColorizeRenderer": return go.GetComponent<SpriteRenderer>().color.r;
            case "ColorizeMesh": return go.GetComponent<TextMesh>().color.r;
            case "FadeSprite": return go.GetComponent<tk2dSprite>().color.a;
            case "FadeText": return go.GetComponent<tk2dTextMesh>().color.a;
            case "FadeRenderer": return go.GetComponent<SpriteRenderer>().color.a;
            default: return go.GetComponent<TextMesh>().color.a;
        }
    }

    /// <summary>
    /// One object carries all four component types, so every kind finds its target on the same
    /// object.
    /// </summary>
    private static GameObject Target()
    {
        var go = new GameObject("Target");
        go.AddComponent<tk2dSprite>();
        go.AddComponent<tk2dTextMesh>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<TextMesh>();
        return go;
    }

    /// <summary>
    /// Gives 100·f(r), the value at fraction r of the duration: Linear r, Acceleration r²,
    /// Deceleration r(2 − r), and any other curve the smoothstep r²(3 − 2r). At r = 0.5 these give
    /// 50, 25, 75 and 50; at r = 0.2 they give 20, 4, 36 and 10.4.
    /// </summary>
    private static float Expected(CurveType curve, float r)
    {
        switch (curve)
        {
            case CurveType.Linear: return 100 * r;
            case CurveType.Acceleration: return 100 * r * r;
            case CurveType.Deceleration: return 100 * r * (2 - r);
            default: return 100 * r * r * (3 - 2 * r);
        }
    }

    [Theory]
    [MemberData(nameof(Animations))]
    public void AnAnimationFollowsItsCurveOnItsTimeAndEndsOnTo(string kind, CurveType curve, bool unscaled)
    {
        GameObject go = Target();
        // With timeScale 0, scaled time stands still, so after 0.2 s only an unscaled animation
        // has moved (to 20 on Linear).
        Time.timeScale = 0f;
        Animate(kind, go, curve, unscaled);
        Player.Run(0.2f);
        // The precision argument rounds both values to one decimal place before comparing them.
        Assert.Equal(unscaled ? Expected(curve, 0.2f) : 0f, Value(kind, go), 1);

        Time.timeScale = 1f;
        // Both timings then reach half the duration: unscaled time at 0.2 + 0.3 s, scaled time at
        // 0 + 0.5 s.
        Player.Run(unscaled ? 0.3f : 0.5f);
        Assert.Equal(Expected(curve, 0.5f), Value(kind, go), 1);
        // Another 0.6 s passes the one-second end, and the value must then be exactly 100, with no
        // tolerance.
        Player.Run(0.6f);
        Assert.Equal(100f, Value(kind, go));
    }

    [Fact]
    public void AnUnknownCurveStartsNothing()
    {
        GameObject go = Target();
        foreach (string kind in kinds)
        {
            float before = Value(kind, go);
            // The test expects this cast CurveType to start nothing. Each call, scaled or
            // unscaled, returns null, and a frame later the value has not moved.
            Assert.Null(Animate(kind, go, (CurveType)9, false));
            Assert.Null(Animate(kind, go, (CurveType)9, true));
            Player.Frame();
            Assert.Equal(before, Value(kind, go));
        }
    }

    [Fact]
    public void TheOverlayFadesQueuedAndDimsBehindAnObject()
    {
        var overlay = new GameObject("Overlay");
        tk2dSprite sprite = overlay.AddComponent<tk2dSprite>();
        overlay.AddComponent<DalrilinOverlay>();
        // Left alone, the overlay must end fully clear within 1.1 s, and its object must no longer
        // be found by its root path.
        Player.Run(1.1f);
        Assert.Equal(Color.clear, sprite.color);
        Assert.Null(GameObject.Find("/Overlay"));

        // FadeOut and FadeIn, started in the same frame, run one after the other: after the first
        // half-second step the sprite is opaque, and after the next it is clear again.
        DalrilinOverlay.FadeOut(0.5f);
        DalrilinOverlay.FadeIn(0.5f);
        Player.Run(0.55f);
        Assert.InRange(sprite.color.a, 0.99f, 1f);
        Player.Run(0.55f);
        Assert.Equal(Color.clear, sprite.color);
        Assert.Null(GameObject.Find("/Overlay"));

        var panel = new GameObject("DimmedPanel");
        panel.transform.position = new Vector3(0, 0, -5);
        DalrilinOverlay.Dim(panel, 0.5f);
        Player.Run(0.55f);
        // The dimming sprite's object is named Overlay followed by the panel's name.
        tk2dSprite dim = GameObject.Find("/OverlayDimmedPanel").GetComponent<tk2dSprite>();
        Assert.Equal(ColorExt.dimmed, dim.color);
        // The expected z of −4.7 is 0.3 greater than the panel's −5.
        Assert.Equal(-4.7f, dim.transform.position.z, 4);
        DalrilinOverlay.Undim(panel, 0.5f);
        Player.Run(0.55f);
        Assert.Equal(Color.clear, dim.color);
        Assert.Null(GameObject.Find("/OverlayDimmedPanel"));
        // DimImmediate needs no Player step, and it reuses the same sprite, since dim is the
        // reference taken earlier.
        DalrilinOverlay.DimImmediate(panel);
        Assert.Equal(ColorExt.dimmed, dim.color);
        Assert.NotNull(GameObject.Find("/OverlayDimmedPanel"));
    }

    private static AudioClip Clip(List<AudioClip> list, string name)
    {
        // Each clip lasts one second, which the audio test relies on when it runs 1.1 s.
        var clip = new AudioClip { name = name, length = 1f };
        list.Add(clip);
        return clip;
    }

    [Fact]
    public void MusicAndVoiceSettingsAreSavedAndReachTheirSources()
    {
        var go = new GameObject("Audio");
        // The component is added while the object is inactive, so the clip lists are filled before
        // the object is activated.
        go.SetActive(false);
        DalrilinAudio audio = go.AddComponent<DalrilinAudio>();
        Clip(audio.listMusic, "theme");
        Clip(audio.listMusic, "other");
        Clip(audio.listVoice, "hello");
        Clip(audio.listSound, "pop");
        go.SetActive(true);
        DalrilinAudio.Music = true;
        DalrilinAudio.Voice = true;
        DalrilinAudio.MusicVolume = 0.5f;

        // The settings are set before playing, so the new music source starts with them: looping,
        // playing, unmuted, at volume 0.5.
        AudioSource music = DalrilinAudio.PlayMusic("theme");
        AudioSource voice = DalrilinAudio.PlayVoice("hello");
        AudioSource sound = DalrilinAudio.Play(go, "pop");
        Assert.True(music.loop && music.isPlaying && !music.mute);
        Assert.Equal(0.5f, music.volume);
        Assert.True(DalrilinAudio.IsMusicPlaying("theme"));
        Assert.False(DalrilinAudio.IsMusicPlaying("other"));

        // Settings changed afterwards must reach the sources already playing and must be saved.
        // Music false is stored as 0 under "Music", and the voice volume is stored under
        // "VoiceVolume".
        DalrilinAudio.Music = false;
        DalrilinAudio.MusicVolume = 0.2f;
        DalrilinAudio.Voice = false;
        DalrilinAudio.VoiceVolume = 0.3f;
        Assert.True(music.mute);
        Assert.Equal(0.2f, music.volume);
        Assert.True(voice.mute);
        Assert.Equal(0.3f, voice.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("VoiceVolume"));

        // After the one-second clips end, the voice and sound sources are gone, while the looping
        // music source stays.
        Player.Run(1.1f);
        Assert.True(voice == null);
        Assert.True(sound == null);
        Assert.True(music != null);
    }

    [Fact]
    public void AnUnknownClipNameLogsMissingAndReturnsNull()
    {
        var go = new GameObject("Audio");
        go.AddComponent<DalrilinAudio>();
        AudioSource[] sources = new AudioSource[4];

        // HelperTests.Output collects the console lines written during the action, in order.
        string[] output = HelperTests.Output(() =>
        {
            sources[0] = DalrilinAudio.Play("nope");
            sources[1] = DalrilinAudio.Play(go, "nope");
            sources[2] = DalrilinAudio.PlayMusic("nope");
            sources[3] = DalrilinAudio.PlayVoice("nope");
        });

        Assert.All(sources, Assert.Null);
        // Each call logs one line, in call order, with the Debug stub's Error prefix. Both Play
        // overloads report a missing sound, PlayMusic reports missing music and PlayVoice reports
        // a missing voice.
        Assert.Equal(new[] { "Error: Missing sound: nope", "Error: Missing sound: nope", "Error: Missing music: nope", "Error: Missing voice: nope" }, output);
    }

    /// <summary>
    /// Makes a camera with a DalrilinCamera, either at the root or under a new root object. The
    /// test puts the cameras it expects to win under a root named Dalrilin.
    /// </summary>
    private static Camera NewCamera(string root, string name)
    {
        var go = new GameObject(name);
        if (root != null)
        {
            go.transform.parent = new GameObject(root).transform;
        }
        Camera camera = go.AddComponent<Camera>();
        go.AddComponent<DalrilinCamera>();
        return camera;
    }

    [Fact]
    public void TheDalrilinCameraIsPickedFirstAndOthersRemoveThemselves()
    {
        // A new run of the game: DalrilinCamera keeps its choice in statics.
        typeof(DalrilinCamera).GetField("isMainFound", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(DalrilinCamera).GetProperty("main").SetValue(null, null);

        // With only a plain camera present, that camera becomes main.
        Camera scene = NewCamera(null, "SceneCamera");
        Assert.Same(scene, DalrilinCamera.main);
        Camera second = NewCamera(null, "SecondCamera");
        Camera dalrilin = NewCamera("Dalrilin", "Camera");
        // Another camera under a Dalrilin root triggers the single warning.
        string[] output = HelperTests.Output(() => NewCamera("Dalrilin", "Camera"));
        Player.Frame();

        // After a frame, the first Dalrilin camera is main and the other three are gone, the two
        // plain cameras and the duplicate, leaving exactly one Camera.
        Assert.Same(dalrilin, DalrilinCamera.main);
        Assert.True(scene == null);
        Assert.True(second == null);
        Assert.Equal(new[] { "Warning: More than one Dalrilin Main Camera found. Using the first enabled." }, output);
        Assert.Single(Resources.FindObjectsOfTypeAll<Camera>());

        // Once the chosen camera is destroyed, a new Dalrilin camera must become main, so the
        // choice does not outlive its camera.
        UnityEngine.Object.Destroy(dalrilin.gameObject);
        Player.Frame();
        Camera next = NewCamera("Dalrilin", "Camera");
        Player.Frame();
        Assert.True(next != null);
        Assert.Same(next, DalrilinCamera.main);
    }

    [Theory]
    [InlineData(ScreenCorner.TopLeft, 0f, 1f)]
    [InlineData(ScreenCorner.TopCenter, 0.5f, 1f)]
    [InlineData(ScreenCorner.TopRight, 1f, 1f)]
    [InlineData(ScreenCorner.MiddleLeft, 0f, 0.5f)]
    [InlineData(ScreenCorner.MiddleCenter, 0.5f, 0.5f)]
    [InlineData(ScreenCorner.MiddleRight, 1f, 0.5f)]
    [InlineData(ScreenCorner.BottomLeft, 0f, 0f)]
    [InlineData(ScreenCorner.BottomCenter, 0.5f, 0f)]
    [InlineData(ScreenCorner.BottomRight, 1f, 0f)]
    public void ScreenPointsAreTheCornersOfTheMainCameraAndHalfAScreenBeyond(ScreenCorner corner, float x, float y)
    {
        // With orthographicSize 640 and the stub's 720 × 1280 pixels, the view is 1280 world units
        // high and 720 wide, centred on (10, 20).
        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.orthographicSize = 640;
        camera.transform.position = new Vector3(10, 20, -100);

        Vector2 on = DalrilinScreen.ScreenSideToWorldPoint(corner);
        Vector2 off = DalrilinScreen.ScreenSideToOffscreenWorldPoint(corner);

        // On-screen points sit at the viewport corner. Offscreen points are twice as far from the
        // centre, half a screen beyond the edge. TopRight gives (370, 660) on screen and (730,
        // 1300) offscreen, and MiddleCenter gives (10, 20) for both.
        Assert.Equal(10 + (x - 0.5f) * 720, on.x, 3);
        Assert.Equal(20 + (y - 0.5f) * 1280, on.y, 3);
        Assert.Equal(10 + (2 * x - 1) * 720, off.x, 3);
        Assert.Equal(20 + (2 * y - 1) * 1280, off.y, 3);
    }

    /// <summary>
    /// Makes a layout whose bounds start as a square from min to max, so its width and height are
    /// max − min before any sizer runs.
    /// </summary>
    private static tk2dUILayoutItem Item(float min, float max)
    {
        tk2dUILayout layout = new GameObject("Item").AddComponent<tk2dUILayout>();
        layout.SetBounds(new Vector3(min, min), new Vector3(max, max));
        return new tk2dUILayoutItem { layout = layout };
    }

    private static void AssertBounds(tk2dUILayoutItem item, float x0, float y0, float x1, float y1)
    {
        Assert.Equal(new Vector3(x0, y0), item.layout.bMin);
        Assert.Equal(new Vector3(x1, y1), item.layout.bMax);
    }

    [Fact]
    public void AHorizontalSizerLaysOutFixedPercentageAndProportionalItems()
    {
        var sizer = new GameObject("Sizer").AddComponent<tk2dUILayoutContainerSizer>();
        sizer.horizontal = true;
        sizer.spacing = 10;
        sizer.margin = new Vector2(5, 5);
        // The inner span runs from 5 to 95 with margin 5, and three gaps of 10 leave 60. The fixed
        // item keeps its 20, the 50% item takes 30 (half of 60), and the remaining 10 is split 1:3
        // between the proportional items as 2.5 and 7.5.
        tk2dUILayoutItem[] items = { Item(0, 20), Item(0, 1), Item(0, 1), Item(0, 1) };
        items[0].fixedSize = true;
        items[1].fillPercentage = 50;
        items[3].sizeProportion = 3;
        sizer.layoutItems.AddRange(items);

        sizer.SetBounds(Vector3.zero, new Vector3(100, 50));

        // Every item's height fills the span from 5 to 45 between the margins.
        AssertBounds(items[0], 5, 5, 25, 45);
        AssertBounds(items[1], 35, 5, 65, 45);
        AssertBounds(items[2], 75, 5, 77.5f, 45);
        AssertBounds(items[3], 87.5f, 5, 95, 45);
        Assert.Equal(new Vector2(100, 50), sizer.innerSize);

        // Moving the sizer and its bounds together leaves the item bounds unchanged, so the item
        // bounds are relative to the sizer's position.
        sizer.transform.position = new Vector3(300, 200, 0);
        sizer.SetBounds(new Vector3(300, 200), new Vector3(400, 250));
        AssertBounds(items[0], 5, 5, 25, 45);
        AssertBounds(items[3], 87.5f, 5, 95, 45);
    }

    [Fact]
    public void AVerticalSizerStacksDownwardAndKeepsWidthsWithoutExpand()
    {
        var sizer = new GameObject("Sizer").AddComponent<tk2dUILayoutContainerSizer>();
        // With expand off, each item keeps its width from 3 to 7 instead of taking the sizer's
        // width.
        sizer.expand = false;
        tk2dUILayoutItem[] items = { Item(3, 7), Item(3, 7), Item(3, 7) };
        items[0].fillPercentage = 50;
        items[1].fillPercentage = 50;
        sizer.layoutItems.AddRange(items);

        sizer.SetBounds(Vector3.zero, new Vector3(40, 200));

        // The items are expected to stack from the top: 200 down to 100, then 100 to 50, then 50
        // to 0.
        AssertBounds(items[0], 3, 100, 7, 200);
        AssertBounds(items[1], 3, 50, 7, 100);
        AssertBounds(items[2], 3, 0, 7, 50);
        Assert.Equal(new Vector2(40, 200), sizer.innerSize);
    }

    private static tk2dUIToggleSpriteItem Toggle(Action<tk2dUIToggleSpriteItem> setUp)
    {
        var go = new GameObject("Toggle");
        // The object stays inactive while setUp sets the fields, and one frame runs after
        // activation before the toggle is returned.
        go.SetActive(false);
        tk2dUIToggleSpriteItem toggle = go.AddComponent<tk2dUIToggleSpriteItem>();
        toggle.uiItem = go.AddComponent<tk2dUIItem>();
        toggle.sprite = go.AddComponent<tk2dSprite>();
        toggle.onStateTexture = new Texture2D { name = "on" };
        toggle.offStateTexture = new Texture2D { name = "off" };
        setUp(toggle);
        go.SetActive(true);
        Player.Frame();
        return toggle;
    }

    [Fact]
    public void ASpriteToggleStartsFromItsPrefTogglesOnClickOrPressAndSaves()
    {
        // The saved 0 under the prefixed key overrides defaultState true, so the toggle starts off
        // and shows the off texture's name.
        PlayerPrefs.SetInt("DalrilinToggle:music", 0);
        tk2dUIToggleSpriteItem toggle = Toggle(t => { t.storeInPrefs = true; t.prefsStringKey = "music"; t.defaultState = true; });
        int toggled = 0;
        toggle.OnToggle += t => toggled++;
        Assert.False(toggle.IsOn);
        Assert.Equal("off", toggle.sprite.spriteName);

        toggle.uiItem.Click();
        Assert.True(toggle.IsOn);
        Assert.Equal("on", toggle.sprite.spriteName);
        Assert.Equal(1, PlayerPrefs.GetInt("DalrilinToggle:music"));

        // The stub's Click raises OnDown and then OnClick. With activateOnPress the toggle still
        // flips only once per click.
        toggle.activateOnPress = true;
        toggle.uiItem.Click();
        Assert.False(toggle.IsOn);
        Assert.Equal(0, PlayerPrefs.GetInt("DalrilinToggle:music"));

        // Setting IsOn to its current value raises no OnToggle, so the count stays 2, while a
        // change raises one. Neither setter call writes to prefs.
        toggle.IsOn = false;
        Assert.Equal(2, toggled);
        toggle.IsOn = true;
        Assert.Equal(3, toggled);
        Assert.Equal("on", toggle.sprite.spriteName);
        Assert.Equal(0, PlayerPrefs.GetInt("DalrilinToggle:music"));
    }

    [Fact]
    public void ASoundToggleStartsFromAndSetsTheSoundFlag()
    {
        DalrilinAudio.Sound = true;
        // With isDalrilinSound set, the toggle starts from DalrilinAudio.Sound, and a click writes
        // the new state back to it.
        tk2dUIToggleSpriteItem toggle = Toggle(t => t.isDalrilinSound = true);
        Assert.True(toggle.IsOn);

        toggle.uiItem.Click();
        Assert.False(DalrilinAudio.Sound);
    }

    [Fact]
    public void BlinkPulsesBetweenItsBounds()
    {
        Transform t = new GameObject("Blink").transform;
        t.gameObject.AddComponent<Blink>();
        // The scale's x and y pulse together between about 0.78 and 1.52, while z stays at 1.
        float[] range = HelperTests.Pulse(t, 90);
        Assert.InRange(range[0], 0.76f, 0.8f);
        Assert.InRange(range[1], 1.5f, 1.54f);
        Assert.Equal(t.localScale.x, t.localScale.y);
        Assert.Equal(1f, t.localScale.z);
    }

    [Fact]
    public void AFruitAnimatesAfterItsTimerAndThenEveryPeriod()
    {
        var go = new GameObject("Fruit");
        tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
        go.AddComponent<FruitAnimation>().animationTimer = 3f;

        // The fruit must not play before its 3 s timer, must play once by 3.1 s, and must play a
        // second time by 6.2 s.
        Player.Run(1.9f);
        Assert.Equal(0, animator.plays);
        Player.Run(1.2f);
        Assert.Equal(1, animator.plays);
        Player.Run(3.1f);
        Assert.Equal(2, animator.plays);
    }

    [Fact]
    public void TheParallaxMovesItsObjectsWrapsThemAndPersists()
    {
        var background = new GameObject("Background");
        background.SetActive(false);
        ParallaxBackground parallax = background.AddComponent<ParallaxBackground>();
        parallax.LeftEdge = new GameObject("Left").transform;
        parallax.LeftEdge.position = new Vector3(-400, 0, 0);
        parallax.RightEdge = new GameObject("Right").transform;
        parallax.RightEdge.position = new Vector3(400, 0, 0);
        ParallaxObject cloud = new GameObject("Cloud").AddComponent<ParallaxObject>();
        cloud.Speed = 10;
        // The cloud starts 15 units inside the right edge at 400.
        cloud.transform.position = new Vector3(385, 50, 1);
        parallax.Objects = new List<ParallaxObject> { cloud };
        background.SetActive(true);

        Player.Frame();
        // One frame moves the cloud 10 units to x = 395. The next frame would pass 400, so the
        // cloud wraps to the left edge's x and keeps its y and z.
        Assert.Equal(new Vector3(395, 50, 1), cloud.transform.position);
        Player.Frame();
        Assert.Equal(new Vector3(-400, 50, 1), cloud.transform.position);

        // Loading a scene keeps the background's object but destroys the cloud, which is a
        // separate root object.
        Scenes.Register();
        Application.LoadLevel("Splash");
        Player.Frame();
        Assert.True(background != null);
        Assert.True(cloud == null);
    }

    [Fact]
    public void DontDestroyOnLoadKeepsItsObjectAndAlwaysDestroyOnLoadRemovesItsOwn()
    {
        var kept = new GameObject("Kept");
        kept.AddComponent<DontDestroyOnLoad>();
        var removed = new GameObject("Removed");
        removed.AddComponent<AlwaysDestroyOnLoad>();
        var plain = new GameObject("Plain");

        // AlwaysDestroyOnLoad removes its object within the first frame, before any scene is
        // loaded.
        Player.Frame();
        Assert.True(removed == null);
        Scenes.Register();
        // The load keeps only the object with DontDestroyOnLoad, and the plain object is
        // destroyed.
        Application.LoadLevel("Splash");
        Player.Frame();
        Assert.True(kept != null);
        Assert.True(plain == null);
    }
}
