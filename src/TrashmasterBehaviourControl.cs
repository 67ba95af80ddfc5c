/*
 * Runs the trashmaster's collect and clear routines as a queue of steps, each an Action<Action>
 * that receives NextMission as its continuation. CollectionTrash and ClearTrash refuse to start
 * while actionState is set; otherwise they fill missionActionList and start it, and the final End
 * step resets actionState and invokes the callback stored at start. Steps play
 * JointItemSequenceAction animations, worker walks, car moves or trashcan tweens, and the
 * open/closed flags let a step continue at once when its part is already in place. Skip sets
 * inSkip, and from then on every Update forces running sequences, walks and car moves to their end
 * until FinishSkip clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class TrashmasterBehaviourControl : MonoBehaviour
{

    public TrashmasterCarAnimator carTarget;
    public TrashcanWorker          Worker;

	/// <summary>
	/// Set by CheckNeedFlashBlackToInitWorker; CollectionTrash reads it to decide whether the
	/// worker's walking steps join the queue.
	/// </summary>
	public bool             workerActionFlag;
	public bool        	    inTrashFactoryArea;
    /// <summary>
    /// None while idle; any other value makes inActionState true, which blocks new collect, clear
    /// and clamp-opening requests until the End step resets it.
    /// </summary>
    public ActionFlags      actionState;


    /// <summary>
    /// Kept from the CollectionTrash and ClearTrash calls and invoked by the matching End step,
    /// which receives NextMission as its own argument and ignores it.
    /// </summary>
    private Action collectingTrashStateCallBack;
    private Action clearTrashStateCallBack;

    public bool   inActionState
    {
        get
        {
            return actionState != ActionFlags.None;
        }
    }

    #region  JointItemSequenceAction

    #region  ClampCap

    /// <summary>
    /// These open/closed flags are only read in this class; the clamp, arc and container actions
    /// use them to continue at once when the part is already in the requested position.
    /// </summary>
    private bool _isOpenCapClampState = false;
    public bool                         isOpenCapClampState
    {
        get
        {
            return _isOpenCapClampState;
        }
        set
        {
            _isOpenCapClampState = value;
        }
    }

    public JointItems.JointItemSequenceAction openCapClampSequence;
    public JointItems.JointItemSequenceAction closeCapClampSequence;
    public JointItems.JointItemSequenceAction repeatedlyHitCapClampSequence;
    
    #endregion


    #region  ArcShaped

    private bool _isOpenArcShapedState = false;
    public bool         isOpenArcShapedState
    {
        get
        {
            return _isOpenArcShapedState;
        }
        set
        {
            _isOpenArcShapedState = value;
         }
    }

    public JointItems.JointItemSequenceAction openArcShapedSequence;
    public JointItems.JointItemSequenceAction closeArcShapedSequence;
    

    #endregion


    #region  Container

    private bool _isOpenContainerState = false;
    public bool         isOpenContainerState
    {
        get
        {
            return _isOpenContainerState;
        }
        set
        {
            _isOpenContainerState = value;
         }
    }
    
    public JointItems.JointItemSequenceAction openContainerSequence;
    public JointItems.JointItemSequenceAction closeContainerSequence;

    #endregion
    

    /// <summary>
    /// Filled by Init with the seven sequences so CheckSkipSequence can force each of them to
    /// finish.
    /// </summary>
    public List<JointItems.JointItemSequenceAction>                allSequence                      = new List<JointItems.JointItemSequenceAction>();

    #endregion


    #region  Action Components

    public bool           FoldFlag_BeginFlag_Trashcan = false;

    public float          adjustTrashCanDuration;

    public  float         maxTrashcanConnectOffset;
    
    public float          currentTranshcanMinDistance;
    public Vector3        currentTranshcanMinDistanceVector;
    public float          hideTranshcanInfoDistance = 3.0f;

    public MissionInfo    currentMissionInfo;
    public TrashRandom    trashRandom;

    public TrashcanControl currentTargetTrashcan;

    public TrashcanControl currentConnectedTrashcan;

    public GameObject      trashParent;


    public Transform        connectedTrashcanParentTransform;


    public int               maxTrancanCount;


    /// <summary>
    /// Pending steps in run order; each takes the continuation to call when it finishes, and
    /// NextMission takes them from the front.
    /// </summary>
    private List<Action<Action>> missionActionList = new List<Action<Action>>();
    public bool FoldFlag_EndFlag_Trashcan;
   
    #endregion

    Transform _transform;

    public Transform        clampFrameTransform;

    public Transform        MyTransform
    {
        get
        {
            if(_transform == null)
            {
                _transform = transform;
            }
            return _transform;
        }
    }

    public void AdjustClampFrameLocalPosition(string carName)
    {
        
        ClampFrameConfigure clampFrameConfigure = GetClampFrameConfigure(carName);
        // A null result means no entry names this car, so the frame keeps its current local
        // position.
        if(clampFrameConfigure != null)
        {
            clampFrameTransform.localPosition = clampFrameConfigure.targetPosition;
        }
    }

    public ClampFrameConfigure GetClampFrameConfigure(string carName )
    {
        ClampFrameConfigure targetConfigure = null;
        // The loop does not stop at the first match, so when several configurations list the same
        // car name the last one in the list wins.
        for(int i = 0; i < carClampFrameConfigureList.Count; i++)
        {
            if(carClampFrameConfigureList[i].carNames.Contains(carName))
            {
                targetConfigure = carClampFrameConfigureList[i];
            }
        }
        return targetConfigure;
    }


    public List<ClampFrameConfigure> carClampFrameConfigureList = new List<ClampFrameConfigure>();
    /// <summary>
    /// Editor helper that saves the clamp frame's current local position for the car named by the
    /// parent Rigidbody. A configuration shared with other names is split: an entry for A and B,
    /// run on car A, loses A, and a new entry for A alone is added with the position, so B keeps
    /// its old one.
    /// </summary>
    [ContextMenu("ClampFrameConfigure")]
    public void ClampFrameConfigure()
    {
        
        Rigidbody rigidbody = gameObject.GetComponentInParent<Rigidbody>();
        if(  rigidbody != null )
        {
            for(int i = 1; i <= 6; i ++)
            {
                string name = rigidbody.name;
                ClampFrameConfigure clampFrameConfigure = GetClampFrameConfigure(name);
                if(clampFrameConfigure != null && clampFrameConfigure.carNames.Count > 1)
                {
                    clampFrameConfigure.carNames.Remove(name);
                    clampFrameConfigure = null;
                }
                if(clampFrameConfigure == null)
                {
                    clampFrameConfigure = new ClampFrameConfigure();
                    clampFrameConfigure.carNames.Add(name);
                    carClampFrameConfigureList.Add(clampFrameConfigure);    
                }
                clampFrameConfigure.targetPosition = clampFrameTransform.localPosition;
            }
        }
    }

    void Start()
    {
        /// 初始化完成
        NotificationCenter.DefaultCenter.PostNotification (this, "RecivedTrashmaster");

        Init();
    }

    public void Init()
    {
        Debug.Log(typeof(TrashmasterBehaviourControl) + "Init:  -> Time " + Time.time);

        // Cleared so that action requests are accepted after initialization.
        actionState = ActionFlags.None;

        // Uses the name of the currently selected car from user data; with no matching
        // configuration the frame stays where it is.
        AdjustClampFrameLocalPosition(Main.Sington().GetUserData().nowcar);


        // Each sequence is initialized before it is registered for skipping.
        openCapClampSequence.Init();
        closeCapClampSequence.Init();
        repeatedlyHitCapClampSequence.Init();
        openArcShapedSequence.Init();
        closeArcShapedSequence.Init();
        openContainerSequence.Init();
        closeContainerSequence.Init();

        allSequence.Add(openCapClampSequence);
        allSequence.Add(closeCapClampSequence);
        allSequence.Add(repeatedlyHitCapClampSequence);
        allSequence.Add(openArcShapedSequence);
        allSequence.Add(closeArcShapedSequence);
        allSequence.Add(openContainerSequence);
        allSequence.Add(closeContainerSequence);

        // Gives the worker a back-reference to this controller.
        Worker.trashmaster = this;
    }

    public static Transform GetTargetPosition(Transform carTransform)
    {
        return carTransform.FindChild("Chassis/ContainerPosition");
    }
    // Update is called once per frame
    void Update ()
    {
        // Re-applied every frame while inSkip is set, so animations that start during the skip are
        // also forced to their end.
        CheckSkipSequence ();
	}

    public void Skip()
    {
        // Skipping is entered only while a collect or clear run is active; the first pass runs
        // immediately instead of waiting for the next Update.
        if( actionState != ActionFlags.None )
        {
            Debug.Log("Start Skip : " + Time.time);
            inSkip = true;
            CheckSkipSequence();
        }
    }
    
    public bool inSkip = false;


    void CheckSkipSequence()
    {
        if( inSkip )
        {
            for(int i = 0; i < allSequence.Count; i++)
            {
                allSequence[i].Skip();   
            }
            if (Worker != null && Worker.splineWalker.walking)
            {
                Worker.splineWalker.Skip();
            }

            // Car moves are skipped only while one is running; the skip jumps to the end pose and
            // fires the stored car callback.
            if ( carTarget.carInForward )
            {
                carTarget.SkipCarForward();
            }
            if ( carTarget.carInBackward )
            {
                carTarget.SkipCarBackward();
            }
            
            // Removes the visible trash as part of skipping.
            DestroyTrash();

        }
    }

    public void FinishSkip()
    {
        // Only the first call after a skip does anything; the worker is reset here when
        // NeedFlashBlackToResetInit reports it needs one.
        if (inSkip)
        {
            Debug.Log("Finish Skip : " + Time.time);

            inSkip = false;
            if (Worker != null && Worker.NeedFlashBlackToResetInit())
            {
                Worker.ResetInit();
            }
        }
    }

    void DestroyTrash()
    {
        if( trashParent != null )
        {
            // trashParent is the trash object taken from the connected trashcan in
            // EndConnectTrashcan.
            Destroy(trashParent);
        }
        if (trashRandom != null)
        {
            trashRandom.DestoryTrash();
        }
    }
    


    public bool CheckNeedFlashBlackToInitWorker()
    {
        // Recomputed on every call: true only when both a target trashcan and a worker are
        // present, and that value then decides whether CollectionTrash queues the worker's walks.
        workerActionFlag = false;
        
        if (currentTargetTrashcan == null)
        {
            Debug.LogError(" currentProximateTrashcan is null");
        }
        if( Worker  == null)
        {
            Debug.LogError(" Worker is null");
        }

        if ( currentTargetTrashcan != null &&  Worker != null)
        {
            workerActionFlag = true;
        }
        
        return workerActionFlag;
    }

    public void CollectionTrash(Action callBack,bool actionFlag = true)
    {

        Debug.Log(typeof(TrashmasterBehaviourControl) + " Collection Trafsh: Action flat " + actionFlag + " -> TIme " + Time.time);

        // A request made while a run is active is ignored, and its callback is never called.
        if( inActionState )
        {
            return;
        }

        actionState = ActionFlags.CollectTrashAction;
        collectingTrashStateCallBack = callBack;


        missionActionList.Clear();

        // Enabled for the whole collect run and disabled again in EndCollectionTrash.
        ToggleAirWorkingAreaTrigger(true);
        
        // This check uses the clamp state at queue-building time; the later OpenCapClampAction
        // step checks again when it actually runs.
        if (!isOpenCapClampState)
        {
            missionActionList.Add(OpenCapClampAction);

        }
        // With actionFlag false the queue holds only the optional clamp opening plus the End step,
        // which is how TrashmasterCarAnimator opens the clamp on its own.
        if (actionFlag)
        {
            
            if (workerActionFlag)
            {
                // Worker.Init runs now, while the queue is built, not when the walk step runs.
                Worker.Init(currentTargetTrashcan);
                missionActionList.Add(Worker.WalkToConnectPoint);
            }

            //adjust trashcan;
            missionActionList.Add(AdjustTrashCanTrasform);
            if (workerActionFlag)
            {
                missionActionList.Add(Worker.WalkToArcShapePoint);
                missionActionList.Add(ToggleArcShapeAction);
            }

            // Order matters: the can is connected before the clamp closes on it; the clamp is hit
            // and reopened, and the arc opens and closes, before the worker walks back and the can
            // is disconnected.
            missionActionList.Add(ConnectTrashcan);

            missionActionList.Add(CloseCapClampAction);

            missionActionList.Add(RepeatedlyHitCapClampAction);

            missionActionList.Add(OpenCapClampAction);

            missionActionList.Add(OpenArcShapedAction);
            
            missionActionList.Add(CloseArcShapedAction);


            if (workerActionFlag)
            {
                missionActionList.Add(Worker.WalkToDisConnectTrashcanPath);
                missionActionList.Add(Worker.WalkToBackwardTrashcanPath);
                missionActionList.Add(Worker.WalkToResetTrashcanPath);
            }
            missionActionList.Add(DisConnectTrashcan);
        }
        // Always last, so actionState is reset and the stored callback runs only after every other
        // step has finished.
        missionActionList.Add(EndCollectionTrash);
        NextMission();
    }

    public void EndCollectionTrash(Action callBack)
    {
        // Reset before the stored callback runs, so that callback can start a new collect, clear
        // or clamp request.
        actionState = ActionFlags.None;


        ToggleAirWorkingAreaTrigger(false);

        DestroyTrash();

        if (currentConnectedTrashcan != null)
        {
            currentConnectedTrashcan = null;
        }
        if (currentTargetTrashcan != null)
        {
            currentTargetTrashcan = null;
        }
        if( collectingTrashStateCallBack != null )
        {
            collectingTrashStateCallBack();
        }
    }


    public void ClearTrash(Action callBack,bool actionFlag = true)
    {

        if( inActionState )
        {
            return;
        }

        Debug.Log(typeof(TrashmasterBehaviourControl) + " Begin Clear Trash " + Time.time);

        actionState = ActionFlags.ClearTrashAction;
        
        clearTrashStateCallBack = callBack;

        missionActionList.Clear();

        // Clamp closing is queued only when the clamp is open; with actionFlag false the car first
        // drives forward.
        if (isOpenCapClampState)
        {
            if (!actionFlag)
            {
                missionActionList.Add(carTarget.CarForward);
            }
            missionActionList.Add(CloseCapClampAction);
        }

        // Full clearing: back up to the tipping position, open and close the container, then drive
        // forward again.
        if (actionFlag)
        {
            missionActionList.Add(carTarget.CarBackward);
           
            missionActionList.Add(OpenContainerAction);
        
            missionActionList.Add(CloseContainerAction);

            missionActionList.Add(carTarget.CarForward);
        }

        missionActionList.Add(EndClearTrash);

        NextMission();
    }
    
    public void EndClearTrash(Action callBack)
    {
        actionState = ActionFlags.None;

        // Ends any skip that was active for this run, resetting the worker if it needs it.
        FinishSkip();

        if (clearTrashStateCallBack != null)
        {
            clearTrashStateCallBack();
        }
    }

    public void NextMission()
    {
        if( missionActionList.Count > 0)
        {
            // The step is removed before it is called, so a step that finishes synchronously and
            // calls NextMission again moves on instead of repeating; such steps nest on the call
            // stack. An empty queue ends the chain without doing anything.
            Action<Action> action = missionActionList[0];
            missionActionList.RemoveAt(0);
            action(NextMission);
        }
    }

    public void AdjustTrashCanTrasform(Action callBack)
    {
        if (currentTargetTrashcan != null)
        {
            // Moves the can so its trigger point lands on the connect point: can at (0,0,0),
            // trigger at (1,0,0) and connect point at (3,2,0) give (2,2,0), and the next line
            // resets y to give (2,0,0).
            Vector3 adjustTargetPosition = currentTargetTrashcan.transform.position+ ( connectedTrashcanParentTransform.position - currentTargetTrashcan.trashcanTriggerTransform.position );

            // The can keeps its own height; only the horizontal position is aligned.
            adjustTargetPosition.y = currentTargetTrashcan.transform.position.y;

            if( !inSkip )
            {
                // Rotation and move share one duration; only the move's completion advances the
                // queue.
                float duration = adjustTrashCanDuration;

                currentTargetTrashcan.transform.DORotate(connectedTrashcanParentTransform.rotation.eulerAngles, duration);

                currentTargetTrashcan.transform.DOMove(adjustTargetPosition, duration)
                    .OnComplete(EndAdjustTrashCanTrasform);
            }
            else
            {
                // While skipping, the same end pose is applied at once.
                currentTargetTrashcan.transform.rotation = connectedTrashcanParentTransform.rotation;
                currentTargetTrashcan.transform.position = adjustTargetPosition;
                EndAdjustTrashCanTrasform();
            }   
        }
        else
        {
            
            // Without a target can, the step just moves on.
            EndAdjustTrashCanTrasform();            
        }

    }

    public void EndAdjustTrashCanTrasform()
    {
        NextMission();
    }

    public void ToggleArcShapeAction(Action callBack)
    {
        // Only posts a notification and never calls callBack, so the queue waits at this step
        // until NextMission is called again.
        NotificationCenter.DefaultCenter.PostNotification(this,"ArcShapeAction");
    }

    
    public void ConnectTrashcan(Action callBack)
    {
        if( currentTargetTrashcan != null)
        {
            // The can is detached from any trash parent before it is attached to the car;
            // EndConnectTrashcan is passed as its completion.
            currentTargetTrashcan.SetTrashParent(null);
            currentTargetTrashcan.ConnectTrashcan(connectedTrashcanParentTransform, EndConnectTrashcan);
            
        }
        else
        {
            EndConnectTrashcan();
        }
    }

    public void EndConnectTrashcan()
    {
        if (currentTargetTrashcan != null)
        {
            // The target becomes the connected can, and its currentTrash becomes trashParent,
            // which DestroyTrash later destroys.
            currentConnectedTrashcan = currentTargetTrashcan;
            trashParent = currentConnectedTrashcan.currentTrash;
        }
        NextMission();
    }

    public void DisConnectTrashcan(Action callBack)
    {

        if (currentConnectedTrashcan != null)
        {
            currentConnectedTrashcan.DisconnectTrashcan(EndDisConnectTrashcan);
        }
        else
        {
            EndDisConnectTrashcan();
        }
    }

    public void EndDisConnectTrashcan()
    {
        NextMission();
    }

    public void OpenCapClampAction(Action callBack)
    {
        // Already open means continue at once; otherwise the sequence gets the continuation and
        // the skip flag so it can finish immediately when skipping. The close, arc and container
        // actions follow the same pattern.
        if(isOpenCapClampState)
        {
            Invoke (callBack);
        }
        else
        {
            openCapClampSequence.BeginSequenceAction(callBack,inSkip);
        }
        
    }

    public void RepeatedlyHitCapClampAction(Action callBack)
    {
        // Plays unconditionally, since no state flag exists for the hitting motion.
        repeatedlyHitCapClampSequence.BeginSequenceAction(callBack, inSkip);
    }

    public void CloseCapClampAction(Action callBack)
    {
        if(!isOpenCapClampState)
        {
            Invoke (callBack);
        }
        else
        {
            closeCapClampSequence.BeginSequenceAction(callBack,inSkip);
        }

    }

    public void OpenArcShapedAction(Action callBack)
    {
        if(isOpenArcShapedState)
        {
            Invoke(callBack);
        }
        else
        {
            if (currentConnectedTrashcan != null)
            {
                // Marks the connected can as emptied when the arc opens.
                currentConnectedTrashcan.HasClear = true;
            }
            
            openArcShapedSequence.BeginSequenceAction(callBack,inSkip);
            
        }
    }
    
    public void CloseArcShapedAction(Action callBack)
    {
        if(!isOpenArcShapedState)
        {
            Invoke(callBack);
        }
        else
        {
            closeArcShapedSequence.BeginSequenceAction(callBack,inSkip);
        }
    }
    

    

    public void OpenContainerAction(Action callBack)
    {
        if(isOpenContainerState)
        {
            Invoke(callBack);
        }
        else
        {
            //call sequence
            openContainerSequence.BeginSequenceAction(callBack,inSkip);
        }
    }

    public void CloseContainerAction(Action callBack)
    {
        if(!isOpenContainerState)
        {
            Invoke(callBack);
        }
        else
        {
            //call sequence
            closeContainerSequence.BeginSequenceAction(callBack,inSkip);
        }
    }

    public static void Invoke(Action callBack)
    {
        // Null-tolerant continuation used by the steps here and by the car moves.
        if(callBack != null)
        {
            callBack();
        }
    }
    public static void Invoke(Action callBack,bool clearFlag)
    {
        // cached keeps the delegate so it still runs once when clearFlag nulls the parameter.
        Action cached = callBack;
        if (clearFlag)
        {
            callBack = null;
        }
        if (cached != null)
        {
            cached();
        }
    }



    public GameObject workingAreaTrigger;

    public void ToggleAirWorkingAreaTrigger(bool flag)
    {
        if( workingAreaTrigger != null)
        {
            workingAreaTrigger.SetActive(flag);
        }
    }


    public void FreshClearTrashInfo(float targetDuration)
    {
        if (inSkip)
        {
            // Skipping applies the weight changes instantly.
            targetDuration = 0;
        }
        // Moves the truck's current load into the mission total: with 40 loaded, the truck's value
        // changes by -40 and the mission's by +40 over the same duration.
        currentMissionInfo.SetTrashCurrentWeightChange(- currentMissionInfo.trashmasterCurrentTrashWeightValue ,targetDuration);
        currentMissionInfo.SetMissionCurrentWeightChange(currentMissionInfo.trashmasterCurrentTrashWeightValue, targetDuration);
    }

    public void FreshCollitionTrashInfo(float targetDuration)
    {
        
        // Nothing changes when no can is connected; otherwise the can's weight is added to the
        // truck's load.
        if (currentConnectedTrashcan != null)
        {
            if (inSkip)
            {
                targetDuration = 0;
            }
            currentMissionInfo.SetTrashCurrentWeightChange(currentConnectedTrashcan.trashWeight, targetDuration);
        }
    }

    public void SetTrash()
    {
        // No new trash type is chosen while skipping, without a TrashRandom, or when the truck's
        // load is not positive.
        if(!inSkip && trashRandom != null && currentMissionInfo.trashmasterCurrentTrashWeightValue > 0)
        {
            // With the int Range, the upper bound is excluded, so the count picks any entry.
            trashRandom.SetTrashType(UnityEngine.Random.Range(0, trashRandom.trashTypes.Count));
        }
    }

}
