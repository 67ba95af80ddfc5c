/*
 * Draws the zone as a colored gizmo cube at the object's position and scale; ParkCube entering or
 * leaving the trigger calls CarParkGameRule.single.CarDead2.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {

    public Color color;

    void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawCube(transform.position, transform.localScale);
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.CarDead2();
        }
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.CarDead2();
        }
    }
}
