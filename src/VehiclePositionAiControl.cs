using System;
using UnityEngine;

/// <summary>
/// Drives the car by itself to a target point (the level-1 reverse intro), keeping its heading, and
/// calls back once it is within the condition distance.
/// </summary>
public class VehiclePositionAiControl : MonoBehaviour
{
    public float pointCondition = 0.5f;
    public float speed = 3;

    Transform target;
    float arriveDistance;
    Action onArrive;

    public void BeginMoveTargetPosition(Transform targetPoint, float condition, Action arrive)
    {
        target = targetPoint;
        arriveDistance = condition;
        onArrive = arrive;
    }

    void Update()
    {
        if (target == null)
        {
            return;
        }
        Vector3 goal = target.position;
        goal.y = transform.position.y;
        Vector3 offset = goal - transform.position;
        float step = speed * Time.deltaTime;
        if (offset.magnitude <= Mathf.Max(arriveDistance, step))
        {
            transform.position = goal;
            target = null;
            Action done = onArrive;
            onArrive = null;
            done();
            return;
        }
        transform.position = transform.position + offset * (step / offset.magnitude);
    }
}
