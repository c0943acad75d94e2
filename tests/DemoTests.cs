/*
 * Checks the demo scene's animated panels, tweens, keyboard navigation, wheel input, material
 * cache, video censor and small extension helpers. Most tests issue scripted commands, wait a set
 * time and compare values. While an animation is still running, they compare with ranges or
 * rounding.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class DemoTests : SceneTest
{
    /// <summary>
    /// Takes index 0 of Resources.FindObjectsOfTypeAll, which in the stub lists every live object,
    /// so the earliest one made wins and an empty result throws.
    /// </summary>
    static T Any<T>() where T : UnityEngine.Object
    {
        return Resources.FindObjectsOfTypeAll<T>()[0];
    }

    [Fact]
    public void HudControllersFadeAndDeactivate()
    {
        Start();
        var hud = Any<ActiveHUDController>();
        Assert.Null(Host.Find("HUD"));
        Do("click ToggleHUD");
        Do("wait 0.1");
        // Alpha is between 0.3 and 0.7 after 0.1 s and exactly 1 by 0.4 s, so the fade has ended
        // by then.
        Assert.InRange(hud.Alpha, 0.3f, 0.7f);
        Do("wait 0.3");
        Assert.Equal(1, hud.Alpha);
        Do("click ToggleHUD");
        Do("wait 0.3");
        Assert.Null(Host.Find("HUD"));

        var state = Get<Animation>("AnimHUD")["Show"];
        Do("click ToggleAnimHUD");
        Do("wait 0.1");
        // The Show state's time is 0.3 to 0.6 after 0.1 s. Once toggled back it falls to 0.1 to
        // 0.4 within 0.2 s, so the state runs backwards before AnimHUD goes away.
        Assert.InRange(state.time, 0.3f, 0.6f);
        Do("click ToggleAnimHUD");
        Do("wait 0.2");
        Assert.InRange(state.time, 0.1f, 0.4f);
        Do("wait 0.2");
        Assert.Null(Host.Find("AnimHUD"));
    }

    [Fact]
    public void PanelsSlideChildrenInAndOut()
    {
        Start();
        var panel = Any<AnimatedPanel>();
        int before = 0, after = 0;
        panel.BeforeAnimation.AddListener(() => before++);
        panel.AfterAnimation.AddListener(() => after++);
        Do("click ToggleAnimatedPanel");
        Assert.Equal(1, before);
        // BeforeAnimation has fired at once on the click, while the second child still sits 500 to
        // 1080 up.
        Assert.InRange(panel.children[1].anchoredPosition.y, 500, 1080);
        Do("wait 0.5");
        Assert.Equal(1, after);
        Assert.Equal(Vector2.zero, panel.children[1].anchoredPosition);

        var hud = Any<AnimatedPanelHUD>();
        // This listener shares the after counter, so the counter reads 2 once the panel has shown.
        hud.AfterShow.AddListener(() => after++);
        Do("click TogglePanelHUD");
        Assert.InRange(hud.children[0].anchoredPosition.y, 900, 1080);
        Do("wait 0.5");
        Assert.Equal(2, after);
        Assert.Equal(Vector2.zero, hud.children[0].anchoredPosition);
        Do("click AddChild");
        Assert.InRange(hud.children[1].anchoredPosition.y, 500, 1080);
        Do("wait 0.3");
        Assert.Equal(Vector2.zero, hud.children[1].anchoredPosition);
        // Hiding keeps PanelHUD findable at first. 0.4 s later the child sits at y 1080, the same
        // as the stub's Screen.height, and the panel is gone.
        Do("click TogglePanelHUD");
        Assert.NotNull(Host.Find("PanelHUD"));
        Do("wait 0.4");
        Assert.Equal(1080, hud.children[1].anchoredPosition.y, 0);
        Assert.Null(Host.Find("PanelHUD"));
    }

    [Fact]
    public void ActiveTextSlidesInAndHidesOnClickOrTimeout()
    {
        Start();
        var text = Any<ActiveText>();
        Do("type ActiveText Hello");
        Do("wait 0.3");
        Assert.Equal(Vector2.zero, text.rectTransform.anchoredPosition);
        // Precision 1 rounds both sides to one decimal, so 179.96 passes for 180.
        Assert.Equal(180, text.arrowTrans.localRotation.eulerAngles.z, 1);
        Do("click ActiveText");
        Do("wait 0.3");
        Assert.Equal(60, text.rectTransform.anchoredPosition.y, 1);
        Assert.Equal(0, text.arrowTrans.localRotation.eulerAngles.z, 1);
        Do("type ActiveText World");
        Do("wait 4");
        // The text is still visible 4 s after the new text but hidden by 5.5 s, so the timeout
        // lies in between.
        Assert.True(text.Visible);
        Do("wait 1.5");
        Assert.False(text.Visible);
    }

    [Fact]
    public void TweensMoveToTargetOverDuration()
    {
        Start();
        var target = Host.Find("TweenTarget");
        Do("click TweenPosition");
        Do("wait 0.48");
        // Precision 0 rounds to whole numbers, so x must lie between 49.5 and 50.5, about halfway
        // to 100 after 0.48 s.
        Assert.Equal(50, target.transform.position.x, 0);
        Do("wait 0.6");
        Assert.Equal(new Vector3(100, 50, 0), target.transform.position);
        Do("click TweenLocalPosition");
        Do("wait 1.1");
        Assert.Equal(new Vector3(-100, -50, 0), target.transform.localPosition);
        Do("click TweenAnchoredPosition");
        Do("wait 1.1");
        Assert.Equal(new Vector2(200, 100), target.GetComponent<RectTransform>().anchoredPosition);
        Do("click TweenRotation");
        Do("wait 1.1");
        Assert.Equal(90, target.transform.localRotation.eulerAngles.z, 1);
        // A zero duration puts the target in place with no wait.
        TweenPosition.Begin(target, 0, new Vector3(1, 2, 3));
        Assert.Equal(new Vector3(1, 2, 3), target.transform.position);
    }

    [Fact]
    public void ChildrenRandomShufflesAndEnablesLayout()
    {
        Start();
        Func<string> order = () => string.Join(",", Any<ChildrenRandom>().GetComponentsInChildren<RectTransform>().Skip(1).Select(t => t.name));
        string first = order();
        // One shuffle can repeat the old order by chance, so the test retries up to 20 times
        // before asserting a change.
        for (int i = 0; i < 20 && order() == first; i++)
        {
            Do("click ToggleShuffled");
            Do("wait 0.1");
        }
        Assert.NotEqual(first, order());
        Assert.True(Any<VerticalLayoutGroup>().enabled);
    }

    [Fact]
    public void TabMovesSelectionAndWrapsAround()
    {
        Start();
        Do("click Field1");
        Do("key Tab 0.04");
        Assert.Same(Host.Find("Field2"), EventSystem.current.currentSelectedGameObject);
        Assert.True(Get<InputField>("Field2").isFocused);
        Do("key LeftShift+Tab 0.04");
        Assert.Same(Host.Find("Field1"), EventSystem.current.currentSelectedGameObject);
        // Starting from the last entry of allSelectables, Tab wraps to entry 0.
        EventSystem.current.SetSelectedGameObject(Selectable.allSelectables.Last().gameObject);
        Do("key Tab 0.04");
        Assert.Same(Selectable.allSelectables[0].gameObject, EventSystem.current.currentSelectedGameObject);
    }

    [Fact]
    public void WheelSpinsWithArrowsAndSetsMotionAmount()
    {
        Start();
        var body = Get<Rigidbody>("Wheel");
        Func<float> amount = () => Get<Renderer>("MotionVectors").material.GetFloat(Shader.PropertyToID("_MotionAmount"));
        Do("key UpArrow 1");
        // After one UpArrow command the spin is -20 and the amount 0.2. A second leaves the amount
        // at 0.25 rather than 0.4, and DownArrow 4 turns them to 40 and -0.25.
        Assert.Equal(-20, body.angularVelocity.x, 0);
        Assert.Equal(0.2f, amount(), 2);
        Do("key UpArrow 1");
        Assert.Equal(0.25f, amount());
        Do("key DownArrow 4");
        Assert.Equal(40, body.angularVelocity.x, 0);
        Assert.Equal(-0.25f, amount());
    }

    [Fact]
    public void MaterialFactoryCachesPerShaderAndDisposes()
    {
        Start();
        var factory = new MaterialFactory();
        var material = factory.Get("Hidden/Post FX/Uber Shader");
        Assert.Equal("PostFX - Uber Shader", material.name);
        Assert.Same(material, factory.Get("Hidden/Post FX/Uber Shader"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Unknown"));
        factory.Dispose();
        // The reference is still held, so the stub's == operator decides, and it counts a
        // destroyed object as equal to null.
        Assert.True(material == null);
    }

    [Fact]
    public void VideoCensorCopiesFramesWhileEnabled()
    {
        Start();
        var censor = Any<VideoCensor>();
        Do("click ToggleCensor");
        Do("wait 0.1");
        Assert.All(censor.renderTextures, t => Assert.Equal(Color.red, t.GetPixel(0, 0)));
        Do("click ToggleCensor");
        // After disabling, the source is turned white, yet the copies stay red, which shows the
        // copying has stopped.
        censor.videoPlayer.targetTexture.SetPixel(0, 0, Color.white);
        Do("wait 0.1");
        Assert.All(censor.renderTextures, t => Assert.Equal(Color.red, t.GetPixel(0, 0)));
    }

    enum Sample
    {
        /// <summary>
        /// The Text attribute supplies ToText's result; Second has none and falls back to its
        /// member name.
        /// </summary>
        [Text("first one")] First,
        Second
    }

    [Fact]
    public void HelpersFollowTheirComments()
    {
        var scaled = new Rect(10, 10, 20, 20).Scale(2);
        Assert.Equal(new[] { 20f, 20f, 40f, 40f }, new[] { scaled.x, scaled.y, scaled.width, scaled.height });
        Assert.True(new Rect(0, 0, 10, 10).Contains(new Rect(0, 0, 10, 10)));
        Assert.False(new Rect(0, 0, 10, 10).Contains(new Rect(1, 1, 10, 10)));
        // Rects meeting only at the corner (10, 10) collide while a one-unit gap does not, so
        // touching edges count.
        Assert.True(new Rect(0, 0, 10, 10).Collide(new Rect(10, 10, 5, 5)));
        Assert.False(new Rect(0, 0, 10, 10).Collide(new Rect(11, 0, 5, 5)));
        // Both expected values fit value times 100 over the argument with the fraction dropped:
        // 4500 / 60 = 75, and 100 / 8 = 12.5 gives 12.
        Assert.Equal(75, 45.ScaleNumberTo(60));
        Assert.Equal(12, 1.ScaleNumberTo(8));
        Assert.True(51.IsWithin(51, 60));
        Assert.False(50.IsWithin(51, 60));
        Assert.Equal("first one", Sample.First.ToText());
        Assert.Equal("Second", Sample.Second.ToText());
    }
}
