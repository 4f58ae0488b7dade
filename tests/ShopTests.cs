/*
 * Drives the shop widgets: the remove-ad purchase buttons, the USD remove-ad button with its
 * reward tip, the widget stack's tips, the first purchase item states and the fuel panel.
 * ZallalinSDK holds the ad flags and decides through pays whether a bill succeeds, and the buttons
 * hide once their ads are off. Tips are prefabs registered with Host.AddResource and pushed onto
 * the WidgetManager, which creates, times and destroys them. TipPrefab is shared, so
 * UsdRemoveADButtonTests builds the same tip that RewardTipTests does.
 */
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class RemoveAdButtonTests : SceneTest
{
    [Fact]
    public void APaidRemovalRunsItsActionsClosesTheAdsAndRefreshesTheButtons()
    {
        var button = Add<PurchaseRemoveAdButton>("RemoveAds");
        button.purchaseId = "remove_ads";
        // The second button removes only interstitials, with its banner and house ad flags off.
        var interstitialOnly = Add<PurchaseRemoveAdButton>("RemoveInterstitial");
        interstitialOnly.removeBannerAd = interstitialOnly.removeHouseAd = false;
        int actions = 0;
        button.RemoveADAdditionAction.AddListener(() => actions++);
        Host.Frame();
        Assert.True(button.gameObject.activeSelf);
        // When unpaid, the click logs the bill, runs no actions and leaves the banner open.
        Assert.Contains("Billing: remove_ads unpaid", Log(button.OnPurchaseClick));
        Assert.Equal(0, actions);
        Assert.True(ZallalinSDK.Instance().isAdmobBannerOpen);
        // When paid, the actions run once and all three ads close. Both buttons hide, the
        // interstitial-only one too, since its one ad is now off.
        ZallalinSDK.Instance().pays = true;
        button.OnPurchaseClick();
        Assert.Equal(1, actions);
        Assert.False(ZallalinSDK.Instance().isAdmobInterstitialOpen);
        Assert.False(ZallalinSDK.Instance().isAdmobBannerOpen);
        Assert.False(ZallalinSDK.Instance().isHouseadOpen);
        Assert.False(button.gameObject.activeSelf);
        Assert.False(interstitialOnly.gameObject.activeSelf);
    }

    [Fact]
    public void ItIsOfferedOnlyWhileEverySelectedAdIsOn()
    {
        // With the banner closed, (true, true, true) is refused while (true, false, true) and
        // all-false are offered. A default button is hidden, and its click starts no bill even
        // with pays set.
        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        Assert.True(PurchaseRemoveAdButton.CheckAvailable(true, false, true));
        Assert.False(PurchaseRemoveAdButton.CheckAvailable(true, true, true));
        Assert.True(PurchaseRemoveAdButton.CheckAvailable(false, false, false));
        var button = Add<PurchaseRemoveAdButton>("RemoveAds");
        Host.Frame();
        Assert.False(button.gameObject.activeSelf);
        ZallalinSDK.Instance().pays = true;
        Assert.DoesNotContain("Billing", Log(button.OnPurchaseClick));
    }

    [Fact]
    public void TheStoreButtonOpensThePanelAndHidesOnceInterstitialsAreOff()
    {
        // The open button shows while interstitials are on and opens the panel on click. It hides
        // on the next frame after interstitials are closed.
        var panel = Levels.MakeTween("RemoveAdPanel", null);
        var open = Add<open_RemoveAdPanel>("OpenRemoveAd");
        Host.Frame();
        Assert.True(open.gameObject.activeSelf);
        open.onClick();
        Assert.True(panel.isShow);
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        Host.Frame();
        Assert.False(open.gameObject.activeSelf);
    }
}

public class UsdRemoveADButtonTests : SceneTest
{
    UITween panel;
    UsdRemoveADButton button;
    int closed;

    /// <summary>
    /// Builds the tip prefab and a shown panel. The first frame hides the panel, and pays is set so
    /// every click here succeeds.
    /// </summary>
    public UsdRemoveADButtonTests()
    {
        RewardTipTests.TipPrefab();
        panel = Levels.MakeTween("RemoveAdPanel", null);
        Add<FirstPurchaseSingleton>("FirstPurchase");
        button = Add<UsdRemoveADButton>("UsdRemoveAD");
        button.closeAdditionAction.AddListener(() => closed++);
        panel.Show();
        Host.Frame();
        ZallalinSDK.Instance().pays = true;
    }

