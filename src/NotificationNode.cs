/*
 * Posts notificationName when it starts, then completes immediately.
 */
using UnityEngine;

public class NotificationNode : MissionNode {

    public string notificationName;

    public override void MissionStart()
    {
        base.MissionStart();
        NotificationCenter.DefaultCenter.PostNotification(this, notificationName);
        MissionComplete();
    }
}
