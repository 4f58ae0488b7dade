/*
 * Destroys any object tagged stone that enters and counts it toward area's target.
 */
using UnityEngine;

public class StoneTarget : MonoBehaviour
{
    public GetStoneArea2 area;
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag=="stone")
        {
            Destroy(other.gameObject);
            area.Next();
        }
    }
}