    /// <summary>
    /// Returns the remove-ad tip from the widget manager, or null when none is stacked.
    /// </summary>
    static Widget Top() { return wSingleton<WidgetManager>.Instance.GetWidget(WidgetName.RemoveAdTipPanel); }

    [Fact]
    public void APurchaseGivesCoinsEndsTheAdsAndShowsTheTipHalfASecondLater()
    {
        Assert.True(panel.isHide);
        // With FirstPurchaseReward set, a purchase saves RemoveLargeHouseAD as 1, leaves money at
        // 60000, closes all ads and calls the close action once. The tip appears between 0.4 and
        // 0.6 seconds and is gone 4 seconds later.
        FirstPurchaseSingleton.instance.FirstPurchaseReward = true;
        button.OnPointerUp(new PointerEventData());
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveLargeHouseAD"));
        Assert.Equal(60000, Main.Sington().GetUserData().money);
        var sdk = ZallalinSDK.Instance();
        Assert.False(sdk.isAdmobBannerOpen || sdk.isHouseadOpen || sdk.isAdmobInterstitialOpen);
        Assert.Equal(1, closed);
        Host.Run(0.4f);
        Assert.Null(Top());
        Host.Run(0.2f);
        var tip = Top();
        Assert.IsType<RemoveAdTipW>(tip);
        Host.Run(4f);
        Assert.True(tip == null);
        Assert.Null(Top());
    }

    [Fact]
    public void WhileTheFirstRewardIsPendingThePopupIsHandedToThatFlow()
    {
        // Without that flag set, money still reaches 60000 but no tip appears within a second. The
        // tip shows only after actionAfterFirstRewardTip runs, within 0.6 seconds.
        button.OnPointerUp(new PointerEventData());
        Assert.Equal(60000, Main.Sington().GetUserData().money);
        Host.Run(1f);
        Assert.Null(Top());
        FirstPurchaseSingleton.instance.actionAfterFirstRewardTip();
        Host.Run(0.6f);
        Assert.NotNull(Top());
    }
}

public class RewardTipTests : SceneTest
{
    /// <summary>The RemoveAdTipPanel prefab: an animated tip with one reward flying to the bag.</summary>
    internal static void TipPrefab()
    {
        // The tip, its Congratulation tween and a bag at (5, 5, 0) are built in Host.Build. The
        // tip is registered as the RemoveAdTipPanel resource for the widget manager to create.
        Host.Build(() =>
        {
            Levels.MakeTween("Congratulation", null);
            var bag = Obj("Bag");
            bag.transform.position = new Vector3(5, 5, 0);
            var root = Obj("RemoveAdTipPanel", null, typeof(Animator), typeof(UiAnimation), typeof(RemoveAdTipW));
            var tip = root.GetComponent<RemoveAdTipW>();
            tip.uiAnimation = root.GetComponent<UiAnimation>();
            tip.uiAnimation.stateName = "Show";
            var reward = Add<GetRewardAnim>("Reward", root.transform);
            reward.target = bag.transform;
            tip.anims = new[] { reward };
            Host.AddResource("RemoveAdTipPanel", root);
        });
    }

