/*
 * Drives the admin features through scripted scene commands and checks what they leave behind. The
 * features are a hash panel, reached by repeated clicks, that writes hash.txt in the data folder;
 * a guidelines pager that wraps both ways; and a theme switch that swaps sprites loaded from
 * resource folders.
 */
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdminTests : SceneTest
{
    /// <summary>
    /// Repeats the click, then waits 0.3 once before the caller checks the scene.
    /// </summary>
    void ClickSpot(int times)
    {
        for (int i = 0; i < times; i++)
            Do("click AdminSpot");
        Do("wait 0.3");
    }

    [Fact]
    public void HashPanelShowsAndStoresHash()
    {
        Start();
        // Five clicks leave no HashPanel, and one more after the pause opens it, so the click
        // count carries across the wait.
        ClickSpot(5);
        Assert.Null(Host.Find("HashPanel"));
        ClickSpot(1);
        Assert.Equal("0", Get<InputField>("Hash").text);
        // The expected text is the first non-empty physical address among the network interfaces,
        // or empty when there is none.
        var mac = NetworkInterface.GetAllNetworkInterfaces().Select(a => a.GetPhysicalAddress().ToString()).FirstOrDefault(m => m != "") ?? "";
        Assert.Equal(mac, Get<Text>("MacAddress").text);
        Do("type Hash 1234");
        Do("click OK");
        Do("wait 0.3");
        Assert.Null(Host.Find("HashPanel"));
        var hashFile = Path.Combine(Data, "hash.txt");
        Assert.Equal("1234", File.ReadAllText(hashFile));

        ClickSpot(6);
        Assert.Equal("1234", Get<InputField>("Hash").text);
        // Confirming with nothing typed stores 0, the same value the field shows before any hash
        // is saved.
        Do("type Hash");
        Do("click OK");
        Assert.Equal("0", File.ReadAllText(hashFile));
        Do("wait 0.3");
        ClickSpot(6);
        Do("type Hash 99");
        // Cancel closes the panel without writing, so the file still holds 0 and IsAuthenticated
        // stays false.
        Do("click Cancel");
        Do("wait 0.3");
        Assert.Null(Host.Find("HashPanel"));
        Assert.Equal("0", File.ReadAllText(hashFile));
        Assert.False(AdminHandler.instance.IsAuthenticated());
    }

    [Fact]
    public void GuidelinesWrapAroundAndGoBackWithoutSlides()
    {
        Start();
        Do("click Guidelines");
        Assert.Equal("1/3", Text("GuideIndex"));
        Assert.NotNull(Host.Find("Slide1"));
        Assert.Null(Host.Find("MainMenu"));
        // Prev on the first slide wraps to the last, and only that slide remains present.
        Do("click Prev");
        Assert.Equal("3/3", Text("GuideIndex"));
        Assert.NotNull(Host.Find("Slide3"));
        Assert.Null(Host.Find("Slide1"));
        Do("click Next");
        Do("click Next");
        Assert.Equal("2/3", Text("GuideIndex"));
        Do("click GuidesBack");
        Assert.NotNull(Host.Find("MainMenu"));

        // With no course ids the pager does not open: there is no GuideIndex, and MainMenu stays.
        AppControllerNetwork.instance.courcesIds.Clear();
        Do("click Guidelines");
        Assert.Null(Host.Find("GuideIndex"));
        Assert.NotNull(Host.Find("MainMenu"));
    }

    [Fact]
    public void ThemeSwitchLoadsSpritesWithFallback()
    {
        Start();
        var logo = Get<Image>("Logo");
        var buttons = Get<Selectable>("PreTest");
        Assert.Same(Resources.LoadAll<Sprite>("GUI/Menu")[0], logo.sprite);
        Do("theme Dark");
        Assert.Same(Resources.LoadAll<Sprite>("Dark/Menu")[0], logo.sprite);
        Assert.Same(Resources.LoadAll<Sprite>("Dark/Buttons")[0], buttons.spriteState.pressedSprite);
        // The highlighted sprite is matched by name rather than by identity.
        Assert.Equal("highlighted", buttons.spriteState.highlightedSprite.name);

        Get<ImageTheme>("Logo").doClean();
        Get<SelectableTheme>("PreTest").doClean();
        Assert.Contains(logo.sprite, GraphicTheme.Sprites);
        Assert.Contains(buttons.spriteState.disabledSprite, GraphicTheme.Sprites);
    }
}
