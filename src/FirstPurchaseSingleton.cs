using UnityEngine;

/// <summary>
/// The first-purchase flow's state: whether its reward was already given, and what to show after
/// its reward tip.
/// </summary>
public class FirstPurchaseSingleton : MonoBehaviour
{
    public static FirstPurchaseSingleton instance;

    public bool FirstPurchaseReward;
    public System.Action actionAfterFirstRewardTip;

    void Awake()
    {
        instance = this;
    }
}
