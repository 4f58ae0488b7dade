/*
 * Shows the arrow while the player is inside this trigger and hides both the arrow and the exit
 * when the player leaves. ChangeTargetToExit points the Arrow component at the exit and reveals
 * the exit.
 */
using DG.Tweening;
using UnityEngine;

public class ArrowTriger : MonoBehaviour
{
    public GameObject arrow;
    private Arrow arrowComponent;
    public GameObject exit;
    public bool hasShowTip;
    /// <summary>
    /// Fetches the Arrow component from arrow on first access and caches it, so arrow must be
    /// assigned before the first read.
    /// </summary>
    public Arrow GetArrowComponent
    {
        get
        {
            if (arrowComponent == null)
            {
                arrowComponent = arrow.GetComponent<Arrow>();
            }
            return arrowComponent;
        }
    }

	// Use this for initialization
	private void Start()
    {
		
	}

    public void ChangeTargetToExit()
    { 
        
        GetArrowComponent.target = exit.transform;
        exit.SetActive(true);
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag=="Player")
        {
            if(!hasShowTip)
            {
                hasShowTip = true;
            }
            arrow.SetActive(false);
            exit.SetActive(false);
            
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            arrow.SetActive(true);
        }
    }
}
