using UnityEngine;

/// <summary>
/// The load in a dump pit. value is its height; FreshValue shows the load at that value.
/// </summary>
public class PitArea : MonoBehaviour
{
    public float value = 1f;
    public Transform load;

    public void FreshValue()
    {
        load.localScale = new Vector3(load.localScale.x, value, load.localScale.z);
    }
}
