using UnityEngine;

/// <summary>
/// Drives its vehicle to a target point, forward or backward, and reports the arrival once.
/// </summary>
public class VehiclePositionAiControl : MonoBehaviour
{
    /// <summary>
    /// The distance at which a point counts as reached.
    /// </summary>
    public float pointCondition = 0.5f;
    public float speed = 3f;

    private Transform moveTarget;
    private float arriveDistance;
    private System.Action arrive;

    public void BeginMoveTargetPosition(Transform target, float pointCondition, System.Action onArrive)
    {
        moveTarget = target;
        arriveDistance = pointCondition;
        arrive = onArrive;
    }

    void Update()
    {
        if (moveTarget == null)
        {
            return;
        }
        Vector3 offset = moveTarget.position - transform.position;
        offset.y = 0;
        if (offset.magnitude <= arriveDistance)
        {
            moveTarget = null;
            arrive();
            return;
        }
        transform.position += offset.normalized * System.Math.Min(speed * Time.deltaTime, offset.magnitude);
    }
}
