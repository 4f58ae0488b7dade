/*
 * Reward tip widget: itemAnimDelay after Start it plays the UI animation. Two seconds later it
 * plays and hides each reward animation and hides the Congratulation tween. It then pops the top
 * widget after the first animation's animTime.
 */
using UnityEngine;
using milaTor.Widget;
using DG.Tweening;
using UnityEngine.UI;

public class RemoveAdTipW : Widget
{
    public GetRewardAnim[] anims;
    public float itemAnimDelay = 0.5f;
    public UiAnimation uiAnimation;
    static TweenCallback gd;

    protected override void Awake()
    {
    }



    private void Start()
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
        uiAnimation.StartPlay();
        DOVirtual.DelayedCall(2f, () =>
        {

            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].PlayAnim();
                anims[i].gameObject.SetActive(false);

            }

            UITween.HideTween("Congratulation");

            // The first entry's timing is used here, so anims needs at least one element.
            DOVirtual.DelayedCall(anims[0].animTime, () =>
            {
                wSingleton<WidgetManager>.Instance.Pop();//result
            }, true);


        }, true);
    }
}
