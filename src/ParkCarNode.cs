/*
 * A mission step that drives a ParkArea. MissionInit hides the area, sets its park type from the
 * flags and passes keepTime as its completeTime. MissionStart shows it, and Update polls it and
 * completes the node once the area reports succeed while the node is active. MissionComplete hides
 * the area again, and GetExData registers the flags and keepTime for the base class.
 */
using UnityEngine;

public class ParkCarNode : MissionNode {


    public ParkArea parckAre;
    public string parkInfoBar;
    public bool eat = false;
    public bool package = false;
    public bool gas = false;
    public bool rest = false;
    public bool police = false;
    public bool hosiptal = false;
    public bool isOther = false;

    public float keepTime = 1;
    // Use this for initialization
    void Awake()
    {
        if (isOther)
        {
            // isOther only recolors the area's minimap point red.
            parckAre.GetComponent<MiniMapPoint>().uiColor = Color.red;
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(parkInfoBar, "parkInfoBar");
        RegisterValue(eat, "eat");
        RegisterValue(package, "package");
        RegisterValue(gas, "gas");
        RegisterValue(rest, "rest");
        RegisterValue(police, "police");
        RegisterValue(hosiptal, "hosiptal");
        RegisterValue(keepTime, "keepTime");
    }

    public override void MissionInit()
    {
        base.MissionInit();
        parckAre.gameObject.SetActive(false);
        // The flags are checked in order and each later true flag overwrites earlier ones, so eat
        // and gas both set gives GasInfo; with none set the area keeps its existing type.
        if (eat)
        {
            parckAre.parkType = ParkInfo.ParkType.EatInfo;
        }
        if (package)
        {
            parckAre.parkType = ParkInfo.ParkType.ParkingInfo;
        }
        if (gas)
        {
            parckAre.parkType = ParkInfo.ParkType.GasInfo;
        }
        if (rest)
        {
            parckAre.parkType = ParkInfo.ParkType.RestInfo;
        }
        if (police)
        {
            parckAre.parkType = ParkInfo.ParkType.PoliceInfo;
        }
        if (hosiptal)
        {
            parckAre.parkType = ParkInfo.ParkType.HospitalInfo;
        }
        // The area takes this as its completeTime.
        parckAre.completeTime = keepTime;
    }

    public override void MissionStart()
    {
        base.MissionStart();
        parckAre.gameObject.SetActive(true);
    }

    void Update()
    {
        // Polled each frame, because the area sets succeed itself.
        if (isActive && parckAre.succeed)
        {
            MissionComplete();
        }
    }

    public override void MissionComplete()
    {
        parckAre.gameObject.SetActive(false);
        base.MissionComplete();
    }
}
