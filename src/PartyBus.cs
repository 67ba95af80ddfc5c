/*
 * Applies a car's saved look and stats from a GDECarData record to materials and a car controller.
 * carData fetches the record by CarName, from the garage when one is found or otherwise from the
 * game data store, and keeps it in _cardata. FreashPartyBusSurface loads body, wheel and
 * trashmaster textures from Resources by the current paint and wheel resource names and skips a
 * load when the texture with that name is already set. It then sets max speed and steer angle from
 * the car's level. Start runs it once and registers for the FreashPartyBusSurface notification.
 */
using UnityEngine;
using GameDataEditor;


public class PartyBus : MonoBehaviour {

    public  Material         body;
    public  Texture          bodyTexture;
    public  Material         wheel;
    public  Texture          wheelTexture;
    public RCCCarControllerV2 car;
    public  GDECarData         _cardata;
    public Material trashmasterMaterial;
    public Texture masterTexture;
    public GDETrashmasterData trashmasterData;
    public PartyBus carPartyBus;
    public Garage garage;
    public string CarName = "car1";
    public float fstiffness = 3;
    public string trashmasterName = "trashmaster1";
    /// <summary>
    /// Resource path pattern; a resource name of red becomes CarTex/red.
    /// </summary>
    private static string texResourcePath = "CarTex/{0}";
    private static string texPropertyName = "_MainTex";
    public GDECarData carData
    {
        get
        {
            // Falls back to the Garage singleton when none was assigned.
            if (garage == null)
            {
                garage = Garage.single;
            }
            // Only looks up while the record is empty and a name is set, so later reads reuse
            // _cardata.
            if (Main.IsNullOrEmpty(_cardata) && !string.IsNullOrEmpty(CarName))
            {
                if (garage != null)
                {

                    _cardata = garage.GetCarData(CarName);
                }
                else
                {
                    // Without a garage, the store is searched only when both body and wheel
                    // materials are assigned; otherwise _cardata stays empty.
                    if (body != null && wheel != null)
                    {
                        Main.Sington().GetGameDate().TryGetCustom<string, object, GDECarData>(CarName, out _cardata);
                    }
                }

            }
            Debug.Log("Get Car Data  " + (Main.IsNullOrEmpty(_cardata) ? " null" : (_cardata.Key + " trashmaster :" + (Main.IsNullOrEmpty(_cardata.current_master) ? " null" : _cardata.current_master.Key))), gameObject);
            return _cardata;
        }
    }
    void Start()
    {
        FreashPartyBusSurface();
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
    }


    public void FreashPartyBusSurface()
    {
        if (carData != null)
        {

            if (body != null)
            {
                // Texture names are compared to the paint resource name, so a repaint reloads and
                // an unchanged paint skips Resources.Load.
                if (bodyTexture == null || bodyTexture.name != _cardata.nowpaint.resouce)
                {
                    bodyTexture = Resources.Load(string.Format(texResourcePath ,_cardata.nowpaint.resouce)) as Texture;
                    body.SetTexture(texPropertyName, bodyTexture);
                }
            }
            if (wheel != null)
            {
                if (wheelTexture == null || wheelTexture.name != _cardata.nowwheel.resouce)
                {
                    wheelTexture = Resources.Load(string.Format(texResourcePath , _cardata.nowwheel.resouce)) as Texture;
                    wheel.SetTexture(texPropertyName, wheelTexture);
                }
            }
            // trashmasterData is taken only when this bus's trashmasterName equals the car's
            // current master key.
            if (!Main.IsNullOrEmpty(_cardata.current_master) && trashmasterName == _cardata.current_master.Key)
            {
                trashmasterData = _cardata.current_master;
            }
        }

        // An object that has a trashmasterName but no car record takes the garage's current car,
        // or, with no garage, the record of a PartyBus found above its parent.
        if (!string.IsNullOrEmpty(trashmasterName) && Main.IsNullOrEmpty(_cardata))
        {
            if (garage != null)
            {
                _cardata = garage.GetNowCar();
            }
            else
            {
                carPartyBus = this.transform.parent.GetComponentInParent<PartyBus>();
               _cardata = carPartyBus.carData;

            }
            if (!Main.IsNullOrEmpty(_cardata.current_master) && trashmasterName == _cardata.current_master.Key)
            {
                trashmasterData = _cardata.current_master;
            }
        }
        if (trashmasterMaterial != null && !string.IsNullOrEmpty(trashmasterName))
        {
            // The trashmaster texture is named after the paint plus _t, e.g. red_t; the record is
            // fetched again by CarName before loading.
            if (masterTexture == null || masterTexture.name != _cardata.nowpaint.resouce + "_t")
            {

                if (garage != null)
                {
                    _cardata = garage.GetCarData(CarName);
                }
                else
                {
                    Main.Sington().GetGameDate().TryGetCustom<string, object, GDECarData>(CarName, out _cardata);
                }
                masterTexture = Resources.Load(string.Format(texResourcePath, _cardata.nowpaint.resouce+"_t")) as Texture;
                trashmasterMaterial.SetTexture(texPropertyName, masterTexture);
            }
        }
        if (car)
        {
            // Stats grow linearly with level: speed 100, addspeed 10 at level 3 gives 100 + 2 * 10
            // = 120, and level 1 uses the base values.
            float speed = _cardata.speed + (_cardata.nowLevel - 1) * _cardata.addspeed;
            float steerangle = _cardata.handle + (_cardata.nowLevel - 1) * _cardata.addhandle;

            car.maxspeed = speed;
            car.steerAngle = steerangle;
        }

    }
}
