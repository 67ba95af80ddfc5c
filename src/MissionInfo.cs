using UnityEngine;
using GameDataEditor;

/// <summary>
/// The truck's load and capacity and the trash delivered to the mission. A change is recorded at
/// once (CheckWin uses the delivered trash) and the load moves to it over the given duration from
/// the next frame on, so a caller can read the old load right after changing it.
/// </summary>
public class MissionInfo : MonoBehaviour
{
    public float trashmasterCurrentTrashWeightValue;
    public float trashmasterFullCapacityValue;

    float trashTarget;
    float trashSpeed;
    float missionTarget;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");
    }

    // Free mode's first level (CarParkGameRule.CreateFreeModeLevel) gets no other Init.
    void Start()
    {
        Init();
    }

    public void RecivedTrashmaster(NotificationCenter.Notification note)
    {
        ((TrashmasterBehaviourControl)note.sender).currentMissionInfo = this;
    }

    public void Init()
    {
        GDETrashmasterData master = Main.Sington().GetNowCarData().current_master;
        trashmasterFullCapacityValue = master.fullCapacity + master.capacityLevel * master.addCapacity;
        trashmasterCurrentTrashWeightValue = trashTarget = missionTarget = 0;
    }

    public bool CheckWin()
    {
        return missionTarget + 0.001f >= CarParkGameRule.single.levelTrashcanCreator.TrashExitWeight;
    }

    public void SetTrashCurrentWeightChange(float delta, float duration)
    {
        trashTarget += delta;
        trashSpeed = duration > 0 ? Mathf.Abs(trashTarget - trashmasterCurrentTrashWeightValue) / duration : float.MaxValue;
    }

    public void SetMissionCurrentWeightChange(float delta, float duration)
    {
        missionTarget += delta;
    }

    void Update()
    {
        float step = trashSpeed * Time.unscaledDeltaTime;
        if (Mathf.Abs(trashTarget - trashmasterCurrentTrashWeightValue) <= step)
        {
            trashmasterCurrentTrashWeightValue = trashTarget;
            return;
        }
        trashmasterCurrentTrashWeightValue += trashTarget > trashmasterCurrentTrashWeightValue ? step : -step;
    }
}
