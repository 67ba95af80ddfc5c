using UnityEngine;
using GameDataEditor;

/// <summary>
/// The truck's load and capacity and the trash delivered to the mission. A change is recorded at
/// once (CheckWin uses it) and the two weight values move to it over the given duration from the
/// next frame on, so a caller can read the old load right after changing it.
/// </summary>
public class MissionInfo : MonoBehaviour
{
    public float trashmasterCurrentTrashWeightValue;
    public float trashmasterFullCapacityValue;
    public float missionCurrentWeightValue;

    float trashTarget;
    float trashSpeed;
    float missionTarget;
    float missionSpeed;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "RecivedTrashmaster");
    }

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
        trashmasterCurrentTrashWeightValue = trashTarget = 0;
        missionCurrentWeightValue = missionTarget = 0;
    }

    public bool CheckWin()
    {
        return missionTarget + 0.001f >= CarParkGameRule.single.levelTrashcanCreator.TrashExitWeight;
    }

    public void SetTrashCurrentWeightChange(float delta, float duration)
    {
        trashTarget += delta;
        trashSpeed = GetSpeed(trashTarget - trashmasterCurrentTrashWeightValue, duration);
    }

    public void SetMissionCurrentWeightChange(float delta, float duration)
    {
        missionTarget += delta;
        missionSpeed = GetSpeed(missionTarget - missionCurrentWeightValue, duration);
    }

    static float GetSpeed(float distance, float duration)
    {
        return duration > 0 ? Mathf.Abs(distance) / duration : float.MaxValue;
    }

    void Update()
    {
        trashmasterCurrentTrashWeightValue = Step(trashmasterCurrentTrashWeightValue, trashTarget, trashSpeed);
        missionCurrentWeightValue = Step(missionCurrentWeightValue, missionTarget, missionSpeed);
    }

    static float Step(float value, float target, float speed)
    {
        float step = speed * Time.unscaledDeltaTime;
        if (Mathf.Abs(target - value) <= step)
        {
            return target;
        }
        return value + (target > value ? step : -step);
    }
}
