using UnityEngine;

/// <summary>
/// An item button of the first-purchase panels; isOutletPanel marks those of the outlet panel.
/// </summary>
public class FirstPurchaseItem : MonoBehaviour
{
    public bool isOutletPanel;
}
