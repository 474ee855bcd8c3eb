/*
 * Tests the cross-promotion flow. Each test resets the process through Host and gets a waterfall
 * of package names from the A/B service. It marks some of those packages as installed, loads the
 * scene, then checks CrossPromo's static properties and the order of its three static events.
 * start loads the scene, runs a frame, and subscribes recorders to the events; resume sends the
 * app to the background and back.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CrossPromoTests
{
    /// <summary>
    /// Each entry is an action word and a package name, kept in the order the events fire, so whole
    /// sequences can be compared. xUnit makes a new instance for each test, so the list starts
    /// empty every time.
    /// </summary>
    private readonly List<string> m_events = new List<string>();

    public CrossPromoTests()
    {
        Host.reset();
        // The waterfall is newline-separated package names in priority order. Because alpha is
        // marked installed next, beta is the first candidate.
        Host.ab("CrossPromoWaterfall", "com.dalratec.alpha\ncom.dalratec.beta");
        MarketUtilities.InstalledPackages.Add("com.dalratec.alpha");
    }

    [Fact]
    public void the_first_game_not_installed_is_fetched_and_downloaded()
    {
        start();

        Assert.Equal(("com.dalratec.beta", "beta"), (CrossPromo.PackageName, CrossPromo.GameName));
        Assert.Equal(new[] { "com.dalratec.alpha", "com.dalratec.beta", "" }, CrossPromo.PackageNameList);
        Assert.Equal(1, CrossPromo.ButtonTexture.width);
        Assert.NotNull(CrossPromo.PopupTexture);
        Assert.Equal("market://details?id=com.dalratec.beta&referrer=BBH_Native", CrossPromo.MarketURL);

        CrossPromo.download();
        CrossPromo.decline();
        // Only download and decline are called, so the recorded sequence matches the call order
        // and both entries name beta.
        Assert.Equal(new[] { "download com.dalratec.beta", "decline com.dalratec.beta" }, m_events);
        Assert.Equal(CrossPromo.MarketURL, Application.LastOpenedURL);
    }

    [Fact]
    public void a_downloaded_game_is_reported_installed_once_on_resume()
    {
        start();
        CrossPromo.download();
        // This first resume comes before beta is installed, so it must report nothing. Of the two
        // resumes after installation, exactly one reports it.
        resume();
        MarketUtilities.InstalledPackages.Add("com.dalratec.beta");
        resume();
        resume();

        Assert.Equal(new[] { "download com.dalratec.beta", "installed com.dalratec.beta" }, m_events);
    }

    [Fact]
    public void the_waterfall_skips_installed_games()
    {
        Host.ab("CrossPromoWaterfall", "com.dalratec.alpha\ncom.dalratec.beta\ncom.dalratec.gamma");
        MarketUtilities.InstalledPackages.Add("com.dalratec.beta");
        Scene.load();

        Assert.Equal("com.dalratec.gamma", CrossPromo.PackageName);
    }

    // The files come from the file server stand-in (see Host).
    private void start()
    {
        Scene.load();
        // The frame runs before the handlers are subscribed, so only events raised by the test's
        // own calls are recorded.
        EngineHost.RunFrame();
        CrossPromo.on_cross_promo_decline_event += x => m_events.Add("decline " + x);
        CrossPromo.on_cross_promo_download_event += x => m_events.Add("download " + x);
        CrossPromo.on_cross_promo_installed_event += x => m_events.Add("installed " + x);
    }

    private static void resume()
    {
        // Pause true followed by pause false is a background-and-return cycle, which is when the
        // installed check is expected.
        EngineHost.SendApplicationPause(true);
        EngineHost.SendApplicationPause(false);
    }
}
