using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The worker on the truck: for a collect it walks from home to the bin, to the arm switch, then
/// back along the disconnect, backward and reset paths (points on the truck); each walk calls its
/// callback when done. ResetInit puts it home at once.
/// </summary>
public class TrashcanWorker : MonoBehaviour
{
    public TrashmasterBehaviourControl trashmaster;
    public PathWalker splineWalker;
    public List<Transform> connectPath = new List<Transform>();
    public List<Transform> arcShapePath = new List<Transform>();
    public List<Transform> disConnectTrashcanPath = new List<Transform>();
    public List<Transform> backwardTrashcanPath = new List<Transform>();
    public List<Transform> resetTrashcanPath = new List<Transform>();

    Vector3 homePosition;
    Quaternion homeRotation;

    void Awake()
    {
        homePosition = transform.localPosition;
        homeRotation = transform.localRotation;
    }

    public void Init(TrashcanControl target)
    {
    }

    public void WalkToConnectPoint(Action done)
    {
        splineWalker.Walk(connectPath, done);
    }

    public void WalkToArcShapePoint(Action done)
    {
        splineWalker.Walk(arcShapePath, done);
    }

    public void WalkToDisConnectTrashcanPath(Action done)
    {
        splineWalker.Walk(disConnectTrashcanPath, done);
    }

    public void WalkToBackwardTrashcanPath(Action done)
    {
        splineWalker.Walk(backwardTrashcanPath, done);
    }

    public void WalkToResetTrashcanPath(Action done)
    {
        splineWalker.Walk(resetTrashcanPath, done);
    }

    /// <summary>
    /// True when the worker is not at home (for example after a skip).
    /// </summary>
    public bool NeedFlashBlackToResetInit()
    {
        return (transform.localPosition - homePosition).magnitude > 0.01f;
    }

    public void ResetInit()
    {
        splineWalker.walking = false;
        transform.localPosition = homePosition;
        transform.localRotation = homeRotation;
    }
}
