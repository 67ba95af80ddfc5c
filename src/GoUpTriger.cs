/*
 * Test controls for getting into and out of a car. V fades and then runs DoRide, and C fades and
 * then runs DoUnRide; each passes the method name to FadeEffect.DoFade with this object. DoRide
 * enables the car's VehicleController before posting RideCar, and DoUnRide disables it before
 * posting UnRideCar; both notifications carry this trigger under "RideCar". Trigger enter and exit
 * set havePeople.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

using eeGames.Widget;

public class GoUpTriger : MonoBehaviour
{

    public GameObject car;
    /// <summary>
    /// Any collider entering sets this true and any leaving sets it false, with no count. With two
    /// colliders inside, one leaving clears it.
    /// </summary>
    public bool havePeople = false;

	void Start () 
    {
	    
	}
	

	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1f, gameObject, "DoRide", 0f);
            MasterAudio.PlaySound("Ride");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1f, gameObject, "DoUnRide", 0f);
            MasterAudio.PlaySound("Ride");
        }
	}

    void DoUnRide()
    {
        Hashtable note = new Hashtable();
        note.Add("RideCar", this);
         car.GetComponent<VehicleController>().isCanUse = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", note);
    }

    void DoRide()
    {
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable note = new Hashtable();
        note.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", note);
    }


    void OnTriggerEnter(Collider other)
    {
        havePeople = true;

    }


    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
