/*
 * Drives the main menu scene through named buttons, keys and timed waits, and checks what it shows
 * and saves. SceneTest resets saved preferences, statics, ads and console capture before each
 * test, so values written before Menu() are the ones the scene loads. Example.Run sends keys,
 * clicks and waits that let per-frame code run. Printed collects everything the run wrote, and the
 * quit, banner and link checks search it.
 */
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void OpeningTheMenuShowsSavedProgressAndSeedsSettings()
    {
        // The first open on empty preferences seeds defaults. Opening again after writing progress
        // shows those values are read when the scene loads.
        Menu();
        Assert.Equal(1f, PlayerPrefs.GetFloat("Sensitivity"));

        PlayerPrefs.SetInt("PlayerCoins", 120);
        PlayerPrefs.SetInt("LevelComplets", 3);
        PlayerPrefs.SetFloat("Music", 0.4f);
        MainMenue menu = Menu();
        Assert.All(menu.PlayerCoinsText, t => Assert.Equal("120", t.text));
        Assert.Equal("3", menu.PlayerRankText.text);
        // With three completed levels, the first five lock objects are expected to be on, off,
        // off, off, on.
        Assert.Equal(new[] { true, false, false, false, true }, menu.LevelLocks.Take(5).Select(l => l.activeSelf));
        Assert.Equal(new[] { "ROAD RUNNER" }, menu.PlayerCars.Where(c => c.activeSelf).Select(c => c.name));
        Assert.Equal("ROAD RUNNER", menu.PlayerCarName.text);
        Assert.Equal("0 Coins", menu.CarpriceText.text);
        // The default car counter of 1 selects CarFeature entry 1, whose z component fills feature
        // text slot 3.
        Assert.Equal(menu.CarFeature[1].z, menu.CarFeatureText[3].value);
        Assert.Equal(0.4f, menu.MusicAudioSorce.volume);
    }

    [Fact]
    public void SettingsAreSavedOnlyWhileOpen()
    {
        MainMenue menu = Menu();
        menu.AllButtons("Settings");
        menu.MusicSlider.value = 0.3f;
        // The slider value reaches PlayerPrefs only after time passes, so the wait gives the
        // settings code a chance to save it.
        Example.Run("wait 0.1");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Music"));
        Assert.Equal(0.3f, menu.MusicAudioSorce.volume);

        // Making a Unity ad ready before leaving shows that closing settings uses it up.
        Advertisement.Ready = true;
        menu.AllBackButtons("SettingsBack");
        Assert.False(menu.SettingsPanel.activeSelf);
        Assert.False(Advertisement.IsReady());
        // Once the panel is closed, slider changes are no longer written, so the saved music
        // volume stays 0.3.
        menu.MusicSlider.value = 0.9f;
        Example.Run("wait 0.1");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Music"));
    }

    [Fact]
    public void EscapeAndButtonsOpenAndCloseTheQuitPanel()
    {
        MainMenue menu = Menu();
        Example.Run("key Escape");
        Assert.True(menu.QuitePanel.activeSelf);
        Example.Run("key Escape");
        Assert.False(menu.QuitePanel.activeSelf);
        menu.AllButtons("Quite");
        menu.AllBackButtons("QuiteBack");
        Assert.False(menu.QuitePanel.activeSelf);

        // Clearing the capture means the Contains check only sees what YesQuite printed.
        Printed.GetStringBuilder().Clear();
        menu.AllButtons("YesQuite");
        Assert.Contains("Application.Quit", Printed.ToString());
    }

    [Fact]
    public void TheShowroomCyclesCarsWithWrapAround()
    {
        MainMenue menu = Menu();
        menu.AllButtons("Play");
        Assert.True(menu.CarSelectionPanel.activeSelf);
        menu.AllButtons("Next");
        Assert.Equal("DIVE BOMB", menu.PlayerCarName.text);
        Assert.Equal("100 Coins", menu.CarpriceText.text);
        Assert.Equal(menu.CarFeature[2].w, menu.CarFeatureText[5].value);
        Assert.True(menu.BuyButton.activeSelf);
        Assert.False(menu.PlayButton.activeSelf);

        // From DIVE BOMB, one Previous returns to ROAD RUNNER and a second wraps around to
        // FURIOSA. Next then wraps back to ROAD RUNNER.
        menu.AllButtons("Previous");
        menu.AllButtons("Previous");
        Assert.Equal(new[] { "FURIOSA" }, menu.PlayerCars.Where(c => c.activeSelf).Select(c => c.name));
        menu.AllButtons("Next");
        Assert.Equal("ROAD RUNNER", menu.PlayerCarName.text);
        Assert.True(menu.PlayButton.activeSelf);
        menu.AllBackButtons("CarSelectionBack");
        Assert.False(menu.CarSelectionPanel.activeSelf);
    }

    [Fact]
    public void BuyingACarChargesItsPriceOrSaysNotEnough()
    {
        // 150 coins cover the 100-coin DIVE BOMB, leaving 50. Ownership is saved as "1" under the
        // car's name, and the buy button gives way to the play button.
        PlayerPrefs.SetInt("PlayerCoins", 150);
        MainMenue menu = Menu();
        menu.AllButtons("Next");
        menu.BuyPlayerCarFunc();
        Assert.Equal("1", PlayerPrefs.GetString("DIVE BOMB"));
        Assert.Equal(50, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.All(menu.PlayerCoinsText, t => Assert.Equal("50", t.text));
        Assert.True(menu.PlayButton.activeSelf);
        Assert.False(menu.BuyButton.activeSelf);

        // FIRE BRAND costs more than the 50 coins left, so buying it opens the not-enough panel,
        // records no ownership and keeps the coins.
        menu.AllButtons("Next");
        menu.BuyPlayerCarFunc();
        Assert.True(menu.NotEnoughPanel.activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("FIRE BRAND"));
        Assert.Equal(50, PlayerPrefs.GetInt("PlayerCoins"));
        menu.AllBackButtons("EnoughBack");
        Assert.False(menu.NotEnoughPanel.activeSelf);
    }

    [Fact]
    public void FreeCoinsNeedAReadyAd()
    {
        MainMenue menu = Menu();
        menu.AllButtons("FreeCoins");
        // A fresh install holds 50 coins. With no ad ready, the button opens the network error
        // panel and grants nothing.
        Assert.True(menu.NetworkErrorPanel.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("PlayerCoins"));
        menu.AllBackButtons("NetworkErrorBack");
        Assert.False(menu.NetworkErrorPanel.activeSelf);

        // Each ready network pays one reward, so 50 + 50 + 50 = 150, and both ads are consumed.
        Advertisement.Ready = true;
        menu.AllButtons("FreeCoins");
        Admob.Instance().interstitialReady = true;
        menu.AllButtons("FreeCoins");
        Assert.False(Advertisement.IsReady() || Admob.Instance().isInterstitialReady());
        Assert.Equal(150, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.All(menu.PlayerCoinsText, t => Assert.Equal("150", t.text));
    }

    [Fact]
    public void PickingALevelStartsItWithTheShownCar()
    {
        MainMenue menu = Menu();
        menu.AllButtons("PlayLevel");
        Assert.True(menu.LevelManagerPanel.activeSelf);
        menu.AllBackButtons("LevelManagerBack");
        Assert.True(menu.CarSelectionPanel.activeSelf);
        menu.AllButtons("Next");
        // The click presses the level button with argument 2, which sets the static LevelNo.
        Example.Run("click LoadLevelNo 2");
        Assert.Equal(2, MainMenue.LevelNo);

        Advertisement.Ready = true;
        // Loading shows the panel, saves the shown car for the game scene, shows the ready ad and
        // hides the banner. Scene 1 loads only after a short wait.
        menu.LoadLevel();
        Assert.True(menu.LoadingPanel.activeSelf);
        Assert.Equal("DIVE BOMB", PlayerPrefs.GetString("PlayerCarName"));
        Assert.False(Advertisement.IsReady());
        Assert.Contains("banner hidden", Printed.ToString());
        Example.Run("wait 0.1");
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void ResetWipesProgressButKeepsTheCoinsInMemory()
    {
        PlayerPrefs.SetInt("PlayerCoins", 500);
        PlayerPrefs.SetInt("LevelComplets", 4);
        PlayerPrefs.SetInt("Level2OpponentsCounter", 3);
        PlayerPrefs.SetString("DIVE BOMB", "1");
        MainMenue menu = Menu();
        // Reset sets LevelComplets back to 1, opponent counters to 0, bought cars such as DIVE
        // BOMB to "0" and sensitivity to 0.8, while the coin count stays 500.
        menu.ResectFunc();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplets"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2OpponentsCounter"));
        Assert.Equal("0", PlayerPrefs.GetString("DIVE BOMB"));
        Assert.Equal("1", PlayerPrefs.GetString("ROAD RUNNER"));
        Assert.Equal(500, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(0.8f, menu.SensitivitySlider.value);
    }

    [Fact]
    public void LinksOpenAUrl()
    {
        MainMenue menu = Menu();
        menu.AllButtons("RateUs");
        menu.GameLink("https://example.com/derby");
        // Only lines mentioning URL are kept, in order: the first comes from RateUs, the second
        // from GameLink with the given address.
        Assert.Equal(new[] { "Application.OpenURL: ", "Application.OpenURL: https://example.com/derby" }, Printed.ToString().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Contains("URL")));
    }
}