    [Fact]
    public void TheRemoveAdTipAnimatesSendsItsRewardsAndPops()
    {
        TipPrefab();
        // At 0.6 seconds the animator is in Show with the reward on. By 2.6 the reward is off,
        // Congratulation is hidden and a Reward(Clone) copy is flying. By 3.55 the copy is near
        // the bag, and by 3.75 the tip is destroyed.
        wSingleton<WidgetManager>.Instance.Push(WidgetName.RemoveAdTipPanel, true, true, false, false);
        var tip = (RemoveAdTipW)wSingleton<WidgetManager>.Instance.GetWidget(WidgetName.RemoveAdTipPanel);
        Host.Run(0.6f);
        Assert.True(tip.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show"));
        Assert.True(tip.anims[0].gameObject.activeSelf);
        Host.Run(2f);
        Assert.False(tip.anims[0].gameObject.activeSelf);
        Assert.True(GameObject.Find("Congratulation").GetComponent<UITween>().isHide);
        var copy = GameObject.Find("Reward(Clone)");
        Host.Run(0.95f);
        Near(new Vector3(5, 5, 0), copy.transform.position, 0.1f);
        Host.Run(0.2f);
        Assert.True(tip == null);
    }

    [Fact]
    public void AWidgetPlacedInASceneIsStackedUntilPopped()
    {
        // A Widget added straight into the scene is found under RemoveAdTipPanel. Pop destroys it
        // by the next frame and removes it from the stack.
        var widget = Add<Widget>("Placed");
        Assert.Same(widget, wSingleton<WidgetManager>.Instance.GetWidget(WidgetName.RemoveAdTipPanel));
        wSingleton<WidgetManager>.Instance.Pop();
        Host.Frame();
        Assert.True(widget == null);
        Assert.Null(wSingleton<WidgetManager>.Instance.GetWidget(WidgetName.RemoveAdTipPanel));
    }

    [Fact]
    public void TheItemsTipShowsItsItemsHidesTheirTweenAndCloses()
    {
        var congratulation = Levels.MakeTween("Congratulation", null);
        congratulation.Show();
        var tip = Add<ItemsTipW>("ItemsTip");
        // With two icons and one sprite, SetIcons fills only the first and leaves the second null.
        tip.icons = new[] { Add<Image>("Icon1"), Add<Image>("Icon2") };
        tip.priceText = Add<Text>("Price");
        tip.infoShowDuration = tip.itemAnimDuration = 1f;
        wSingleton<WidgetManager>.Instance.Add(tip);
        var sprite = new Sprite();
        tip.SetIcons(sprite);
        Assert.Same(sprite, tip.icons[0].sprite);
        Assert.Null(tip.icons[1].sprite);
        var label = Add<Text>("Label");
        label.text = "$0.99";
        tip.SetText(label);
        Assert.Equal("$0.99", tip.priceText.text);
        // With both durations at 1, Congratulation is still shown at 1.4 seconds and hidden by
        // 1.6, and the tip is destroyed by 2.7.
        Host.Run(1.4f);
        Assert.True(congratulation.isShow);
        Host.Run(0.2f);
        Assert.True(congratulation.isHide);
        Host.Run(1.1f);
        Assert.True(tip == null);
    }

    [Fact]
    public void AnItemsTipWithNoTweenNameStillCloses()
    {
        var congratulation = Levels.MakeTween("Congratulation", null);
        congratulation.Show();
        var tip = Add<ItemsTipW>("ItemsTip");
        // An empty tween name leaves Congratulation shown, yet the tip still closes within 2.7
        // seconds.
        tip.hideItemTweenName = string.Empty;
        tip.infoShowDuration = tip.itemAnimDuration = 1f;
        wSingleton<WidgetManager>.Instance.Add(tip);
        Host.Run(2.7f);
        Assert.True(congratulation.isShow);
        Assert.True(tip == null);
    }
}

public class FirstPurchaseButtonTests : SceneTest
{
    /// <summary>
    /// Builds an item whose control has two car and two map entries, where only index 1 takes the
    /// unlocked flag and number 1 selects it. The children mask and Mask are distinct names: one is
    /// toggled by active state, the other by scale. CheckState runs before MaskCheck.
    /// </summary>
    static FirstPurchaseButtonStateCheck Item(FirstPurchaseButtonStateCheck.PurchaseType type, bool unlocked, bool outlet)
    {
        var control = Add<FirstPurchaseControl>("Panel");
        control.carData = new[] { new GDECarData(), new GDECarData { isunlcok = unlocked } };
        control.mapData = new[] { new GDESceneDataData(), new GDESceneDataData { isunlcok = unlocked } };
        var item = Obj("Item", null, typeof(Button), typeof(FirstPurchaseItem), typeof(FirstPurchaseButtonStateCheck));
        item.GetComponent<FirstPurchaseItem>().isOutletPanel = outlet;
        foreach (var name in new[] { "BuyButton", "Special", "mask", "Mask" }) Obj(name, item.transform);
        item.transform.FindChild("mask").gameObject.SetActive(false);
        item.transform.FindChild("Mask").localScale = Vector3.zero;
        var check = item.GetComponent<FirstPurchaseButtonStateCheck>();
        check.type = type;
        check.number = 1;
        check.firstPurchaseControl = control;
        check.CheckState();
        check.MaskCheck();
        return check;
    }

