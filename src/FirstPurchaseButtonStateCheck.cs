/*
 * Disables a purchase item's button once the car or map it stands for is unlocked, and hides its
 * buy button and special badge. The car or map is looked up by number through
 * FirstPurchaseControl. For a car outside the outlet panel, it also shows a mask.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;

public class FirstPurchaseButtonStateCheck : MonoBehaviour
{
    public enum PurchaseType
    {
        Car,
        Map
    }
    public PurchaseType type;
    public int number;
    public FirstPurchaseControl firstPurchaseControl;

	public void CheckState () {
		if(type == PurchaseType.Car)
		{    
			if(GetCarData(number).isunlcok)
			{
				transform.FindChild("BuyButton").gameObject.SetActive(false);
				transform.FindChild("Special").gameObject.SetActive(false);
				GetComponent<Button>().enabled = false;
				if(gameObject.GetComponent<FirstPurchaseItem>().isOutletPanel == false)
				{
					transform.FindChild("mask").gameObject.SetActive(true);
				}
			}
		}
		else if(type == PurchaseType.Map)
		{
			if(GetMapData(number).isunlcok)
			{
				GetComponent<Button>().enabled = false;
				transform.FindChild("BuyButton").gameObject.SetActive(false);
				transform.FindChild("Special").gameObject.SetActive(false);
			}
		}

	}  

    public GDECarData GetCarData(int number)
    {
       return firstPurchaseControl.GetCarData(number);
    }

    public GDESceneDataData GetMapData(int number)
    {
        return firstPurchaseControl.GetMapData(number);
    }

	public void MaskCheck()
	{  
		// Covers the case CheckState leaves out: an unlocked car shown in the outlet panel gets
		// its Mask child reset to unit scale.
		if(type==PurchaseType.Car && GetCarData(number).isunlcok && gameObject.GetComponent<FirstPurchaseItem>().isOutletPanel)
		{    
			transform.FindChild("Mask").localScale = new Vector3(1,1,1);
		}
	}

}
