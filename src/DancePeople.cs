/*
 * Starts the dancer at a random yaw and plays "dance" from a random point in its clip.
 * WalkToTarget switches to walking along the given points. Update then turns toward the current
 * point at up to 300° per second and moves forward 1 unit per second. It advances once within 0.3
 * units horizontally and switches to "UphillWalk" for the final point. On that final stretch it
 * also rises 0.5 units per second, and it deactivates after reaching the end.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{

    public string[] danceArray;
    public Transform[] walkPoints;
    public int nowPoint;
    public bool walkToTarget = false;

    // Use this for initialization
    void Start()
    {
        transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        PlayDance();
    }

    void PlayDance()
    {
        this.GetComponent<Animator>().Play("dance", -1, Random.Range(0f, 0.9f));
    }

    public void WalkToTarget(Transform[] points)
    {
        this.walkPoints = points;
        this.walkToTarget = true;
        this.GetComponent<Animator>().CrossFade("IdleWalk",0.1f);

        // If the dancer is already on the positive local-x side of the last point, walking starts
        // at the second-to-last point; otherwise it moves to the first point and is dropped onto
        // the ground below by a raycast.
        if (walkPoints[walkPoints.Length-1].InverseTransformPoint(transform.position).x>0)
        {
            this.nowPoint = walkPoints.Length - 2;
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
        this.GetComponent<Animator>().speed = 1;
    }

    void Update()
    {
        if (walkToTarget)
        {
            Quaternion lastRotation = transform.rotation;

            // Temporarily faces the target to read its yaw, keeps only that y angle and restores
            // the old rotation, so that RotateTowards can limit the turn rate.
            transform.forward = walkPoints[nowPoint].position - transform.position;

            Vector3 lastRotatoinToDirection = new Vector3(0, transform.eulerAngles.y, 0);

            transform.rotation = lastRotation;

            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(lastRotatoinToDirection), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1 * Time.deltaTime);
            if (nowPoint==walkPoints.Length-1)
            {
                transform.Translate(0, 0.5f * Time.deltaTime, 0);
            }

            // Distance ignores height, so uneven ground or the uphill rise does not stop arrival.
            if (Vector2.Distance(new Vector2(transform.position.x,transform.position.z),new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;
                if (nowPoint == walkPoints.Length - 1)
                {
                    this.GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }
                if (nowPoint == walkPoints.Length)
                {
                    this.walkToTarget = false;
                    this.gameObject.SetActive(false);

                }
            }
        }
    }
}