    static bool Shown(Component item, string child) { return item.transform.FindChild(child).gameObject.activeSelf; }

    [Fact]
    public void UnlockedCarsLoseTheirBuyButtonsAndGetTheirMask()
    {
        // An unlocked car outside the outlet hides its buy and special children, disables its
        // button and shows mask. In the outlet, mask stays hidden and Mask scales to one. A locked
        // car keeps its buy button enabled and Mask at zero.
        var car = Item(FirstPurchaseButtonStateCheck.PurchaseType.Car, true, false);
        Assert.False(Shown(car, "BuyButton") || Shown(car, "Special"));
        Assert.False(car.GetComponent<Button>().enabled);
        Assert.True(Shown(car, "mask"));
        Assert.Equal(Vector3.zero, car.transform.FindChild("Mask").localScale);
        var outlet = Item(FirstPurchaseButtonStateCheck.PurchaseType.Car, true, true);
        Assert.False(Shown(outlet, "mask"));
        Assert.Equal(Vector3.one, outlet.transform.FindChild("Mask").localScale);
        var locked = Item(FirstPurchaseButtonStateCheck.PurchaseType.Car, false, true);
        Assert.True(Shown(locked, "BuyButton") && locked.GetComponent<Button>().enabled);
        Assert.Equal(Vector3.zero, locked.transform.FindChild("Mask").localScale);
    }

    [Fact]
    public void UnlockedMapsLoseTheirBuyButtonsButNoMask()
    {
        // An unlocked map hides its buy, special and mask children and disables its button. Mask
        // stays at zero scale even in the outlet.
        var map = Item(FirstPurchaseButtonStateCheck.PurchaseType.Map, true, true);
        Assert.False(Shown(map, "BuyButton") || Shown(map, "Special") || Shown(map, "mask"));
        Assert.False(map.GetComponent<Button>().enabled);
        Assert.Equal(Vector3.zero, map.transform.FindChild("Mask").localScale);
    }
}

public class FuelPanelTests : SceneTest
{
    [Fact]
    public void ThePanelShowsTheFuelWarnsWhenLowAndOpensTheOilShop()
    {
        // Registers the OilAddCanvas resource that buying oil instantiates.
        Host.Build(() => Host.AddResource("OilAddCanvas", new GameObject("OilAddCanvas")));
        var panel = Add<OiShowlPanel>("OilPanel");
        panel.pesentText = Add<Text>("Percent");
        panel.pesentImage = Add<Image>("Fill");
        panel.remainText = Add<Text>("Remain");
        panel.wainning = Obj("Warning");
        OilAdder.GetSington().oil = 50;
        OilAdder.GetSington().remainAddoilTime = 75;
        Host.Frame();
        // Oil at 50 reads 50% with a fill of 0.5, and 75 seconds shows as 1:15, one minute
        // fifteen.
        Assert.Equal("50%", panel.pesentText.text);
        Near(0.5f, panel.pesentImage.fillAmount);
        Assert.Equal("1:15", panel.remainText.text);
        Assert.False(panel.wainning.activeSelf);
        // At oil 5 the warning shows within 1.9 seconds without vibrating. The next 2 seconds
        // bring exactly one vibration and the OilWarning sound. Oil at 6 clears the warning on the
        // next frame.
        OilAdder.GetSington().oil = 5;
        string log = Log(() => Host.Run(1.9f));
        Assert.True(panel.wainning.activeSelf);
        Assert.DoesNotContain("vibrate", log);
        log = Log(() => Host.Run(2f));
        Assert.Single(log.Split('\n'), l => l.Contains("Handheld: vibrate"));
        Assert.Contains("MasterAudio: play OilWarning", log);
        OilAdder.GetSington().oil = 6;
        Host.Frame();
        Assert.False(panel.wainning.activeSelf);
        // The OnBuyOil notification logs add oil, and the canvas copy appears only within the
        // following 0.2 seconds.
        Assert.Contains("add oil", Log(() => NotificationCenter.DefaultCenter.PostNotification(panel, "OnBuyOil")));
        Assert.Null(GameObject.Find("OilAddCanvas(Clone)"));
        Host.Run(0.2f);
        Assert.NotNull(GameObject.Find("OilAddCanvas(Clone)"));
    }
}
