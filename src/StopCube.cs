/*
 * Measures how long objects tagged TriggerPatking stay inside this trigger, and keeps the
 * rigidbody object that last entered.
 */
using UnityEngine;

public class StopCube : MonoBehaviour
{

    [HideInInspector]
    public float time;
    public GameObject hitObject;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    const string TRIGGER_TAG = "TriggerPatking";

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == TRIGGER_TAG)
        {
            // Using the attached rigidbody's object means a child collider reports the vehicle
            // root that carries the rigidbody.
            hitObject = other.attachedRigidbody.gameObject;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.tag == TRIGGER_TAG)
        {
            // fixedDeltaTime is added on each stay callback, which comes once per physics step, so
            // time comes out in seconds.
            this.time += Time.fixedDeltaTime;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == TRIGGER_TAG)
        {
            // Any tagged collider that leaves resets the count, even if another tagged collider is
            // still inside.
            this.time = 0f;
        }
    }
}
