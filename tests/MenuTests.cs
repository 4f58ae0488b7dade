/*
 * Plays the menu scenes through the Host: the splash screen's logo sequence and its load of Cover,
 * then the Cover's mode selection, unlock purchase and panels, the coins label and shop, and the
 * exit prompt. Scenes are registered with Levels.AddAll before loading. Timing is checked by
 * running the host for set seconds and reading Application.loadedLevelName. Purchases go through
 * ZallalinSDK, whose pays flag decides whether a bill succeeds. Outcomes are read from
 * PlayerPrefs, tween states and the text returned by Log.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;
using Xunit;

public class SplashTests : SceneTest
{
    [Fact]
    public void EachLogoFadesInTurnThenTheMenuLoads()
    {
        // Level 0 shows two logos. At 0.6 seconds the first is fully white and the second clear,
        // and by 2.1 they have swapped. At 2.9 the splash is still loaded, and by 3.2 Cover is.
        Levels.AddAll();
        Application.LoadLevel(0);
        Host.Run(0.6f);
        var logos = GameObject.Find("Canvas").GetComponentsInChildren<Image>();
        Assert.Equal(2, logos.Length);
        Assert.Equal(Color.white, logos[0].color);
        Assert.Equal(Color.clear, logos[1].color);
        Host.Run(1.5f);
        Assert.Equal(Color.clear, logos[0].color);
        Assert.Equal(Color.white, logos[1].color);
        Host.Run(0.8f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Host.Run(0.3f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void WithNoLogosTheMenuLoadsOnceTheLoadStarts()
    {
        Levels.AddAll();
        // With an empty logo list nothing is loaded at 0.4 seconds, shown by a loadedLevel of -1,
        // and Cover follows by 0.7.
        Host.Build(() => new GameObject("Splash").AddComponent<SplashScreen>().splashAnims = new SplashScreen.SplashImage[0]);
        Host.Run(0.4f);
        Assert.Equal(-1, Application.loadedLevel);
        Host.Run(0.3f);
        Assert.Equal("Cover", Application.loadedLevelName);
    }
}

public class CoverTests : SceneTest
{
    Cover cover;

    public CoverTests()
    {
        // Each test starts from Cover loaded and run for half a second, with the Cover component
        // looked up afresh.
        Levels.AddAll();
        Application.LoadLevel("Cover");
        Host.Run(0.5f);
        cover = Object.FindObjectOfType<Cover>();
    }

    static UITween Tween(string name) { return GameObject.Find(name).GetComponent<UITween>(); }

    [Fact]
    public void StartsOnALockedFreeRun()
    {
        // On first run Free Run is selected but locked. Its button shows, the unlock prompt
        // appears, the play button tween stays hidden and all menu panels start closed.
        Assert.Equal(Cover.ModeType.FreeRun, cover.selectedType);
        Assert.True(cover.freeRunButton.activeSelf);
        Assert.False(cover.careerButton.activeSelf);
        Assert.Equal("Unlock Free Run Mode Now?", cover.describleText.text);
        Assert.True(Tween("FreeMode").isShow);
        Assert.True(Tween("ShowPlayButton").isHide);
        Assert.All(Levels.MenuPanels, name => Assert.False(Tween(name).rootTarget.activeSelf));
    }

    [Fact]
    public void SelectingAModeShowsOnlyItsButtonAndSavesIt()
    {
        // The saved mode is 2 for Career and 1 for Free Run.
        cover.CareerSelected();
        Assert.True(cover.careerButton.activeSelf);
        Assert.False(cover.freeRunButton.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LastChooseModeType"));
        Assert.Equal("Career Unlocked", cover.describleText.text);
        Assert.True(Tween("ShowPlayButton").isShow);
        Assert.True(Tween("FreeMode").isHide);
        cover.FreeRunSelected();
        Assert.Equal(1, PlayerPrefs.GetInt("LastChooseModeType"));
        Assert.False(cover.careerButton.activeSelf);
        Assert.Equal("Unlock Free Run Mode Now?", cover.describleText.text);
    }

    [Fact]
    public void CareerGoesInGameTheFirstTimeAndToTheGarageAfter()
    {
        // The first Career play goes through Loading to ingame and saves IsFreeMode as 0; the
        // default of -1 makes an unset key fail the check. A second play goes to Garage.
        cover.CareerSelected();
        cover.PlayButtonClicked();
        Assert.Equal("Loading", Application.loadedLevelName);
        Host.Run(0.1f);
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("IsFreeMode", -1));
        Application.LoadLevel("Cover");
        Host.Frame();
        Object.FindObjectOfType<Cover>().CareerSelected();
        Object.FindObjectOfType<Cover>().PlayButtonClicked();
        Host.Run(0.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void ALockedFreeRunOffersTheUnlockAndABillUnpaidKeepsItLocked()
    {
        // Play on a locked Free Run opens the unlock panel instead of loading a scene. An unpaid
        // bill for FreeModeKey_6 leaves the mode locked.
        string log = Log(cover.PlayButtonClicked);
        Assert.Equal("Cover", Application.loadedLevelName);
        Assert.True(Tween("FreeModePanel").isShow);
        Assert.Contains("Analytics: unlock game mode show menu, Free Run", log);
        log = Log(cover.OnRealMoneyBuy);
        Assert.Contains("Billing: FreeModeKey_6 unpaid", log);
        Assert.False(ModeInfo.GetSington().UnlockFreeMode());
        cover.HideFreePanel();
        Assert.True(Tween("FreeModePanel").isHide);
    }

    [Fact]
    public void APaidBillUnlocksFreeRunWhichThenLoadsTheGarage()
    {
        // With pays set, the purchase unlocks Free Run. Play then loads Garage and saves both
        // IsFreeMode and HaveEnteredFreeMode as 1.
        ZallalinSDK.Instance().pays = true;
        cover.OnRealMoneyBuy();
        Assert.True(ModeInfo.GetSington().UnlockFreeMode());
        Assert.Equal("Free Run Mode Unlocked", cover.describleText.text);
        Assert.True(Tween("ShowPlayButton").isShow);
        cover.PlayButtonClicked();
        Host.Run(0.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFreeMode"));
        Assert.Equal(1, PlayerPrefs.GetInt("HaveEnteredFreeMode"));
    }

    [Fact]
    public void PanelsAndPriceFollowTheirCalls()
    {
        // While locked, the lock button and the price of $3.99 show; after UnlockFreeMode the
        // normal button shows instead. ToggleSocial and ToggleShowpanel flip their tweens, and
        // ToggleShowpanel(false) hides.
        cover.SetFreeModeButton();
        Assert.True(cover.lockFressModeButton.activeSelf);
        Assert.False(cover.nomalFreeModeButton.activeSelf);
        Assert.Equal("$3.99", cover.freeModeFriceText.text);
        cover.UnlockFreeMode();
        Assert.Equal("Free Run Mode Unlocked", cover.describleText.text);
        cover.SetFreeModeButton();
        Assert.False(cover.lockFressModeButton.activeSelf);
        Assert.True(cover.nomalFreeModeButton.activeSelf);
        cover.ToggleSocial();
        Assert.True(Tween("SettingSocial").isShow);
        cover.ToggleSocial();
        Assert.True(Tween("SettingSocial").isHide);
        Assert.Contains("item show, Unlock Mode panel", Log(() => cover.ToggleShowpanel()));
        Assert.True(Tween("ModelPanel").isShow);
        Assert.Contains("Hide Unlock Mode panel", Log(() => cover.ToggleShowpanel(false)));
        Assert.True(Tween("ModelPanel").isHide);
    }
}

public class CoinsTests : SceneTest
{
    [Fact]
    public void TheLabelFollowsTheMoneyAndTheShopOpensAfterTwoSeconds()
    {
        Levels.AddAll();
        // The label reads the money on the first frame and follows a change within half a second.
        // OnShop loads Shop between 1.9 and 2.1 seconds.
        Main.Sington().GetUserData().money = 1200;
        var coins = Add<Coins>("Coins");
        coins.text = coins.gameObject.AddComponent<Text>();
        Host.Frame();
        Assert.Equal("1200", coins.text.text);
        Main.Sington().GetUserData().money = 800;
        Host.Run(0.5f);
        Assert.Equal("800", coins.text.text);
        coins.OnShop();
        Host.Run(1.9f);
        Assert.NotEqual("Shop", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("Shop", Application.loadedLevelName);
    }

    [Fact]
    public void SeparatedNumbersGroupOnlyTheWholePart()
    {
        // Groups in threes with commas by default and leaves the part after the point alone. The
        // last case groups in fours with a space, giving 1 2345.
        Assert.Equal("1,234,567.89", Coins.ToSeparatedNumber("1234567.89"));
        Assert.Equal("123,456", Coins.ToSeparatedNumber("123456"));
        Assert.Equal("12", Coins.ToSeparatedNumber("12"));
        Assert.Equal("1 2345", Coins.ToSeparatedNumber("12345", 4, " "));
    }
}

public class ExitGameTests : SceneTest
{
    [Fact]
    public void YesQuitsNoClosesAndMoreGamesOpensTheViewAndCloses()
    {
        // Yes logs a quit. No and ShowMoreGame each destroy the prompt by the next frame, which is
        // checked with Unity's destroyed-object equality.
        var prompt = Add<ExitGame>("Exit");
        Assert.Contains("Application: quit", Log(prompt.Yes));
        prompt.No();
        Host.Frame();
        Assert.True(prompt == null);
        prompt = Add<ExitGame>("Exit");
        Assert.Contains("MoreGames: view opened", Log(prompt.ShowMoreGame));
        Host.Frame();
        Assert.True(prompt == null);
    }
}
