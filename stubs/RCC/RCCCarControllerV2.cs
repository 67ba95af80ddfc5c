// Stand-in for Realistic Car Controller v2's car controller: holds the control flag, speed and handling values; no vehicle physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float speed;
    public float maxspeed;
    public float steerAngle;
}
