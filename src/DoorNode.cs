/*
 * A mission step that plays a door tween and sound. MissionInit hides the view and turns the
 * trigger colliders off. With no trigger colliders, MissionStart opens the door at once; otherwise
 * it turns them on and waits for a matching collider to enter. ShowDoorTween shows the doorName
 * tween when isOpen and hides it otherwise, then completes the node if it is active, which turns
 * the view and colliders off again.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class DoorNode : MissionNode {

    public GameObject view;

    public Collider[] triggerColliders;

    public string specialKeyWord;

    public LayerMask triggerLayers;

    public bool isOpen = true;

    public string doorName = "Door";

    public string doorSoundName = "Door_Open";

    public override void MissionInit()
    {
        base.MissionInit();
        ToggleCollider(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();
        // An empty triggerColliders array means the door has nothing to wait for.
        if (triggerColliders.Length == 0)
        {
             ShowDoorTween();
        }
        else
        {
            ToggleCollider(true);
        }
    }

    public void ToggleCollider(bool flag)
    {
        if (view != null)
        {
            view.SetActive(flag);
        }
        for (int i = 0; i < triggerColliders.Length; i++)
        {
            triggerColliders[i].enabled = flag;
        }
    }

    [ContextMenu("ShowDoorTween")]
    void ShowDoorTween()
    {
        if (isOpen)
        {
            eeGames.Widget.UITween.ShowTween(doorName);
        }
        else 
        {
            eeGames.Widget.UITween.HideTween(doorName);
        }
        if (!string.IsNullOrEmpty(doorSoundName))
        {
            MasterAudio.PlaySound(doorSoundName);
        }
        if (isActive)
        {
            MissionComplete();
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (CheckTriggerCondition(other))
        {
            ShowDoorTween();
        }
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
        ToggleCollider(false);
    }

    bool CheckTriggerCondition(Collider other)
    {
        bool result = false;
        // An empty specialKeyWord accepts any name; otherwise the entering object's name must
        // contain it, and its layer must also pass the mask.
        if (string.IsNullOrEmpty(specialKeyWord) || other.gameObject.name.Contains(specialKeyWord))
        {
            // Layer 8 gives bit 1 << 8 = 256, so triggerLayers must include that bit.
            if(((1 << other.gameObject.layer) & triggerLayers.value) != 0)
            {
                result = true;
            }
        }
        return result;
    }
}
