/*
 * Drives UITween components through the scene host and checks the results. It checks that show,
 * hide, snap and update calls move each tween kind between three fixed values, and that roots,
 * events and follow-up tweens react to state changes. It also checks that the static by-name, list
 * and array calls reach the right tweens. Make builds a panel and Set writes one number into the
 * fields of every kind, so Value can read any kind back as a single float. The timings expect a
 * full show or hide to end within 0.6 seconds and a show to sit strictly between its ends after
 * 0.3.
 */
using System.Collections.Generic;
using DG.Tweening;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Kind = milaTor.Widget.UITween.UITweenType;

public class UITweenTests : SceneTest
{
    /// <summary>
    /// Every kind is checked against these numbers: 0.2 where a show begins, 0.6 once shown, 0.9
    /// once hidden. They lie far enough apart that the 0.05 margins in the mid-tween checks
    /// separate them.
    /// </summary>
    const float Start = 0.2f, Target = 0.6f, Hidden = 0.9f;

    /// <summary>
    /// Each row gives a kind plus the isTransfromPosition and isSprite flags; uiPosition and
    /// uiColor each run with both settings of their flag.
    /// </summary>
    public static TheoryData<Kind, bool, bool> Kinds = new TheoryData<Kind, bool, bool>
    {
        { Kind.uiPosition, false, false }, { Kind.uiPosition, true, false }, { Kind.uiScale, false, false },
        { Kind.uiRotate, false, false }, { Kind.uiRectTransfrom, false, false }, { Kind.uiColor, false, false },
        { Kind.uiColor, false, true }, { Kind.CanvasGroupAlpha, false, false }, { Kind.uiColorGradient, false, false },
    };

