/*
 * A JointItem whose value is the distance from itemRoot to a target transform, measured in
 * itemRoot's local space and adjusted by the base scale helper. Its limit range runs from
 * initLength up to initLength plus the Lengths of all connected items. Each value change sets
 * every connected item to this item's percent immediately, so they follow its extension together.
 */
namespace JointItems {
    using UnityEngine;

    public class LineItem : JointItem {
        public Transform targetConnect;
        public Vector3 targetPointLocalPosition;
        public float initLength = 0;

        [ContextMenu("FreshItem")]
        public override void FreshItem() {
            // Without a target, the value is left unchanged.
            if (targetConnect != null) {
                SetCurrentValue(GetDistance());
            }
        }

        [ContextMenu("Init")]
        public override void Init() {
            CaculateLineItemLimit();
        }

        [ContextMenu("CaculateLineItemLimit")]
        public void CaculateLineItemLimit() {
            // For example, initLength 2 with connected Lengths 1 and 3 gives actionLimit (2, 6).
            actionLimit.x = initLength;
            actionLimit.y = initLength;
            for (int i = 0; i < connectedItems.Count; i++) {
                actionLimit.y += connectedItems[i].Length;
            }
        }

        public override void SetCurrentValue(float value) {
            base.SetCurrentValue(value);
            // The percent is read after the base call has stored the new value, so connected items
            // follow the updated state.
            float percent = GetPercentValue();
            for (int i = 0; i < connectedItems.Count; i++) {
                connectedItems[i].SetPercentValue(percent, true);
            }
        }
        /// <summary>
        /// 获得与目标的距离
        /// </summary>
        /// <returns></returns>
        float GetDistance() {
            float distance = 0;
            // The target's world position is converted into itemRoot's local space and passed
            // through the base scale helper before its length is taken.
            targetPointLocalPosition = itemRoot.InverseTransformPoint(targetConnect.position);
            LocalScalePositionToNormalScale(ref targetPointLocalPosition);

            distance = targetPointLocalPosition.magnitude;
            Debug.Log(gameObject + " Distance " + distance);
            return distance;
        }
    }
}
