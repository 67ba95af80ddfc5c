using UnityEngine;

public class RoadPoint : MonoBehaviour {

    public RoadPoint next;

	// Use this for initialization
	void Start () {
        // Removes itself at start, so it only acts in the first frame.
        Destroy(gameObject);
	}

    void LoadCar()
    { 
    
    }
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrawGizmos()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // On overlap with another point, takes over that point's successor and deletes it, merging
        // the two.
        if (next == null && other.GetComponent<RoadPoint>())
        {
            next = other.GetComponent<RoadPoint>().next;
            Destroy(other.gameObject);
        }
    }
}
