using UnityEngine;

/// <summary>
/// A free-mode cash pickup: the first time the truck ("ParkCube") enters it, it posts "GetCash" and
/// goes back to its FreeModeRandomPoint pool (which sets doOnce again).
/// </summary>
public class GuideNodeReward : MonoBehaviour
{
    public bool doOnce = true;

    void OnTriggerEnter(Collider other)
    {
        if (!doOnce || other.gameObject.name != "ParkCube")
        {
            return;
        }
        doOnce = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "GetCash");
        GetComponentInParent<FreeModeRandomPoint>().removePoint(gameObject);
    }
}
