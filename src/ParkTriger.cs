/*
 * Tracks the ParkCube transforms currently inside this trigger, adding each at most once. hitCount
 * is how many are inside, and target is the most recent entry still inside, or null when the list
 * is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParkTriger : MonoBehaviour {

    public List<Transform> triggerInList = new List<Transform>();
    public int hitCount
    {
        get {
            return triggerInList.Count;
        }
    }
    public Transform target
    {
        get
        {
            // The last entry is the latest one to enter, e.g. with two inside, index 1 is
            // returned.
            if (hitCount > 0)
            {
                return triggerInList[hitCount - 1];
            }
            return null;
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube" && !triggerInList.Contains(other.transform))
        {
            triggerInList.Add(other.transform);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube" && triggerInList.Contains(other.transform))
        {
            triggerInList.Remove(other.transform);
        }
    }
}
