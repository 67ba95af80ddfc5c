using UnityEngine;

/// <summary>
/// The level's start node: the truck spawns at its position and rotation, and MissionStart puts the
/// truck there again (unless setPosition is off) and starts the chain.
/// </summary>
public class InitTrashmaterNode : MissionNode
{
    public bool setPosition = true;

    public Vector3 GetTargetPosition()
    {
        return transform.position;
    }

    public override void MissionStart()
    {
        base.MissionStart();
        if (setPosition)
        {
            Transform car = CarParkGameRule.single.userCar.transform;
            car.position = GetTargetPosition();
            car.rotation = transform.rotation;
        }
        MissionComplete();
    }
}
