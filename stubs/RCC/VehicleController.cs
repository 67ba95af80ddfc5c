// Stand-in for the vehicle asset's VehicleController: holds whether the vehicle can be used.
using UnityEngine;

public class VehicleController : MonoBehaviour
{
    public bool isCanUse = true;
}
