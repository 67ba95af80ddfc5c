using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its object through a list of points at a fixed speed and calls back
/// at the end; Skip jumps to the end at once.
/// </summary>
public class PathWalker : MonoBehaviour
{
    public float speed = 2;
    public bool walking;

    List<Transform> path;
    int pointIndex;
    Action onArrive;

    public void Walk(List<Transform> points, Action done)
    {
        path = points;
        pointIndex = 0;
        onArrive = done;
        walking = true;
    }

    public void Skip()
    {
        transform.position = path[path.Count - 1].position;
        Finish();
    }

    void Update()
    {
        if (!walking)
        {
            return;
        }
        Vector3 target = path[pointIndex].position;
        Vector3 offset = target - transform.position;
        float step = speed * Time.deltaTime;
        if (offset.magnitude <= step)
        {
            transform.position = target;
            pointIndex++;
            if (pointIndex >= path.Count)
            {
                Finish();
            }
            return;
        }
        transform.position = transform.position + offset * (step / offset.magnitude);
    }

    void Finish()
    {
        walking = false;
        onArrive();
    }
}
