/*
 * A notification step whose name is set to MissionComplete at init.
 */
using UnityEngine;

public class SuccessNode : NotificationNode {

    public override void MissionInit()
    {
        base.MissionInit();
        notificationName = "MissionComplete";
    }
}
