/*
 * Holds the shared parking-point settings: the two StopCube sensors, the stop time and lateral
 * offset that subclasses test against, and a cached transform.
 */
using UnityEngine;

// Don't use this class directly
public class ParkingPointBase : MonoBehaviour
{

    public bool isActive;
    public bool isShowCube;

    public float stopTime = 0.3f;
    public float offset_x = 0.4f;
    public StopCube cube01;
    public StopCube cube02;

    [HideInInspector]
    public Transform mTransform;

    /// <summary>
    /// Awake and Start are public so that subclasses which declare their own Awake or Start can
    /// still run them through base.
    /// </summary>
    public void Awake()
    {
        this.mTransform = this.transform;
    }

    public void Start()
    {
        // Only the renderers are switched off. The colliders stay, so the StopCube triggers still
        // count time.
        if (this.isShowCube == false)
        {
            this.cube01.GetComponent<MeshRenderer>().enabled = false;
            this.cube02.GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
