/*
 * A mission waypoint whose view stays hidden until MissionStart and completes when ParkCube enters
 * its trigger while active. With isOther set, Awake tints the minimap point and renderer red, and
 * GetExData also registers isOther.
 */
using UnityEngine;

public class GuidePointNode : MissionNode {

    public GameObject view;
    public bool isOther = false;

    void Awake()
    {
        if (isOther)
        {
            view.GetComponent<MiniMapPoint>().uiColor = Color.red;
            view.GetComponent<Renderer>().material.SetColor("_Color", Color.red);
        }
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(isOther, "isOther");
    }

    public override void MissionInit()
    {
        base.MissionInit();
        view.SetActive(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();
        view.SetActive(true);
    }

    public override void MissionComplete()
    {
        view.SetActive(false);
        base.MissionComplete();
    }
    

    void OnTriggerEnter(Collider other)
    {
        if (isActive && other.gameObject.name == "ParkCube")
        {
            MissionComplete();
        }
    }
}
