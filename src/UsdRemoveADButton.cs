/*
 * Remove-ads purchase button. Releasing the pointer sends a billing request for key through
 * ZallalinSDK. On success, BuySucceeded stores a PlayerPrefs flag, adds coinNumber to the player's
 * money and shuts off the banner, house and interstitial ads. It then shows the reward tip and
 * hides the panel.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UsdRemoveADButton : ZallalinComponent,IPointerUpHandler
{
    public string key = "RemoveAD";

    public int coinNumber = 60000;
    public bool showedItemAniamtor = true;
    public UnityEvent closeAdditionAction = new UnityEvent();

    void Start()
    {
        UITween.HideTween("RemoveAdPanel");
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // If the first-purchase reward hasn't been given yet, the flag is cleared so the early
        // return in ShowItemAniamtor skips the tip here. The tip is queued to run after the
        // first-reward tip instead.
        if (!FirstPurchaseSingleton.instance.FirstPurchaseReward)
        {
            showedItemAniamtor = false;
            FirstPurchaseSingleton.instance.actionAfterFirstRewardTip = ShowItemAniamtorWithoutCheck;
        }
        ZallalinSDK.Instance().BillItem(this, key);
    }

    public override void BuySucceeded()
    {
        PlayerPrefs.SetInt("RemoveLargeHouseAD", 1);
        Main.Sington().GetUserData().money += coinNumber;

        ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        ZallalinSDK.Instance().CloseHouseAdAllTheTime();
        ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();

        ShowItemAniamtor();

        Close();
    }

    public void Close()
    {
        UITween.HideTween("RemoveAdPanel");
        if (closeAdditionAction != null)
        {
            closeAdditionAction.Invoke();
        }

    }

    public void ShowItemAniamtor()
    {
        if (!showedItemAniamtor)
        {
            return;
        }

        ShowItemAniamtorWithoutCheck();
    }

    public void ShowItemAniamtorWithoutCheck()
    {
        // Waits half a second on unscaled time, then pushes the RemoveAdTipPanel widget. Clearing
        // showedItemAniamtor there makes a later ShowItemAniamtor call do nothing.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            ShowItemAniamtorWithoutDelay();
        }, true);
    }

    void ShowItemAniamtorWithoutDelay()
    {
        showedItemAniamtor = false;
        wSingleton<WidgetManager>.Instance.Push(WidgetName.RemoveAdTipPanel, true, true, false, false);
        RemoveAdTipW widget = wSingleton<WidgetManager>.Instance.GetWidget(WidgetName.RemoveAdTipPanel) as RemoveAdTipW;
    }
}
