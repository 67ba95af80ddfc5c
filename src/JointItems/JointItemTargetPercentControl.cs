/*
 * Keeps a group of JointItem components at one shared percent value. Start initialises each item
 * and sets it to targetPercentValue immediately. Update then pushes targetPercentValue to every
 * non-null item whenever it differs from currentPercentValue, which records the last value sent.
 * Slider input and other callers change only the target, while direction and speed calls are
 * forwarded to each item directly.
 */
namespace JointItems {
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class JointItemTargetPercentControl : MonoBehaviour {
        public List<JointItem> itemList = new List<JointItem>();

        public float targetPercentValue;
        public float currentPercentValue;
        /// <summary>
        /// Used as the immediately flag for changes that Update applies.
        /// </summary>
        public bool immediatelyFlag;

        public bool reverseSliderValue;
        public bool ignoreTargetValue = false;

        void Reset() {
            GetJointItems();
        }

        [ContextMenu("GetJointItems")]
        public void GetJointItems() {
            // Rebuilds the list from this object and its children. GetComponentsInChildren<T>()
            // without an argument leaves out inactive objects.
            itemList.Clear();
            itemList.AddRange(gameObject.GetComponentsInChildren<JointItem>());
        }

        void Start() {
            for (int i = 0; i < itemList.Count; i++) {
                if (itemList[i]!=null) {
                    itemList[i].Init();
                    itemList[i].SetPercentValue(targetPercentValue, true);
                } 
            }
        }

        // Update is called once per frame
        void Update() {
            // This is an exact float comparison, so each new target value is sent once and then
            // matches currentPercentValue.
            if (targetPercentValue != currentPercentValue) {
                SetTargetPercentValue(targetPercentValue, immediatelyFlag);
            }
        }

        [ContextMenu("SetTargetPercentValue")]
        public void SetTargetPercentValue() {
            // The menu entry resends currentPercentValue, not targetPercentValue.
            SetTargetPercentValue(currentPercentValue, immediatelyFlag);
        }

        public void SetTargetPercentValue(float percent, bool immediately = false) {
            currentPercentValue = percent;
            for (int i = 0; i < itemList.Count; i++) {
                if (itemList[i] != null) {
                    itemList[i].SetPercentValue(percent, immediately);
                }
            }
        }

        public void SetSpeedByTime(float time) {
            for (int i = 0; i < itemList.Count; i++) {
                if (itemList[i] != null) {
                    itemList[i].RecaculateActionSpeed(time);
                }
            }
        }

        public void OnSliderValueControl(Slider slider) {
            // This only sets the target; Update applies it. With reversal, a maxValue of 1 and a
            // value of 0.3 give 0.7. minValue is not used.
            targetPercentValue = slider.value;
            if (reverseSliderValue) {
                targetPercentValue = slider.maxValue - slider.value;
            }
        }

        /// <summary>
        /// 设置动作的朝向
        /// </summary>
        /// <param name="direction"> 1 up -1 down   </param>
        public void SetActionDirection(int direction) {
            // A direction of 1 gives +float.MaxValue and -1 gives -float.MaxValue as the new
            // target. A direction of 0 passes each item's own current targetValue instead.
            float newValue = direction * float.MaxValue;

            for (int i = 0; i < itemList.Count; i++) {
                if (itemList[i] != null) {
                    if (direction==0) {
                        itemList[i].SetActionDirection(direction, itemList[i].targetValue);
                    } else {
                        itemList[i].SetActionDirection(direction, newValue);
                    }
                }
            }
        }
    }
}
