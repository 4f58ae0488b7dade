/*
 * Reward tip widget that runs a timed chain. itemAnimDelay after Start, it plays the optional UI
 * animation. infoShowDuration later, it hides the named item tween. itemAnimDuration after that,
 * it pops the top widget from the WidgetManager stack. With the defaults, the tip closes about 6.5
 * seconds after Start. Subclasses can override the two item steps.
 */
using DG.Tweening;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

public class ItemsTipW : Widget
{
    public float infoShowDuration = 4f;
    public Image[] icons;
    public float itemAnimDelay = 0.5f;
    public float itemAnimDuration = 2f;
    public UiAnimation uiAnimation;
    public Text priceText;
    public string hideItemTweenName = "Congratulation";

    public void SetIcons(params Sprite[] targetIcons)
    {
        // Fills icons in order, so targetIcons must not be longer than icons. Any slots past its
        // length keep their previous sprites.
        for (int i = 0; i < targetIcons.Length; i++)
        {
            icons[i].sprite = targetIcons[i];
        }
    }

    public void SetText(Text text)
    {
        priceText.text = text.text;
    }

    protected override void Awake()
    {
    }

    protected virtual void Start()
    {
        DOVirtual.DelayedCall(itemAnimDelay, PlayAnim, true);
    }

    private void OnDestroy()
    {
        base.DestroyWidget();
    }

    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {
        if (uiAnimation != null)
        {
            uiAnimation.StartPlay();
        }
        DOVirtual.DelayedCall(infoShowDuration, () =>
        {
            PlayItemAnim();
        }, true);
    }

    protected virtual void PlayItemAnim()
    {
        if (!string.IsNullOrEmpty(hideItemTweenName))
        {
            UITween.HideTween(hideItemTweenName);
        }

        DOVirtual.DelayedCall(itemAnimDuration, () =>
        {
            PlayItemAnimFinish();
        }, true);
    }

    protected virtual void PlayItemAnimFinish()
    {
        CloseTip();
    }

    public void CloseTip()
    {
        wSingleton<WidgetManager>.Instance.Pop();
    }
}
