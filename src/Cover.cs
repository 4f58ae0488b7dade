/*
 * Drives the title screen choice between the Free Run and Career modes. Choosing a mode shows that
 * mode's button, stores the choice in PlayerPrefs and refreshes the description text and tweened
 * panels through ShowModeInfo. Play sends Career to OnProMode and everything else to OnFreeMode.
 * Both load scenes through the loading screen and record the entered mode in PlayerPrefs keys
 * named by ModeInfo. Free Run counts as unlocked once ModeInfo's unlock key is set, either by
 * BuySucceeded after a real-money purchase or by UnlockFreeMode.
 */
using milaTor.Widget;
using UnityEngine;
using System.Collections.Generic;

public class Cover : ZallalinComponent {

    public GameObject nomalFreeModeButton;
    public GameObject lockFressModeButton;
    public UnityEngine.UI.Text freeModeFriceText;
    public string freeModePrice = "$3.99";
    public string freeModeKey = "FreeModeKey_6";
    /// <summary>
    /// Starts true, so the first ToggleSocial call shows the SettingSocial panel.
    /// </summary>
    private bool isHide = true;
    const string lastChooseModeTye = "LastChooseModeType";

    public enum ModeType { FreeRun, Career }
    public GameObject freeRunButton;
    public GameObject careerButton;
    public UnityEngine.UI.Text describleText;
    public ModeType selectedType = ModeType.FreeRun;


    /// <summary>
    /// SetStartType appends the two mode buttons here, and FreshModeButtonState hides every entry
    /// before showing one.
    /// </summary>
    public List<GameObject> allModeButtons = new List<GameObject>();
    void Start()
    {
        // The return value is discarded; only the call itself matters here.
        Main.Sington();
        SetStartType();
    }

    public void OnProMode()
    {
        // The first Career entry goes straight to "ingame" and sets the flag; later entries open
        // "Garage".
        if(PlayerPrefs.GetInt("firstEnter",0) == 0)
        {
            Loading.LoadScene("ingame", "Loading");
            PlayerPrefs.SetInt("firstEnter", 1);
        }
        else
        {
            Loading.LoadScene("Garage", "Loading");
        }
        // Both branches mark the session as not free mode.
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
    }

    public void OnFreeMode()
    {
        // If unlocked, load Garage and set both free-mode flags; otherwise show the purchase panel
        // and log the view.
        if(ModeInfo.GetSington().UnlockFreeMode())
        {
            Loading.LoadScene("Garage", "Loading");
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode,1);
            PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode,1);
        }
        else
        {
            UITween.ShowTween("FreeModePanel");
            AnalyticsEvent.LogUnlockGameModeShowMenu("Free Run", string.Empty);
        }
    }

    public void HideFreePanel()
    {
        UITween.HideTween("FreeModePanel");
    }

    public void OnRealMoneyBuy()
    {
        ZallalinSDK.Instance().BillItem(this, freeModeKey);
        AnalyticsEvent.LogUnlockGameModeClick("Free Run", "ByDollar");
    }

    /// <summary>
    /// Base-class override that stores the unlock flag, refreshes the mode text and logs the
    /// purchase.
    /// </summary>
    public override void BuySucceeded()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        ShowModeInfo();
        AnalyticsEvent.LogUnlockGameModeSuccess("Free Run", "ByDollar");
    }

    public void UnlockFreeMode()
    {
        PlayerPrefs.SetInt(ModeInfo.GetSington().FreeModeIsUnLock, 1);
        ShowModeInfo();
    }

    public void SetFreeModeButton()
    {
        // The locked button shows only while Free Run is not unlocked, and the normal button shows
        // otherwise.
        bool show = !ModeInfo.GetSington().UnlockFreeMode();
        lockFressModeButton.SetActive(show);
        nomalFreeModeButton.SetActive(!show);
        freeModeFriceText.text = freeModePrice;
    }
    public void ToggleSocial()
    {
        if (isHide)
        {
            UITween.ShowTween("SettingSocial");
            isHide = false;
        }
        else
        {
            isHide = true;
            UITween.HideTween("SettingSocial");
        }
    }

    private bool useFirstSelectUnlocked = true;
    void SetStartType(){
        allModeButtons.Add(freeRunButton);
        allModeButtons.Add(careerButton);   

        if (PlayerPrefs.GetInt("FristTime",0) == 0 && useFirstSelectUnlocked){
            selectedType = ModeType.FreeRun;
        }else{
            selectedType = ModeType.FreeRun; 
        }
        // selectedType is FreeRun after the lines above, so the free-run button and its text are
        // shown at start.
        if(selectedType == ModeType.Career){
            FreshModeButtonState(careerButton);
        }else{
            FreshModeButtonState(freeRunButton);
        }
    }
    /// <summary>
    /// Leaves only selectButton active among the listed buttons, then refreshes the description and
    /// panels.
    /// </summary>
    void FreshModeButtonState(GameObject selectButton){
        for (int i = 0; i < allModeButtons.Count; i++)
        {            
            allModeButtons[i].SetActive(false);
        }
        selectButton.SetActive(true);
        ShowModeInfo();
    }
    public void FreeRunSelected(){        
        selectedType = ModeType.FreeRun;
        // The stored value is 1 for FreeRun and 2 for Career.
        PlayerPrefs.SetInt(lastChooseModeTye, 1);
        FreshModeButtonState(freeRunButton);
        AnalyticsEvent.LogItemClickEvent("FreeRun mode button");
    }
    public void CareerSelected(){
        selectedType = ModeType.Career;
       
        PlayerPrefs.SetInt(lastChooseModeTye, 2);
        FreshModeButtonState(careerButton);
        AnalyticsEvent.LogItemClickEvent("SCHOOL mode button");
    }

    public void ShowModeInfo()
    {
        // Both panels are hidden first, so only the one that matches the mode and lock state shows
        // afterwards.
        UITween.SetTweenHide("FreeMode");
        UITween.SetTweenHide("ShowPlayButton");
        if (selectedType == ModeType.Career)
        {
            describleText.text = "Career Unlocked";
            UITween.ShowTween("ShowPlayButton");            
        }
        else
        if (selectedType == ModeType.FreeRun)
        {
            // A locked Free Run shows the unlock prompt; an unlocked one shows the play button.
            if (ModeInfo.GetSington().UnlockFreeMode() == false)
            {
                describleText.text = "Unlock Free Run Mode Now?";
                UITween.ShowTween("FreeMode");
            }
            else
            {
                describleText.text = "Free Run Mode Unlocked";
                UITween.ShowTween("ShowPlayButton");
            }
        }
    }
    public void ToggleShowpanel(bool show = true){
        if(show)
        {
            AnalyticsEvent.LogItemShowEvent("Unlock Mode panel");
            UITween.ShowTween("ModelPanel");
        }
        else{
            AnalyticsEvent.LogEvent("Hide Unlock Mode panel");
            UITween.HideTween("ModelPanel");
        }
    }




    public void PlayButtonClicked()
    {
        if (selectedType == ModeType.Career)
            OnProMode();
        else
            OnFreeMode();
    }

}
