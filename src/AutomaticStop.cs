/*
 * When the car now under control enters this trigger, it glides the car over two seconds to
 * StopPosition at the car's own height, turns it to StopPosition's facing, zeroes its velocity and
 * removes control.
 */
using UnityEngine;
using DG.Tweening;

public class AutomaticStop : MonoBehaviour
{
    public Transform StopPosition;
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.root.gameObject.name == CarParkGameRule.single.nowcar.name)
        {
            Vector3 stopPos = StopPosition.position;
            stopPos.y = other.transform.root.position.y;            //直接DoMove在其他函数中，松手小车会跳到带父物体位置

            if(CarParkGameRule.single.nowcar.name.Contains("Truck") && base.transform.parent.parent.name.Contains("ParkingPoint"))
            {
                CarParkGameRule.single.nowcar.GetComponent<PartyBus>().m_GoodTriger.GetComponent<GoodTriger>().HuiLai();
            }

            // SetUpdate(true) runs the tween on unscaled time, so it still completes while
            // Time.timeScale is zero.
            other.transform.root.DOMove(stopPos, 2f).SetUpdate(true);          
            other.transform.root.forward = StopPosition.forward;
            other.transform.root.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

            CarParkGameRule.single.nowcar.canControl = false;
        }

    }
}