    /// <summary>A tween whose value goes from 0.2 at the show's start to 0.6 shown and 0.9 hidden.</summary>
    static UITween Make(Kind kind, bool transformPosition = false, bool sprite = false, string name = "Panel")
    {
        // The object always gets a RectTransform and a CanvasGroup, and gets a SpriteRenderer or
        // an Image depending on the sprite flag.
        var go = new GameObject(name, typeof(RectTransform), sprite ? typeof(SpriteRenderer) : typeof(Image), typeof(CanvasGroup));
        var t = go.AddComponent<UITween>();
        t.tweenType = kind;
        t.tweenName = name;
        t.isTransfromPosition = transformPosition;
        t.isSprite = sprite;
        // The gradient goes linearly from black to white with full alpha, so its red channel
        // equals the sampled position. Sampling at 0.6 gives red 0.6, which lets Value read
        // gradient tweens through GetColorValue.r.
        t.colorGradient.SetKeys(new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.white, 1) },
            new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
        Set(t, Start, Target, Hidden);
        return t;
    }

    /// <summary>
    /// Writes the three numbers into the fields of every kind at once, whatever tweenType is, so
    /// one call also restores a tween's settings mid-test. Angles are scaled by 100 (0.6 becomes 60
    /// degrees on y), and Value divides them back.
    /// </summary>
    static void Set(UITween t, float start, float target, float hidden)
    {
        t.showStartPosition = new Vector3(start, 0, 0); t.showTargetPosition = new Vector3(target, 0, 0); t.hidePosition = new Vector3(hidden, 0, 0);
        t.showStartScale = Vector3.one * start; t.showTargetScale = Vector3.one * target; t.hideScale = Vector3.one * hidden;
        t.showStartAngle = new Vector3(0, start * 100, 0); t.showTargetAngle = new Vector3(0, target * 100, 0); t.hideAngle = new Vector3(0, hidden * 100, 0);
        t.showStartSize = new Vector2(start, 1); t.showTargetSize = new Vector2(target, 1); t.hideSize = new Vector2(hidden, 1);
        t.showStartColor = new Color(start, 0, 0); t.showTargetColor = new Color(target, 0, 0); t.hideColor = new Color(hidden, 0, 0);
        t.startAlpha = start; t.showTargetAlpha = target; t.hideAlpha = hidden;
        t.showStartColorGradient = start; t.showTargetColorGradient = target; t.hideColorGradient = hidden;
    }

    /// <summary>
    /// Reads back the float that Set encoded for the tween's current kind. The default branch
    /// serves both uiColor and uiColorGradient, which both report through GetColorValue.
    /// </summary>
    static float Value(UITween t)
    {
        switch (t.tweenType)
        {
            case Kind.uiPosition: return t.GetPositionValue.x;
            case Kind.uiScale: return t.GetScaleValue.x;
            case Kind.uiRotate: return t.GetRotationValue.y / 100;
            case Kind.uiRectTransfrom: return t.GetUiRectSizeValue.x;
            case Kind.CanvasGroupAlpha: return t.AlphaValue;
            default: return t.GetColorValue.r;
        }
    }

    /// <summary>
    /// Show jumps to the start value at once, is strictly between start and target after 0.3
    /// seconds, and reaches the target after 0.6. GetIsTweening by name follows the running state.
    /// Hide does not jump: it starts where the show ended and finishes on the hidden value with
    /// isHide set and isTweening cleared.
    /// </summary>
    [Theory, MemberData(nameof(Kinds))]
    public void ShowGoesFromStartToTargetAndHideFromTargetToHidden(Kind kind, bool transformPosition, bool sprite)
    {
        var t = Make(kind, transformPosition, sprite);
        t.Show();
        Near(Start, Value(t));
        Assert.True(UITween.GetIsTweening("Panel"));
        Host.Run(0.3f);
        Assert.InRange(Value(t), Start + 0.05f, Target - 0.05f);
        Host.Run(0.3f);
        Near(Target, Value(t));
        Assert.False(UITween.GetIsTweening("Panel"));
        t.Hide();
        Near(Target, Value(t));
        Host.Run(0.6f);
        Near(Hidden, Value(t));
        Assert.True(t.isHide && !t.isTweening);
    }

    /// <summary>
    /// SetTarget, SetShow and SetHide stop a running tween. The 0.5-second runs after each snap
    /// would finish the show or hide if it kept going, so an unchanged value shows it was stopped.
    /// </summary>
    [Theory, MemberData(nameof(Kinds))]
    public void SnapsStopTheRunningTweenAndSetTheirValue(Kind kind, bool transformPosition, bool sprite)
    {
        var t = Make(kind, transformPosition, sprite);
        t.Show();
        Host.Run(0.2f);
        t.SetTarget();
        Assert.False(t.isTweening);
        Host.Run(0.5f);
        Near(Target, Value(t));
        t.Hide();
        Host.Run(0.2f);
        t.SetShow();
        Host.Run(0.5f);
        Near(Start, Value(t));
        t.SetHide();
        Near(Hidden, Value(t));
    }

    /// <summary>
    /// The update calls copy the tween's current value into a field. After snapping to 0.6, copying
    /// into the start and hidden fields makes SetShow and SetHide both land on 0.6. After Set
    /// restores the fields and SetShow snaps to 0.2, copying into the target makes SetTarget land
    /// on 0.2.
    /// </summary>
    [Theory, MemberData(nameof(Kinds))]
    public void UpdatesTakeTheCurrentValue(Kind kind, bool transformPosition, bool sprite)
    {
        var t = Make(kind, transformPosition, sprite);
        t.SetTarget();
        t.UpdateShowStartValue();
        t.UpdateHideValue();
        t.SetShow();
        Near(Target, Value(t));
        t.SetHide();
        Near(Target, Value(t));
        Set(t, Start, Target, Hidden);
        t.SetShow();
        t.UpdateTargetValue();
        t.SetTarget();
        Near(Start, Value(t));
    }

    /// <summary>
    /// Without a CanvasGroup an alpha show starts nothing. UpdateTargetValue then adds the group
    /// and takes its default alpha of 1 as the target.
    /// </summary>
    [Fact]
    public void AnAlphaTweenWithoutACanvasGroupPlaysNothingUntilAnUpdateAddsOne()
    {
        var t = new GameObject("Panel", typeof(RectTransform)).AddComponent<UITween>();
        t.tweenType = Kind.CanvasGroupAlpha;
        t.Show();
        Assert.False(t.isTweening);
        t.UpdateTargetValue();
        Assert.Equal(1f, t.showTargetAlpha);
        Assert.NotNull(t.GetComponent<CanvasGroup>());
    }

    /// <summary>
    /// Show turns the root on at once, while TweenStartEvent waits out the 0.3-second delay: there
    /// are no starts at 0.2 seconds and one start plus one finish by 0.9. Hide switches the root
    /// off when it ends and fires TweenOverEvent again, but OverCallBack has run once over the show
    /// and hide together. Snaps fire the events too: SetShow counts as a start and SetHide as a
    /// finish. The root is on after SetTarget and off after SetShow.
    /// </summary>
    [Fact]
    public void TheRootFollowsTheStateAndTheEventsFireAfterTheDelay()
    {
        var t = Make(Kind.CanvasGroupAlpha);
        var root = Obj("Root");
        root.SetActive(false);
        t.rootTarget = root;
        t.showDelayTime = 0.3f;
        int started = 0, over = 0, callbacks = 0;
        t.TweenStartEvent.AddListener(() => started++);
        t.TweenOverEvent.AddListener(() => over++);
        t.OverCallBack = () => callbacks++;
        t.Show();
        Assert.True(root.activeSelf);
        Host.Run(0.2f);
        Assert.Equal(0, started);
        Host.Run(0.7f);
        Assert.Equal(1, started);
        Assert.Equal(1, over);
        t.Hide();
        Host.Run(0.6f);
        Assert.False(root.activeSelf);
        Assert.Equal(2, over);
        Assert.Equal(1, callbacks);
        t.SetTarget();
        Assert.True(root.activeSelf);
        t.SetShow();
        Assert.False(root.activeSelf);
        Assert.Equal(2, started);
        t.SetHide();
        Assert.Equal(3, over);
    }

    /// <summary>
    /// By-name calls skip the inactive b and the tween whose name is empty. An empty name reaches
    /// nothing, for either ShowTween or GetIsTweening. A false second argument leaves a running
    /// tween alone, so a stays past 0.25 instead of restarting at 0.2, and likewise past 0.65
    /// during its hide. Snaps by name reach b once it is active again.
    /// </summary>
    [Fact]
    public void ByNameCallsReachOnlyEnabledTweensOfThatName()
    {
        var a = Make(Kind.uiScale);
        var b = Make(Kind.uiScale);
        var unnamed = Make(Kind.uiScale, name: string.Empty);
        b.gameObject.SetActive(false);
        UITween.ShowTween("Panel");
        UITween.ShowTween(string.Empty);
        Assert.True(a.isShow);
        Assert.False(b.isShow || unnamed.isShow);
        unnamed.Show();
        Assert.False(UITween.GetIsTweening(string.Empty));
        Host.Run(0.2f);
        UITween.ShowTween("Panel", false);
        Assert.True(Value(a) > Start + 0.05f);
        Host.Run(0.4f);
        UITween.HideTween("Panel");
        Host.Run(0.2f);
        UITween.HideTween("Panel", false);
        Assert.True(Value(a) > Target + 0.05f);
        UITween.SetTweenShow("Panel");
        Near(Start, Value(a));
        UITween.SetTweenHide("Panel");
        Near(Hidden, Value(a));
        b.gameObject.SetActive(true);
        UITween.SetTweenTarget("Panel");
        Near(Target, Value(a));
        Near(Target, Value(b));
    }

    /// <summary>
    /// Both tweens use their own object as root, so the first snap by name switches a off, yet b
    /// still gets the hidden value. SetTweenShow leaves both roots off, matching SetShow in the
    /// root test.
    /// </summary>
    [Fact]
    public void ASnapByNameThatTurnsARootOffStillReachesTheNextTween()
    {
        var a = Make(Kind.uiScale);
        var b = Make(Kind.uiScale);
        a.rootTarget = a.gameObject;
        b.rootTarget = b.gameObject;
        UITween.SetTweenHide("Panel");
        Near(Hidden, Value(b));
        a.gameObject.SetActive(true);
        b.gameObject.SetActive(true);
        UITween.SetTweenShow("Panel");
        Near(Start, Value(b));
        Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
    }

    /// <summary>
    /// With play mode off, the by-name calls still find the tween in the scene. ShowTween with
    /// false puts a back at 0.2 even though it was already showing, and HideTween with false leaves
    /// it at 0.6. The snaps behave as in play mode.
    /// </summary>
    [Fact]
    public void OutsidePlayModeByNameCallsSearchTheSceneAndRestartEveryTween()
    {
        var a = Make(Kind.uiScale);
        Host.SetPlaying(false);
        UITween.ShowTween("Panel");
        Host.Run(0.2f);
        UITween.ShowTween("Panel", false);
        Near(Start, Value(a));
        UITween.HideTween("Panel", false);
        Near(Target, Value(a));
        UITween.SetTweenHide("Panel");
        Near(Hidden, Value(a));
        UITween.SetTweenShow("Panel");
        Near(Start, Value(a));
        UITween.SetTweenTarget("Panel");
        Near(Target, Value(a));
    }

    /// <summary>
    /// With useTweenOverCall set, a finished show plays the tween named in ShowOverNextIDToPlayer,
    /// here Next. Because HideOverIsUseShow is false, the end of the hide plays Next's hide instead
    /// of its show, after a further 0.5 seconds. Next is therefore still shown 0.6 seconds into the
    /// hide and is hidden by 1.1.
    /// </summary>
    [Fact]
    public void AFinishedTweenPlaysItsFollowUpsByName()
    {
        var first = Make(Kind.uiScale);
        var next = Make(Kind.uiScale, name: "Next");
        first.useTweenOverCall = true;
        first.ShowOverNextIDToPlayer = first.HideOverNextIDToPlayer = "Next";
        first.HideOverIsUseShow = false;
        first.HideOverNextIDToPlayerDelay = 0.5f;
        first.Show();
        Host.Run(0.6f);
        Assert.True(next.isShow);
        first.Hide();
        Host.Run(0.6f);
        Assert.True(next.isShow);
        Host.Run(0.5f);
        Assert.True(next.isHide);
    }

    /// <summary>
    /// ToggleToState accepts a name, a list, or an array that may hold null, and true picks the
    /// show side. The calls with two more true flags snap: the name call lands on 0.9 and the list
    /// call on 0.6. The array call with true and false plays a hide instead. The list forms of
    /// SetTweenShow, SetTweenHide, ShowTween and HideTween mirror the by-name ones.
    /// </summary>
    [Fact]
    public void ToggleToStatePlaysOrSnapsByNameListOrArray()
    {
        var a = Make(Kind.uiScale);
        UITween.ToggleToState("Panel", true);
        Assert.True(a.isShow && a.isTweening);
        UITween.ToggleToState("Panel", false, true, true);
        Near(Hidden, Value(a));
        UITween.ToggleToState(new List<UITween> { a }, true, true, true);
        Near(Target, Value(a));
        UITween.ToggleToState(false, true, false, a, null);
        Assert.True(a.isHide && a.isTweening);
        UITween.SetTweenShow(new List<UITween> { a });
        Near(Start, Value(a));
        UITween.SetTweenHide(new List<UITween> { a });
        Near(Hidden, Value(a));
        UITween.ShowTween(new List<UITween> { a });
        Assert.True(a.isShow && a.isTweening);
        UITween.HideTween(new List<UITween> { a }, false);
        Assert.True(a.isHide);
    }

    /// <summary>
    /// PaterConfigureFromPrefabTween copies the kind, name, showTime and hideActive from the
    /// prefab. A root that is the prefab's own object becomes the target's own object, any other
    /// root is copied as it is, and a null root clears the target's root.
    /// </summary>
    [Fact]
    public void ConfiguringFromAPrefabPointsASelfRootAtTheTarget()
    {
        var prefab = Make(Kind.uiRotate);
        prefab.showTime = 2f;
        prefab.hideActive = true;
        prefab.rootTarget = prefab.gameObject;
        var target = Make(Kind.uiScale, name: "Copy");
        UITween.PaterConfigureFromPrefabTween(target, prefab);
        Assert.Equal(Kind.uiRotate, target.tweenType);
        Assert.Equal("Panel", target.tweenName);
        Assert.Equal(2f, target.showTime);
        Assert.True(target.hideActive);
        Assert.Same(target.gameObject, target.rootTarget);
        var root = Obj("Root");
        prefab.rootTarget = root;
        UITween.PaterConfigureFromPrefabTween(target, prefab);
        Assert.Same(root, target.rootTarget);
        prefab.rootTarget = null;
        UITween.PaterConfigureFromPrefabTween(target, prefab);
        Assert.Null(target.rootTarget);
    }

    /// <summary>
    /// With two Yoyo loops the value reaches 0.6 at 0.5 seconds and is back at 0.2 by 1.1, with
    /// TweenOverEvent fired once for both loops. isRelated treats the target as an offset from the
    /// start, ending at 0.2 + 0.6 = 0.8. A curve that reaches 1 at half time puts the value on the
    /// target after 0.25 seconds.
    /// </summary>
    [Fact]
    public void LoopsRelativeMovesAndCurvesShapeTheShow()
    {
        var t = Make(Kind.uiPosition);
        int over = 0;
        t.TweenOverEvent.AddListener(() => over++);
        t.showLoopTime = 2;
        t.showLoopType = LoopType.Yoyo;
        t.Show();
        Host.Run(0.5f);
        Near(Target, Value(t));
        Host.Run(0.6f);
        Near(Start, Value(t));
        Assert.Equal(1, over);
        t.showLoopTime = 1;
        t.isRelated = true;
        t.Show();
        Host.Run(0.6f);
        Near(Start + Target, Value(t));
        t.isRelated = false;
        t.useShowAnmation = true;
        t.showAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 1));
        t.Show();
        Host.Run(0.25f);
        Near(Target, Value(t));
    }

    /// <summary>
    /// One frame runs the start logic: autoPlay shows its own tween, and autoPlayThisID on other
    /// also shows sameName, which shares its name but has neither flag set.
    /// </summary>
    [Fact]
    public void AutoPlayShowsAtStart()
    {
        var t = Make(Kind.uiScale);
        t.autoPlay = true;
        var other = Make(Kind.uiScale, name: "Other");
        var sameName = Make(Kind.uiScale, name: "Other");
        other.autoPlayThisID = true;
        Host.Frame();
        Assert.True(t.isShow && other.isShow && sameName.isShow);
    }
}
