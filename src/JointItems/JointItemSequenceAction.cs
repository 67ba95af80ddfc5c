/*
 * Runs a list of JointItemConfigure steps one after another; each step starts when the previous
 * one reports through SequenceActionFinish. At each index it also starts the parallel action at
 * the same index, but does not wait for it. The number of reported completions in
 * currentActionList is the index of the next step. When that count reaches the number of steps,
 * the running flag clears, finishEvent fires and the stored callback runs once. In skip mode, each
 * step's actions are skipped right after they begin.
 */
namespace JointItems {
    using UnityEngine;
    using System.Collections.Generic;
    using UnityEngine.Events;
    using System;

    public class JointItemSequenceAction : MonoBehaviour {
        /// <summary>
        /// True from a begin until the last step reports. A second begin while it is true is
        /// ignored.
        /// </summary>
        public bool inSequenceActionState;

        public UnityEvent begineEvent = new UnityEvent();
        public UnityEvent finishEvent = new UnityEvent();

        Action sequenceActionCallBack;
        public List<JointItemConfigure> sequenceAction = new List<JointItemConfigure>();
        public List<JointItemParallelAction> sequenceActionSynchronization = new List<JointItemParallelAction>();
        /// <summary>
        /// Holds the items reported finished in this run. Its Count is the index of the step in
        /// progress.
        /// </summary>
        public List<GameObject> currentActionList = new List<GameObject>();
        /// <summary>
        /// While true, each step is skipped as soon as it begins. It is reset when the run ends.
        /// </summary>
        bool inSkip;

        /// <summary>
        /// Init
        /// </summary>
        public void Init() {
            // Clears the running flag and calls Init on every non-null step and parallel action.
            // currentActionList is only cleared at the next begin.
            inSequenceActionState = false;

            for (int i = 0; i < sequenceAction.Count; i++) {
                if (sequenceAction[i]!= null) {
                    sequenceAction[i].Init();
                }
            }
            for (int i = 0; i < sequenceActionSynchronization.Count; i++) {
                if (sequenceActionSynchronization[i] != null) {
                    sequenceActionSynchronization[i].Init();
                }
            }
        }

        /// <summary>
        /// 开始结构的动作
        /// </summary>
        [ContextMenu("BeginSequenceAction")]
        public void BeginSequenceAction() {
            BeginSequenceAction(null);
        }

        /// <summary>
        /// 开始结构的动作
        /// </summary>
        /// <param name="callBack"></param>
        public void BeginSequenceAction(Action callBack, bool skipFlag = false) {
            if (inSequenceActionState) {
                return;
            }

            // The flag is set before the first step starts, so ExecuteIndexAction skips that step
            // immediately.
            inSkip = skipFlag;
            begineEvent.Invoke();
            currentActionList.Clear();
            inSequenceActionState = true;
            sequenceActionCallBack = callBack;
            if (sequenceAction.Count>0) {
                ExecuteIndexAction(currentActionList.Count);
            }
        }

        /// <summary>
        /// 动作结构
        /// </summary>
        public void SequenceActionFinish(GameObject item) {
            if (sequenceAction.Count < 1) {
                return;
            }

            // Each call advances the run by one step, whatever item is passed in.
            currentActionList.Add(item);

            // For example, with 3 steps the first two calls start steps 1 and 2, and the third
            // call makes Count 3 and ends the run.
            if (currentActionList.Count >= sequenceAction.Count) {
                // The running flag clears before finishEvent and the callback run, so either of
                // them can start a new run.
                inSequenceActionState = false; 
                inSkip = false;

                finishEvent.Invoke();
                // The field is cleared before the call. A callback that begins a new run can then
                // store its own callback without it being wiped afterwards.
                Action callBack = sequenceActionCallBack;
                sequenceActionCallBack = null;
                JointItem.InvokeAndClearCallBack(callBack);
            } else {
                ExecuteIndexAction(currentActionList.Count);   
            }
        }

        /// <summary>
        /// 执行动作
        /// </summary>
        /// <param name="index"></param>
        void ExecuteIndexAction(int index) {
            if (sequenceAction.Count > index) {
                // Passing SequenceActionFinish as the completion callback is what starts the next
                // step.
                sequenceAction[index].BeginAction(SequenceActionFinish);
            }
            if (sequenceActionSynchronization.Count>index && sequenceActionSynchronization[index] != null) {
                // The parallel action at the same index only starts here; nothing waits for it to
                // finish. ReverseSequence pads the list with nulls.
                sequenceActionSynchronization[index].BeginAction();
            }

            // The skip check runs after both actions have begun, so it can end them at once.
            SkipExcuteIndexAction(index);
        }

        /// <summary>
        /// 立刻结束该动作
        /// </summary>
        /// <param name="index"></param>
        public void SkipExcuteIndexAction(int index) {
            if (inSkip) {
                if (sequenceAction.Count > index) {
                    sequenceAction[index].Skip();
                }
                if (sequenceActionSynchronization.Count > index && sequenceActionSynchronization[index] != null) {
                    sequenceActionSynchronization[index].Skip();
                }
            }
        }

        /// <summary>
        /// 反转动作转
        /// </summary>
        [ContextMenu("ReverseSequence")]
        public void ReverseSequence() {
            // Pads the parallel list with nulls up to the step count, so the pairs still line up
            // after both lists reverse. For example, steps A,B,C with parallel P become
            // P,null,null; after reversing, C,B,A pairs with null,null,P, and P stays with A.
            for (int i = 0; i < sequenceAction.Count; i++) {
                if (sequenceActionSynchronization.Count <= i) {
                    sequenceActionSynchronization.Add(null);
                }
            }
            sequenceAction.Reverse();
            sequenceActionSynchronization.Reverse();
        }

        // Update is called once per frame
        void Update() {

        }

        /// <summary>
        /// 直接结束
        /// </summary>
        public void Skip() {
            // Only acts during a run, and only once per run. It skips the step in progress, and
            // because inSkip stays set, every later step is skipped as it begins.
            if (inSequenceActionState) {
                if (!inSkip) {
                    inSkip = true;
                    SkipExcuteIndexAction(currentActionList.Count);
                }
            }
        }
    }
}
