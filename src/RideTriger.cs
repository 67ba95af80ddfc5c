/*
 * A keyboard ride toggle. V fades and calls DoRide, and C fades and calls DoUnRide; each key also
 * plays the Ride sound. DoRide enables the car's VehicleController and posts RideCar. DoUnRide
 * disables it when present and posts UnRideCar. Both pass this trigger under the RideCar key, and
 * havePeople follows what enters and leaves the trigger.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class RideTriger : MonoBehaviour {

    public GameObject car;

    public bool havePeople;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, gameObject, "DoRide", 0);
            MasterAudio.PlaySound("Ride");
        }

        if (Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide", 0);
            MasterAudio.PlaySound("Ride");
        }
	}

    void DoUnRide()
    {
        Hashtable table = new Hashtable();
        table.Add("RideCar", this);
        // Checked first because the car may lack a VehicleController here.
        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = false;
        }
        
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", table);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable table = new Hashtable();
        table.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", table);
    }

    void OnTriggerEnter(Collider other)
    {

        // Any collider sets the flag, whatever its name or layer.
        havePeople = true;
        
    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
