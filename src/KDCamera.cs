/*
 * While the current car stays in this trigger and the game rule allows it, switches to camera view
 * 1 and hides any active rain, remembering that it did so. When the car leaves, it restores view 0
 * and shows the rain again only if this trigger hid it.
 */
using UnityEngine;

public class KDCamera : MonoBehaviour {
    public GameObject rain;
    private bool israinweather;

    void OnTriggerStay(Collider other)
    {
        if(CarParkGameRule.single.cankdCamera && CarParkGameRule.single.nowcar!=null && other.transform.root.gameObject.name==CarParkGameRule.single.nowcar.name)
        {
            CarParkGameRule.single.nowCameraIndex = 1;
            CarParkGameRule.single.SetCameraView(1);
            if(rain.gameObject.activeSelf)
            {
                israinweather = true;
                rain.gameObject.SetActive(false);
            }
            
        }
        
    }
    void OnTriggerExit(Collider other)
    {
        if (CarParkGameRule.single.nowcar != null && other.transform.root.gameObject.name == CarParkGameRule.single.nowcar.name)
        {
            CarParkGameRule.single.nowCameraIndex = 0;
            CarParkGameRule.single.SetCameraView(0);
            if(israinweather && !rain.gameObject.activeSelf)
            {
                rain.gameObject.SetActive(true);
            }
            israinweather = false;
        }
        // This runs on every exit, whichever collider left, and re-enables the camera switch.
        CarParkGameRule.single.cankdCamera = true;
    }
}
