// The levels in build order, each with a builder that makes the objects a scene of the game holds,
// their inspector fields set.
using System;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
    /// <summary>
    /// Tweens of the Cover level that are saved showing. Each becomes an object whose tweenName
    /// equals the name, so a lookup by that name finds it.
    /// </summary>
    public static readonly string[] MenuTweens = { "FreeMode", "ShowPlayButton" };
    /// <summary>
    /// Tweens of the Cover level that are saved hidden. BuildCover sets isHide and alpha 0 on each
    /// of these, and on none of MenuTweens.
    /// </summary>
    public static readonly string[] MenuPanels = { "FreeModePanel", "SettingSocial", "ModelPanel" };

    /// <summary>
    /// The registration order fixes the level indexes, so Splash must come first for Program's
    /// LoadLevel(0). Only Splash and Cover get built contents; the rest are single objects, Loading
    /// among them carrying the component whose Start loads the level asked for.
    /// </summary>
    public static void AddAll()
    {
        Host.AddLevel("Splash", BuildSplash);
        Host.AddLevel("Cover", BuildCover);
        Host.AddLevel("Loading", () => new GameObject("Loading", typeof(Loading)));
        Host.AddLevel("Garage", () => new GameObject("Garage"));
        Host.AddLevel("ingame", () => new GameObject("ingame"));
        Host.AddLevel("Shop", () => new GameObject("Shop"));
    }

    /// <summary>A UI object (its transform a RectTransform) under parent, with those components.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // The RectTransform is given at creation, before any component is added. Passing false to
        // SetParent keeps the new object's local values instead of shifting them to hold its world
        // position; a null parent leaves it at the scene root.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    static void BuildSplash()
    {
        var canvas = Make("Canvas", null);
        var template = Make("Logo", canvas.transform, typeof(Image));
        // The logo is saved inactive, and SplashScreen only gets its Image through splashImage
        // below.
        template.SetActive(false);
        var splash = new GameObject("SplashScreen").AddComponent<SplashScreen>();
        splash.splashImage = template.GetComponent<Image>();
        // Two entries, each with a blank sprite and no other field set.
        splash.splashAnims = new[]
        {
            new SplashScreen.SplashImage { splashSprite = new Sprite() },
            new SplashScreen.SplashImage { splashSprite = new Sprite() },
        };
    }

    /// <summary>A UITween that fades the panel below it in and out, found by its name.</summary>
    public static UITween MakeTween(string name, Transform parent)
    {
        var tween = Make(name, parent, typeof(CanvasGroup), typeof(UITween)).GetComponent<UITween>();
        // The name is both the object's name and the tween's lookup key. Show and hide each take
        // 0.3 seconds, and rootTarget is an empty Panel child.
        tween.tweenName = name;
        tween.tweenType = UITween.UITweenType.CanvasGroupAlpha;
        tween.showTargetAlpha = 1;
        tween.showTime = tween.hideTime = 0.3f;
        tween.rootTarget = Make("Panel", tween.transform);
        return tween;
    }

    static void BuildCover()
    {
        var canvas = Make("Canvas", null);
        var cover = Make("Cover", canvas.transform, typeof(Cover)).GetComponent<Cover>();
        // Each Cover field gets its own child of the canvas; the field names must match Cover's as
        // written.
        cover.freeRunButton = Make("FreeRun", canvas.transform, typeof(Button));
        cover.careerButton = Make("Career", canvas.transform, typeof(Button));
        cover.describleText = Make("Describe", canvas.transform, typeof(Text)).GetComponent<Text>();
        cover.freeModeFriceText = Make("Price", canvas.transform, typeof(Text)).GetComponent<Text>();
        cover.nomalFreeModeButton = Make("FreeModeButton", canvas.transform, typeof(Button));
        cover.lockFressModeButton = Make("LockFreeModeButton", canvas.transform, typeof(Button));
        foreach (var name in MenuTweens) MakeTween(name, canvas.transform);
        foreach (var name in MenuPanels)
        {
            // Saved hidden: the menu shows these only on its own calls.
            var panel = MakeTween(name, canvas.transform);
            // Setting both the flag and the CanvasGroup alpha keeps the panel's state and what is
            // drawn in agreement.
            panel.isHide = true;
            panel.GetComponent<CanvasGroup>().alpha = 0;
        }
        var coins = Make("Coins", canvas.transform, typeof(Text), typeof(Coins)).GetComponent<Coins>();
        // Text is added in the same Make call as Coins, so GetComponent finds it on the same
        // object.
        coins.text = coins.GetComponent<Text>();
    }
}
