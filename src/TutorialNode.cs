/*
 * A mission step that shows an in-game tutorial for target after delayTime and completes when
 * ShowTutorial calls MissionComplete. It completes at once when showing every time is off and the
 * tutorial trigger check fails. With requireStaticState it waits in Update until the trashmaster
 * leaves its action state. hasStartTutorial keeps the tutorial from starting more than once.
 */
using UnityEngine;
using DG.Tweening;

public class TutorialNode : MissionNode {
    public InGameTutorial.TutorialTarget target;
    public bool requireStaticState;
   
    public bool allShowTutorialEveryTime = true;
    public float delayTime = 1.0f;
    private bool hasStartTutorial;

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(delayTime, "delayTime");
    }
    public override void MissionStart()
    {
        base.MissionStart();
        if (!allShowTutorialEveryTime && !InGameTutorial.CheckTutorialTrigger(target))
        {
            MissionComplete();
            return;
        }
        if (!requireStaticState)
            StartTutorial();
    }

   

    void StartTutorial()
    {
        hasStartTutorial = true;
        DOVirtual.DelayedCall(delayTime, () =>
        {
            InGameTutorial.ShowTutorial(target, MissionComplete);
        }, true).SetUpdate(false);
    }

    void Update()
    {
        if (isActive && requireStaticState && !hasStartTutorial)
        {
            if (!CarParkGameRule.single.trashmasterAnimator.trashmaster.inActionState)
                StartTutorial();
        }
    }

}
