/*
 * Dances on start at a random point in the clip, so that several dancers stay out of step.
 * WalkToTarget switches the character to walking along given waypoints. Update then steers toward
 * the current point, moves forward, climbs on the last leg and deactivates the object after the
 * last point.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour {

    public string[] danceArray;

    public Transform[] walkPoints;
    public int nowPoint = 0;

    public bool walkToTarget = false;

	void Start () {
        PlayDance();
	}

    void PlayDance()
    {
        // Normalized start time is random in 0 to 0.9.
        GetComponent<Animator>().Play("dance", -1, Random.Range(0f, 0.9f));
    }

    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);

        // If already past the last point's local x, head for the second-to-last point; otherwise
        // snap to the first point and drop onto the ground below.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }
        else
        {
            transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
            
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit))
            {
                transform.position = hit.point;
            }
            
        }
        
    }

    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1.0f;
    }

    
    void Update()
    {
        if (walkToTarget)
        {
            // Faces the waypoint only to read its yaw, then restores the rotation, so the turn
            // target has no pitch.
            var temp = transform.rotation;
            transform.forward = walkPoints[nowPoint].position - transform.position;
            var eulerTemp = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = temp;

            // Turns at most 300 degrees per second.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(eulerTemp), 300 * Time.deltaTime);

            transform.Translate(0, 0, 1 * Time.deltaTime);


            if (nowPoint == walkPoints.Length - 1)
            {
                // On the last leg it also rises 0.5 units per second.
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }

            // Arrival uses horizontal distance only, within 0.3 units.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint += 1;
                if (nowPoint == walkPoints.Length - 1)
                {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }
                if (nowPoint == walkPoints.Length)
                {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
            }
        }

    }
}
