/*
 * A JointItem whose value is applied as itemRoot's local position. Init seeds the value from the
 * current position after the base init, and each value change writes the position and refreshes
 * connected items.
 */
using UnityEngine;

using JointItems;
public class MoveLocalItem : JointItem {
    public override void Init() {
        base.Init();
        actionCurrentValue = itemRoot.localPosition;
    }

    /// <summary>
    /// 设置物体动作的实际数值和使用的动作值
    /// </summary>
    /// <param name="value"></param>
    public override void SetCurrentValue(float value) {
        base.SetCurrentValue(value);
        itemRoot.localPosition = actionCurrentValue;
        FreshConnectedItem();
    }
}
