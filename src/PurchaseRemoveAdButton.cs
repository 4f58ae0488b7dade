/*
 * Sells an ad-removal item and then turns off the selected ad kinds through the SDK singleton. The
 * button stays active only while every selected ad kind is still open. It checks this on Start and
 * again when FreashData is called. A successful purchase fires the extra event, then closes the
 * ads.
 */
using UnityEngine;
using UnityEngine.Events;

public class PurchaseRemoveAdButton : ZallalinComponent
{

    public string purchaseId;
    public bool removeInterstitailAd = true;
    public bool removeBannerAd = true;
    public bool removeHouseAd = true;
    public UnityEvent RemoveADAdditionAction = new UnityEvent();

    // Use this for initialization
    void Start()
    {
        this.gameObject.SetActive(CheckAvailable());
    }

    // Update is called once per frame
    void Update()
    {

    }

	public void OnPurchaseClick()
	{
		// Checks again at click time, since the ads may have been closed after the button was last
		// refreshed.
		if(CheckAvailable())
		{
			ZallalinSDK.Instance().BillItem(this, purchaseId);
		}
	}
	
	public override void BuySucceeded()
	{
        if(RemoveADAdditionAction != null) RemoveADAdditionAction.Invoke();
		CloseAds();		
	}
    
    public override void FreashData()
    {
        this.gameObject.SetActive(CheckAvailable());
    }

    public bool CheckAvailable()
    {
        return CheckAvailable(removeInterstitailAd, removeBannerAd, removeHouseAd);
    }
    [ContextMenu("CloseAds")]
    public void CloseAds()
    {
        CloseAds(removeInterstitailAd, removeBannerAd, removeHouseAd);
    }
    public static bool CheckAvailable(bool removeInterstitailAd, bool removeBannerAd, bool removeHouseAd)
    {
        // Starts true, so when no flag is selected the button stays available. Example:
        // interstitial and banner selected with the banner already closed gives false.
        bool checkResult = true;
        if(checkResult && removeInterstitailAd && !ZallalinSDK.Instance().isAdmobInterstitialOpen) checkResult = false;
        if (checkResult && removeBannerAd && !ZallalinSDK.Instance().isAdmobBannerOpen) checkResult = false;
        if (checkResult && removeHouseAd && !ZallalinSDK.Instance().isHouseadOpen) checkResult = false;
        return checkResult;
    }
    public static void CloseAds(bool removeInterstitailAd, bool removeBannerAd, bool removeHouseAd)
    {
        if (removeInterstitailAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        if (removeBannerAd)
        {
            ZallalinSDK.Instance().CloseAdMobeBannerAllTheTime();
        }
        if (removeHouseAd)
        {
            ZallalinSDK.Instance().CloseHouseAdAllTheTime();
        }
        // Runs after the closes so the SDK's components can refresh against the new ad state.
        ZallalinSDK.Instance().FreashZallalinComponents();
    }
}
