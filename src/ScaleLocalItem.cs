/*
 * A JointItem whose value is applied as itemRoot's local scale. FreshItem sets the value to the
 * distance from itemRoot to a target transform divided by unitLength. CaculateUnitLength derives
 * unitLength as that distance divided by the current value. AutoFindTarget looks for an object
 * named after this one plus "Target", first among its children and then among its siblings.
 */
using UnityEngine;

using JointItems;
public class ScaleLocalItem : JointItem {
    public Transform targetConnect;
    public Vector3 targetPointLocalPosition;

    public float unitLength = 1;

    public override void Reset() {
        base.Reset();
        AutoFindTarget();
    }

    [ContextMenu("AutoFindTarget")]
    void AutoFindTarget() {
        // FindChild only searches direct children; for example, "Arm" looks for "ArmTarget".
        targetConnect = transform.FindChild(gameObject.name + "Target");
        if (targetConnect==null&&transform.parent!=null) {
           targetConnect = transform.parent.FindChild(gameObject.name + "Target");
        }
    }

    [ContextMenu("FreshItem")]
	public override void FreshItem () {
        // A current value of 0 is replaced by 1 before the distance is measured in itemRoot's
        // space.
        if (GetCurrentValue() == 0) {
            SetCurrentValue(1);
        }

        float distance = GetDistance();
        // For example, a distance of 3 with a unitLength of 1.5 gives a value of 2.
        SetCurrentValue(distance / unitLength);
    }

    float GetDistance() {
        float distance = 0;
        targetPointLocalPosition = itemRoot.InverseTransformPoint(targetConnect.position);
        LocalScalePositionToNormalScale(ref targetPointLocalPosition);
        
        distance = targetPointLocalPosition.magnitude;
        return distance;
    }

    public override void Init() {
        // The value is seeded before the base init, unlike in MoveLocalItem.
        actionCurrentValue = itemRoot.localScale;
        base.Init();
    }

    public override void SetCurrentValue(float value) {
        base.SetCurrentValue(value);
        itemRoot.localScale = actionCurrentValue;
        FreshConnectedItem();
    }

    [ContextMenu("CaculateUnitLength")]
    public void CaculateUnitLength() {
        actionCurrentValue = transform.localScale;
        // The division is skipped when the value is 0. Otherwise, a distance of 4 with a value of
        // 2 gives a unitLength of 2.
        if (Mathf.Abs(GetCurrentValue()) > float.Epsilon) {
            unitLength = GetDistance() / GetCurrentValue();
        }
    }
}
