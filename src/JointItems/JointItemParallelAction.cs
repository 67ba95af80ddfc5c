/*
 * Groups one sequence with a list of configured steps that start together. BeginAction starts the
 * sequence, then each parallel step, then raises actionEvent straight away without waiting for any
 * of them. Init and Skip forward to the same members.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System;

namespace JointItems
{
    //平行序列帧
    [Serializable]
    public class JointItemParallelAction
    {
        public JointItemSequenceAction sequenceAction;
        public List<JointItemConfigure> parallelAction = new List<JointItemConfigure>();
        public UnityEvent actionEvent = new UnityEvent();
        public void Init()
        {
            if (sequenceAction != null)
            {
                sequenceAction.Init();
            }
            for (int i = 0; i < parallelAction.Count; i++)
            {
                parallelAction[i].Init();
            }
        }

        public void BeginAction()
        {
            if (sequenceAction != null)
            {
                if (sequenceAction.inSequenceActionState)
                {
                    sequenceAction.inSequenceActionState = false;
                }
                sequenceAction.BeginSequenceAction();
            }
            for (int i = 0; i < parallelAction.Count; i++)
            {
                // The null callback means the completion of parallel steps is not tracked here.
                parallelAction[i].BeginAction(null);
            }
            actionEvent.Invoke();
        }

        public void Skip()
        {
            if(sequenceAction != null)
            {
                sequenceAction.Skip();
            }
            for(int i=0;i<parallelAction.Count;i++)
            {
                parallelAction[i].Skip();
            }
        }
    }
}
