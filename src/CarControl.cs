using UnityEngine;

/// <summary>
/// The car under the player. The player drives it only while canControl is set.
/// </summary>
public class CarControl : MonoBehaviour
{
    public bool canControl = true;
}
