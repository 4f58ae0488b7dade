// Stand-in for the ads and billing SDK (ZallalinSDK, ZallalinComponent): a service. Ads are
// flags that start on; billing logs the request and answers unpaid, unless a test's own call set
// `pays`. Nothing in the game, the example or the stand-ins sets it.
using UnityEngine;

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
    public virtual void FreashData() { }
}

public class ZallalinSDK : MonoBehaviour
{
    static ZallalinSDK instance;

    public bool isAdmobInterstitialOpen = true;
    public bool isAdmobBannerOpen = true;
    public bool isHouseadOpen = true;

    /// <summary>For a test's own call only: the store answers that the purchase is paid.</summary>
    public bool pays;

    public static ZallalinSDK Instance()
    {
        if (instance == null)
        {
            var go = new GameObject("ZallalinSDK");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<ZallalinSDK>();
        }
        return instance;
    }

    public void CloseAdMobeBannerAllTheTime() { isAdmobBannerOpen = false; Debug.Log("Ads: banner off"); }
    public void CloseHouseAdAllTheTime() { isHouseadOpen = false; Debug.Log("Ads: house ads off"); }
    public void CloseAdMobeInterstitialAllTheTime() { isAdmobInterstitialOpen = false; Debug.Log("Ads: interstitials off"); }

    public void BillItem(ZallalinComponent component, string id)
    {
        Debug.Log("Billing: " + id + (pays ? " paid" : " unpaid"));
        if (pays) component.BuySucceeded();
    }

    public void FreashZallalinComponents()
    {
        foreach (var component in FindObjectsOfType<ZallalinComponent>()) component.FreashData();
    }
}
