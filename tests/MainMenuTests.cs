/*
 * Loads the MainMenu scene through the host and checks what it stores and shows: first-launch
 * defaults, the daily bonus and its day counter, the language taken from the UI culture, the
 * settings toggles and camera-size slider, coins, rewarded ads, external links and scene loading.
 * Button reads an Image's sprite name, which is how the toggles show their state. Most tests drive
 * the menu with its method names as commands and read PlayerPrefs and object visibility back.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Play
{
    static string Button(string name) => Get<Image>(name).sprite.name;
    static MainMenuUI Menu => Get<MainMenuUI>("MainMenu");

    [Fact]
    public void FirstLaunchStoresDefaultsAndPanelsSwitch()
    {
        host.Load("MainMenu");
        // A first launch with empty PlayerPrefs stores Blood, Slowmo and Day at 1 and Camsize at
        // 5, and opens with the rate-us and day-bonus panels up.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("Blood"), PlayerPrefs.GetInt("Slowmo"), PlayerPrefs.GetInt("Day") });
        Assert.True(Shown("PanelRateUs") && Shown("PanelDayBonus") && Shown("PanelMain"));
        Assert.False(Shown("PanelLVL") || Shown("PanelSettings") || Shown("PanelSlots") || Shown("PanelBuyCoins"));
        // Stored 1 shows Off for Slowmo and Blood, while BGM, still 0, shows On, so 0 means an
        // effect is on.
        Assert.Equal(new[] { "On", "Off", "Off2" }, new[] { Button("SoundBtn"), Button("SlowmoBtn"), Button("BloodBtn") });
        Assert.Equal(5f, PlayerPrefs.GetFloat("Camsize"));

        Run("OpenLVL");
        Assert.True(Shown("PanelLVL") && !Shown("PanelMain"));
        Run("OpenSettings");
        Assert.True(Shown("PanelSettings") && !Shown("PanelLVL"));
        Run("BackTomainMenu", "OpenBuyCoinsPanel");
        Assert.True(Shown("PanelMain") && Shown("PanelBuyCoins") && !Shown("PanelSettings"));
        Run("CloseBuyCoinsPanel", "CloseRateUs");
        Assert.False(Shown("PanelBuyCoins") || Shown("PanelRateUs"));
    }

    [Fact]
    public void NewDayShowsTheBonusAndDaySixWrapsWhileStoredSettingsComeBack()
    {
        // For today's day d this stores d % 28 + 1, which is never d: day 5 stores 6, day 28
        // stores 1, day 31 stores 4, so the menu sees a new day.
        PlayerPrefs.SetInt("TheDay", DateTime.Today.Day % 28 + 1);
        PlayerPrefs.SetInt("Day", 6);
        PlayerPrefs.SetInt("Raiting", 1);
        PlayerPrefs.SetFloat("Camsize", 7);
        host.Load("MainMenu");
        Assert.True(Shown("PanelDayBonus"));
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        Assert.Equal(new[] { "On", "On", "On2" }, new[] { Button("SoundBtn"), Button("SlowmoBtn"), Button("BloodBtn") });
        Assert.Equal(7f, Get<Slider>("CamSize").value);

        host.Load("MainMenu");
        Assert.False(Shown("PanelDayBonus"));
    }

    [Fact]
    public void LanguageFollowsTheSystemLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            foreach (var (name, language) in new[] { ("ru-RU", 0), ("uk-UA", 0), ("be-BY", 0), ("en-US", 1) })
            {
                CultureInfo.CurrentUICulture = new CultureInfo(name);
                // 5 matches neither expected value, so a pass means the load wrote the language
                // afresh.
                PlayerPrefs.SetInt("language", 5);
                host.Load("MainMenu");
                Assert.Equal(language, PlayerPrefs.GetInt("language"));
            }
        }
        finally
        {
            // Restored even after a failed assertion, since systemLanguage reads this culture.
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void SettingsFlipTheStoredValueAndTheSprite()
    {
        host.Load("MainMenu");
        // Each toggle flips its stored value and sprite: BGM 0 to 1, Slowmo and Blood 1 to 0;
        // CamSizeFunc stores the slider's 8.
        Run("BGMOnOff", "SlowmoOnOff", "BloobOnOff", "slide CamSize 8", "CamSizeFunc");
        Assert.Equal(new[] { 1, 0, 0 }, new[] { PlayerPrefs.GetInt("BGM"), PlayerPrefs.GetInt("Slowmo"), PlayerPrefs.GetInt("Blood") });
        Assert.Equal(new[] { "Off", "On", "On2" }, new[] { Button("SoundBtn"), Button("SlowmoBtn"), Button("BloodBtn") });
        Assert.Equal(8f, PlayerPrefs.GetFloat("Camsize"));
        Run("BGMOnOff", "SlowmoOnOff", "BloobOnOff");
        Assert.Equal(new[] { 0, 1, 1 }, new[] { PlayerPrefs.GetInt("BGM"), PlayerPrefs.GetInt("Slowmo"), PlayerPrefs.GetInt("Blood") });
        Assert.Equal(new[] { "On", "Off", "Off2" }, new[] { Button("SoundBtn"), Button("SlowmoBtn"), Button("BloodBtn") });
    }

    [Fact]
    public void MoneyTextShowsTheCoinsAndSetMoneyAddsAMillion()
    {
        PlayerPrefs.SetInt("Money", 42);
        host.Load("MainMenu");
        // Adds 1,000,000 to the stored 42, shown as 1000042.
        Run("SetMoneyBTN");
        Assert.Equal("1000042", Text("MoneyText"));
    }

    [Fact]
    public void RewardedAdPaysAndIsReshownEveryTwentySeconds()
    {
        host.Load("MainMenu");
        // After the host's ad command the ad button shows; ShowADS then pays 500 and hides it and
        // the coin panel, while without that command it pays nothing.
        Run("OpenBuyCoinsPanel", "ad");
        Assert.True(Shown("ShowAds"));
        Run("ShowADS");
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        Assert.False(Shown("ShowAds") || Shown("PanelBuyCoins"));

        Run("ad", "OpenSlots");
        Assert.True(Shown("PanelSlots") && !Shown("ShowAds"));
        Run("ad");
        // Hidden by hand so the check shows the menu bringing it back, online, within 20 s,
        // together with the donate button.
        Menu.ShowAds.SetActive(false);
        host.Wait(20);
        Assert.True(Shown("ShowAds") && Shown("BTNDonat"));
    }

    [Fact]
    public void WithoutAnAdShowADSPaysNothing()
    {
        host.Load("MainMenu");
        Run("OpenBuyCoinsPanel", "ShowADS");
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.True(Shown("PanelBuyCoins"));
    }

    [Fact]
    public void OfflineHidesDonateAndNeverReshowsTheAdButton()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        host.Load("MainMenu");
        Run("ad");
        Menu.ShowAds.SetActive(false);
        // Offline, neither comes back even after 21 s.
        host.Wait(21);
        Assert.False(Shown("BTNDonat") || Shown("ShowAds"));
    }

    [Fact]
    public void RateUsAndLinksOpenTheirPages()
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            host.Load("MainMenu");
            Run("OpenGoogleApp", "OpenYoutube", "OpenSAAPART");
        }
        finally
        {
            Console.SetOut(console);
        }
        // Counts the stub's OpenURL lines: three matches split the log into four parts, and 4 - 1
        // = 3.
        Assert.Equal(3, log.ToString().Split("OpenURL https://").Length - 1);
        // One of the links stores 5S at 1, after which the rate-us panel stays hidden, also on the
        // next load.
        Assert.Equal(1, PlayerPrefs.GetInt("5S"));
        Assert.False(Shown("PanelRateUs"));
        host.Load("MainMenu");
        Assert.False(Shown("PanelRateUs"));
    }

    [Fact]
    public void ScenesLoadThroughTheSplashAndExitQuits()
    {
        host.Load("MainMenu");
        // Checked after a one-second wait, as the loads pass through the splash.
        Run("LoadLVL LVL1", "wait 1");
        Assert.Equal("LVL1", Application.loadedLevelName);
        host.Load("MainMenu");
        Run("LoadRedactor", "wait 1");
        Assert.Equal("Redactor", Application.loadedLevelName);
        host.Load("MainMenu");
        Assert.False(host.Run("Exit"));
    }
}
