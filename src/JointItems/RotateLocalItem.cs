/*
 * A JointItem that rotates itemRoot by its action value, applied as Euler angles. Init reads the
 * current local angle on the chosen axis and shifts it by a full turn when that lands closer to
 * the limit range. When unlimit is set and the range spans exactly 360 degrees, values wrap around
 * inside the range instead of being checked against its ends. A non-immediate target change turns
 * unlimit off, and a direction change to a new target turns it on.
 */
namespace JointItems {
    using UnityEngine;

    public class RotateLocalItem : JointItem {
        public bool unlimit;

        public override void Init() {
            base.Init();

            float value = GetVectorValue(itemRoot.localEulerAngles, xAxis, yAxis, zAxis);
            // Euler angles read back in the 0 to 360 range. For example, with limits (-90, 90) a
            // reading of 350 is above 90, and |350-360+90| = 80 is less than 260, so the value
            // becomes -10.
            if (value > actionLimit.y && Mathf.Abs(value - 360 - actionLimit.x) < (value - actionLimit.y)) {
                value -= 360;
            } else if (value < actionLimit.x && Mathf.Abs(value + 360 - actionLimit.y) < (actionLimit.x - value)) {
                value += 360;
            }
            SetCurrentValue(value);
        }

        public override bool CheckEndActionFlag(ref float value, float LowLimit, float highLimit) {
            if (CheckRotationLoop()) {
                // Mathf.Repeat maps the value into [x, x+Length); with x = 0, 370 becomes 10. The
                // method returns false without running the base check.
                value = Mathf.Repeat(value - actionLimit.x, Length) + actionLimit.x;
                return false;
            } else {
                return base.CheckEndActionFlag(ref value, LowLimit, highLimit);
            }
        }

        /// <summary>
        /// 设置物体动作的实际数值和使用的动作值
        /// </summary>
        /// <param name="value"></param>
        public override void SetCurrentValue(float value) {
            if (CheckRotationLoop()) {
                value = Mathf.Repeat(value - actionLimit.x, Length) + actionLimit.x;
            }
            base.SetCurrentValue(value);
            // actionCurrentValue, set by the base call, is applied directly as the Euler rotation.
            itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            FreshConnectedItem();
        }

        public override void SetTargetValue(float value, bool immediatelyFlag) {
            if (immediatelyFlag == false) {
                unlimit = false;
            }

            base.SetTargetValue(value, immediatelyFlag);
        }

        public override void SetActionDirection(int targetDirection, float newTargetValue) {
            // This compares Length to exactly 360, so a range of 359.9 never turns on unlimited
            // rotation.
            if (Length == 360 && newTargetValue != targetValue) {
                unlimit = true;
            }
            base.SetActionDirection(targetDirection, newTargetValue);
        }

        public bool CheckRotationLoop() {
            return unlimit && Length == 360;
        }

        /// <summary>
        /// 切换无限制状态
        /// </summary>
        public void ToggleUnlimit(bool unlimitFlag) {
            unlimit = unlimitFlag;
        }
    }
}
