/*
 * Detects a completed parking manoeuvre from trigger hit counts. While the center trigger is hit,
 * none of the four side triggers is hit, horizontal speed is below 0.1 and the angle check passes,
 * time accumulates and drives a progress bar. Reaching completeTime marks success, hides the area
 * display for five seconds, removes the bar, sends ParkOK and posts the completion notice. Leaving
 * the conditions after progress posts the fail notice and resets the timer. After success the area
 * stays done until every trigger is empty again.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour
{
    public ParkTriger[] Sides;
    public ParkTriger center;
    public GameObject parkareashow;
    public float angle;
    public float time;
    public float progress;
    public bool succeed;

    public bool supportInverseParking = true;

    public bool hasShowWarning;

    public bool clearTrashParkArea;

    private float targetSpeed;

    public GameObject parkinfo;

    public float completeTime = 2;

    public ParkInfo.ParkType parkType;

    public ParkInfo bar;

    public TrashmasterBehaviourControl trashmasterTarget;

    public string ParkCompleteSendMessge = "ParkComplete";
    public string ParkFailSendMessage = "ParkFail";

    void Awake()
    {
        // The vehicle that is notified becomes the target; if none arrives, Update falls back to
        // the game rule's trashmaster.
        NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");
    }

    public void RecivedTrashmaster(NotificationCenter.Notification note)
    {
        trashmasterTarget = (TrashmasterBehaviourControl)note.sender;
    }


    void Start()
    {

    }

    void Update()
    {
        if (succeed)
        {
            bool leave = true;

            // Success is cleared only when all triggers are empty, so the vehicle has to leave and
            // re-enter to park again.
            for (int i = 0; i < Sides.Length; i++)
            {
                if (Sides[i].hitCount > 0)
                {
                    leave = false;
                }
            }
            if (center.hitCount > 0)
            {
                leave = false;
            }

            if (leave)
            {
                succeed = false;
            }
            return;
        }


        if (center.hitCount > 0 && !succeed)
        {
            Vector3 v = center.target.root.GetComponent<Rigidbody>().velocity;


            // With inverse parking allowed the angle is forced to zero, so facing either way
            // passes the check below 90 degrees.
            if (!supportInverseParking)
                angle = Vector3.Angle(center.target.forward, transform.forward);
            else
                angle = 0;

            // Vertical speed is dropped so falling or bouncing does not count as moving.
            v.y = 0;

            targetSpeed = v.magnitude;

            // Indexes 0 to 3 are read directly, so Sides needs at least four triggers.
            if (Sides[0].hitCount == 0 && Sides[1].hitCount == 0 && Sides[2].hitCount == 0 && Sides[3].hitCount == 0 && center.hitCount > 0 && targetSpeed < 0.1f && angle < 90)
            {
                if (!trashmasterTarget)
                    trashmasterTarget = CarParkGameRule.single.trashmaster;

                // In a trash clearing area, the timer only runs while the vehicle carries some
                // trash.
                if (!clearTrashParkArea || trashmasterTarget.currentMissionInfo.trashmasterCurrentTrashWeightValue > 0)
                {
                    if (!bar)
                    {
                        if (parkinfo == null)
                        {
                            parkinfo = (GameObject)Resources.Load("ParkInfo");
                        }
                        bar = GameObject.Instantiate(parkinfo).GetComponent<ParkInfo>();
                    }


                    time += Time.deltaTime;
                    if (time >= completeTime)
                    {
                        parkareashow.SetActive(false);
                        this.Invoke("ResetShow", 5f);
                        // Capped so progress stays at exactly 1.
                        time = completeTime;
                        succeed = true;
                        if (bar)
                        {
                            Destroy(bar.gameObject);
                        }
                        base.gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);

                        if (!string.IsNullOrEmpty(ParkCompleteSendMessge))
                            NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
                    }
                    bar.SetBar(progress);

                    if (bar.targetParkType != parkType)
                    {
                        bar.SetType(parkType);
                    }
                }
            }
            else
            {
                // The fail notice is only posted if some parking time had already built up.
                if (time > 0 && !string.IsNullOrEmpty(ParkFailSendMessage))
                {
                    NotificationCenter.DefaultCenter.PostNotification(this, ParkFailSendMessage);
                }

                time = 0;
                if (hasShowWarning)
                {
                    hasShowWarning = false;
                }

            }

            // Progress is the fraction of completeTime spent parked, e.g. 1 second of 2 gives 0.5.
            progress = time / completeTime;
        }
        else
        {
            if (bar)
            {
                bar.Hide();
            }
        }
    }

    void ResetShow()
    {
        parkareashow.SetActive(true);
    }
}
