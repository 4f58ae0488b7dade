/*
 * Parking point that only runs the base Start setup and adds no checks of its own.
 */
using UnityEngine;

public class ParkingPoint : ParkingPointBase
{
    private void Start()
    {
        base.Start();
    }

    private void Update()
    {
    }
}
