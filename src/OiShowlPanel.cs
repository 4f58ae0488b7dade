/*
 * Each frame, reads oil level and refill time from the OilAdder singleton into a percentage label,
 * fill bar and countdown, and warns when oil is low. Start subscribes to "OnBuyOil" notifications,
 * which open the oil purchase canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OiShowlPanel : MonoBehaviour {

	public Text pesentText;
	public Image pesentImage;
	public Text remainText;
	public GameObject wainning;
	/// <summary>
	/// While fill is at or below 0.05, counts down; at zero it vibrates, plays the warning sound
	/// and resets to 2 seconds.
	/// </summary>
	float Vibretetime = 2f;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver (this, "OnBuyOil");
		
	}
	
	// Update is called once per frame
	void Update () {
		



		
		FreshData ();
	}

	public void FreshData(){

		float time = OilAdder.GetSington().remainAddoilTime;
		OilAdder.GetSington ().SetTime (remainText,time);
		pesentText.text =  ((int)OilAdder.GetSington().OilPesent()).ToString() + "%";
		pesentImage.fillAmount = OilAdder.GetSington().OilPesent()/100f;
		if (pesentImage.fillAmount <= 0.05f && wainning!=null) {
			wainning.gameObject.SetActive (true);
			if (Vibretetime >0) {
				Vibretetime -= Time.deltaTime;
			} else {
				Handheld.Vibrate ();
				DarkTonic.MasterAudio.MasterAudio.PlaySound ("OilWarning");
				Vibretetime = 2;
			}
		} else if (wainning != null) {
			wainning.gameObject.SetActive (false);
		}
			
	}

	public void OnBuyOil (){		
		// The true argument makes the delay ignore Time.timeScale.
		DOVirtual.DelayedCall(0.1f, delegate {
			Instantiate(Resources.Load("OilAddCanvas"));

				 
		}, true);
		AnalyticsEvent.LogItemShowMenuEvent ("add oil ");
	}

}
