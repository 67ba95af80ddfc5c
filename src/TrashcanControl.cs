using System;
using UnityEngine;

/// <summary>
/// A bin. When the truck ("ParkCube") enters its trigger, it becomes the truck's target and asks for
/// a collect ("CollectTrash"), or, when the truck has no room for it, posts
/// "NotEnoughSpaceToColloceNextTrashcan"; when the truck leaves, "HideCollectTrashButton". The truck
/// hooks it (ConnectTrashcan), empties it (HasClear) and puts it back (DisconnectTrashcan).
/// </summary>
public class TrashcanControl : MonoBehaviour
{
    public Transform trashcanTriggerTransform;
    public GameObject currentTrash;
    public float trashWeight = 10;
    public bool HasClear;

    Transform homeParent;
    Vector3 homePosition;
    Quaternion homeRotation;

    void Awake()
    {
        homeParent = transform.parent;
        homePosition = transform.localPosition;
        homeRotation = transform.localRotation;
    }

    public void SetTrashParent(Transform parent)
    {
        transform.parent = parent;
    }

    public void ConnectTrashcan(Transform hookParent, Action done)
    {
        transform.parent = hookParent;
        done();
    }

    public void DisconnectTrashcan(Action done)
    {
        transform.parent = homeParent;
        transform.localPosition = homePosition;
        transform.localRotation = homeRotation;
        done();
    }

    void OnTriggerEnter(Collider other)
    {
        TrashmasterBehaviourControl truck = CarParkGameRule.single.trashmaster;
        if (HasClear || other.gameObject.name != "ParkCube" || truck.inActionState)
        {
            return;
        }
        MissionInfo info = truck.currentMissionInfo;
        if (info.trashmasterFullCapacityValue - info.trashmasterCurrentTrashWeightValue < trashWeight)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "NotEnoughSpaceToColloceNextTrashcan");
            return;
        }
        truck.currentTargetTrashcan = this;
        NotificationCenter.DefaultCenter.PostNotification(this, "CollectTrash");
    }

    void OnTriggerExit(Collider other)
    {
        TrashmasterBehaviourControl truck = CarParkGameRule.single.trashmaster;
        if (other.gameObject.name == "ParkCube" && truck.currentTargetTrashcan == this && !truck.inActionState)
        {
            truck.currentTargetTrashcan = null;
            NotificationCenter.DefaultCenter.PostNotification(this, "HideCollectTrashButton");
        }
    }
}
