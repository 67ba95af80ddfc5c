/*
 * A JointItem that aims itemRoot at a target transform, using the root's up direction, then
 * applies a world-space adjustment rotation. Unless the option is NoEffect, it also copies this
 * object's rotation onto the target; InverseRotation adds a half turn about world up. FreshItem
 * aims before running the base refresh.
 */
namespace JointItems {
    using UnityEngine;

    public class TowardSupportItem : JointItem {
        public Transform targetConnect;
        public Vector3 rotationAdjustValue;
        public ConnectItemRotaitonOption targetRotaitonOption;

        public override void Reset() {
            if (transform.parent!=null) {
                // The target is looked up under the parent, so it is a sibling; for example,
                // "ArmRoot" finds "ArmTarget". With no parent, the field is left as it was.
                targetConnect = transform.parent.Find(name.Replace("Root", "Target"));
            }
            base.Reset();
        }

        [ContextMenu("FreshItem")]
        public override void FreshItem() {
            TowardLookAtForward();
            base.FreshItem();
        }

        [ContextMenu("TowardLookAtForward")]
        public void TowardLookAtForward() {
            itemRoot.LookAt(targetConnect, transform.root.up);
            itemRoot.Rotate(rotationAdjustValue,Space.World);
            if (targetRotaitonOption != ConnectItemRotaitonOption.NoEffect) {
                // The copy comes from this transform, not from itemRoot.
                targetConnect.rotation = transform.rotation;
            }
            if (targetRotaitonOption == ConnectItemRotaitonOption.InverseRotation) {
                targetConnect.Rotate(Vector3.up * 180, Space.World);
            }
        }
    }
}
