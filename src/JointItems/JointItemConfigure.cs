/*
 * Wraps one sub-step of a JointItem action, either a JointItemSequenceAction or a JointItem,
 * started by BeginAction with a callback that takes the finished GameObject. A sequence reports
 * through FinishSequence, which hands the caller the sequence's GameObject. An item receives the
 * callback directly as its endActionCallBack. Init, Skip and name forward to whichever of the two
 * is set.
 */
using UnityEngine;
using System;

namespace JointItems
{
    [Serializable]
    public class JointItemConfigure
    {
        public JointItem item;
        private Action<GameObject> sequenceCallBack;
        public JointItemSequenceAction sequence;
        /// <summary>
        /// Passed to JointItem.BeginAction, which reads it as a 0–100 percent.
        /// </summary>
        public float targetPercent = 1f;
        /// <summary>
        /// Only a positive time recomputes the item's speed so that it reaches targetPercent in
        /// that many seconds. The default -1 keeps the item's current actionSpeed.
        /// </summary>
        public float targetTime = -1;
        /// <summary>
        /// A sequence takes priority. The item is only started when no sequence is set. With
        /// neither, the step reports back at once.
        /// </summary>
        public void BeginAction(Action<GameObject> callBack)
        {
            sequenceCallBack = callBack;
            if (sequence != null)
            {
                sequence.BeginSequenceAction(FinishSequence, false);
            }
           else if (item != null)
            {
                if (targetTime > 0f && !Mathf.Approximately(targetTime, 0))
                {
                    item.RecaculateActionSpeed(targetPercent, targetTime);
                }
                item.BeginAction(targetPercent, callBack);
            }
            else if (callBack != null)
            {
                callBack(null);
            }
        }

        /// <summary>
        /// Does nothing when no callback was given or the sequence has been unset.
        /// </summary>
        public void FinishSequence()
        {
            if (sequenceCallBack != null && sequence != null)
            {
                sequenceCallBack(sequence.gameObject);
            }
        }

        public void Init()
        {
            if (item != null)
            {
                item.Init();
            }
            if (sequence != null)
            {
                sequence.Init();
            }
        }
        public void Skip()
        {
            if (item != null)
            {
                item.Skip();
            }
            if (sequence != null)
            {
                sequence.Skip();
            }
        }
        public string name
        {
            get
            {
                if (sequence != null)
                {
                    return sequence.name;
                }
                if (item != null)
                {
                    return item.name;
                }
                return string.Empty;
            }
        }
    }
}
