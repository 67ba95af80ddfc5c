/*
 * Plain holder of RPM, KMH and Gear, which RCCUIDashboardDisplay shows in its labels.
 */
using UnityEngine;

public class RCCDashboardInputs : MonoBehaviour {

    public float RPM;
    public float KMH;
    public float Gear;
}
