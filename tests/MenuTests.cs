/*
 * Loads the menu, shop and game-over scenes and checks their buttons, saved values and scene
 * changes. It also checks the volume mixer, the share flow and that only one audio manager is
 * kept. Each test writes PlayerPrefs before Load, because the scenes read them when they start,
 * and ShopAfterSaving bundles that order for the shop cases.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuPlaysThemeOpensSettingsLoadsScenesAndQuits()
    {
        Load("MainMenu");
        Assert.Contains("audio: theme", Printed);

        Commands.Click("Setting");
        Assert.True(Active("SettingsPanel").activeInHierarchy);
        Assert.Equal(1, Lines("audio: button"));

        Commands.Click("Play");
        // Play shows the loading bar at 100% at once, and the scene changes after one more frame.
        Assert.Equal("100%", TextOf("Progress"));
        Assert.Equal(1f, Commands.Active<Slider>("LoadingBar").value);
        Frame();
        Assert.Equal("LevelOne", SceneManager.GetActiveScene().name);

        Load("MainMenu");
        Commands.Click("Shop");
        Frame();
        Assert.Equal("Shop", SceneManager.GetActiveScene().name);

        Load("MainMenu");
        // Clicking Quit is expected to make Run return false and print "Quit".
        Assert.False(Commands.Run("click Quit"));
        Assert.Contains("Quit", Printed);
    }

    [Fact]
    public void VolumeSliderSetsTheMixerAndBackClosesSettings()
    {
        Load("MainMenu");
        Commands.Click("Setting");
        GameObject panel = Active("SettingsPanel");

        // The slider value passes straight to the mixer's volume parameter, so -20 reads back as
        // -20.
        Commands.Slide("Volume", -20f);
        Commands.Click("Back");

        Assert.True(Scenes.mixer.GetFloat("volume", out float volume));
        Assert.Equal(-20f, volume);
        Assert.False(panel.activeInHierarchy);
        Assert.Equal(2, Lines("audio: button"));
    }

    [Fact]
    public void ShopSellsInOrderTakesTheCoinsAndSavesOnExit()
    {
        PlayerPrefs.SetInt("CoinAmount", 600);
        Load("Shop");
        Assert.Equal("600", TextOf("CoinAmount"));
        // The button order is Heart, Shield, Speed, Health, as listed in Buyable.
        Assert.Equal(new[] { true, true, false, false }, Buyable());

        // The buying order matters: Speed unlocks only after Shield and Health only after Speed,
        // per the gating cases below.
        foreach (string button in new[] { "Shield", "Speed", "Health", "Heart" })
        {
            Commands.Click(button);
            Frame();
        }

        // The four buys take 550 of the 600 coins, and the next heart shows a price of 400.
        Assert.Equal("50", TextOf("CoinAmount"));
        Assert.Equal("400", TextOf("HeartPrice"));
        Assert.Equal(new[] { false, false, false, false }, Buyable());
        Commands.Click("Exit");
        Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { 50, 2, 1, 1, 1 }, new[] { "CoinAmount", "MaxHeart", "Shield", "Speed", "Health" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void ShopGatesEachButtonOnItsPriceAndPrerequisites()
    {
        // 399 coins cannot buy a heart at two max hearts but 400 can; at three hearts the price
        // reads MAX.
        ShopAfterSaving(coins: 399, maxHeart: 2, shield: 0, speed: 0);
        Assert.Equal(new[] { false, true, false, false }, Buyable());
        ShopAfterSaving(coins: 400, maxHeart: 2, shield: 0, speed: 0);
        Assert.Equal(new[] { true, true, false, false }, Buyable());

        ShopAfterSaving(coins: 1000, maxHeart: 3, shield: 0, speed: 1);
        Assert.Equal("MAX", TextOf("HeartPrice"));
        Assert.Equal(new[] { false, true, false, false }, Buyable());

        // With Shield and Speed owned, 249 coins still buy a heart at one max heart but not
        // Health.
        ShopAfterSaving(coins: 249, maxHeart: 1, shield: 1, speed: 1);
        Assert.Equal(new[] { true, false, false, false }, Buyable());
        ShopAfterSaving(coins: 49, maxHeart: 1, shield: 0, speed: 0);
        Assert.Equal(new[] { false, false, false, false }, Buyable());
    }

    [Fact]
    public void GameOverShowsTheSavedTimeAndLeavesForRetryOrMenu()
    {
        PlayerPrefs.SetString("score", "1:5");
        Load("GameOver1");
        Assert.Equal("1:5", TextOf("Result"));

        Commands.Click("Retry");
        Frame();
        Assert.Equal("LevelOne", SceneManager.GetActiveScene().name);

        Load("GameOver1");
        Commands.Click("MainMenu");
        Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShareLogsInFirstThenSharesTheSavedTime()
    {
        PlayerPrefs.SetString("score", "0:42");
        Load("GameOver1");
        // The share SDK starts when GameOver1 loads; the first Share click only logs in, and the
        // second posts the saved time.
        Assert.Contains("successful init facebook sdk", Printed);

        Commands.Click("Share");
        Assert.Contains("facebook: logged in", Printed);
        Assert.DoesNotContain("facebook: shared", Printed);

        Commands.Click("Share");
        Assert.Contains("\"Can You Beat My Best Survived Time? 0:42\" http://google.com/", Printed);
        Assert.Contains("Share succeed", Printed);
    }

    [Fact]
    public void OneAudioManagerIsKeptAndUnknownSoundsWarn()
    {
        Load("MainMenu");
        AudioManager kept = Find<AudioManager>();
        Load("Shop");
        Load("MainMenu");

        // After loading the Shop and then MainMenu again, the first audio manager is still the
        // only one.
        Assert.Same(kept, Assert.Single(Object.FindObjectsOfType<AudioManager>()));
        kept.Play("reward");
        kept.Play("fanfare");
        Assert.Contains("audio: reward", Printed);
        Assert.Contains("Soundfanfare not found", Printed);
    }

    /// <summary>
    /// Writes the four shop inputs and then loads the Shop, which reads them when it starts.
    /// </summary>
    static void ShopAfterSaving(int coins, int maxHeart, int shield, int speed)
    {
        PlayerPrefs.SetInt("CoinAmount", coins);
        PlayerPrefs.SetInt("MaxHeart", maxHeart);
        PlayerPrefs.SetInt("Shield", shield);
        PlayerPrefs.SetInt("Speed", speed);
        Load("Shop");
    }

    static bool[] Buyable()
    {
        // Returns whether each button is interactable, in the order Heart, Shield, Speed, Health.
        return new[] { "Heart", "Shield", "Speed", "Health" }.Select(b => Commands.Active<Button>(b).interactable).ToArray();
    }
}
