/*
 * Deactivates its object on the first frame the interstitial ad is no longer open. onClick shows
 * the remove-ad panel tween.
 */
using milaTor.Widget;
using UnityEngine;

public class open_RemoveAdPanel : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if(ZallalinSDK.Instance().isAdmobInterstitialOpen == false)
        {
            gameObject.SetActive(false);
        }
	}

    public void onClick()
    {
        UITween.ShowTween("RemoveAdPanel");
    }
}
