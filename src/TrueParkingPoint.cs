/*
 * Starts the transmission once the car is parked correctly. While isActive is set, both stop cubes
 * must each have held a TriggerPatking object for longer than stopTime. The point must also lie
 * within offset_x sideways of the car, and its heading must be within 20° of the object that last
 * entered cube02.
 */
using UnityEngine;

public class TrueParkingPoint : ParkingPointBase
{
    private void Awake()
    {
        base.Awake();
    }

    private void Start()
    {
        base.Start();
    }

    private void Update()
    {
        if (isActive)
        {
            if ((cube01.time > stopTime) && (cube02.time > stopTime))
            {
                // InverseTransformPoint puts the point in the car's local space, where x is the
                // sideways gap. Example: 0.3 passes against 0.4.
                if (Mathf.Abs(CarParkGameRule.single.userCar.transform.InverseTransformPoint(mTransform.position).x) < offset_x)
                {
                    // Yaw angles run from 0 to 360, so a gap above 340 means the headings are
                    // close across the wrap. Example: 350 against 5 gives 345, which passes.
                    float _angle = Mathf.Abs(mTransform.eulerAngles.y - cube02.hitObject.transform.eulerAngles.y);
                    if ((_angle < 20) || (_angle > 340))
                    {
                        // Cleared before the call so the transmission is started only once.
                        isActive = false;

                        TransmissionControl.GetInstance().StartTransmit();
                    }
                }
            }
        }
    }
}
