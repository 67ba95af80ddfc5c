/*
 * Moves the trashmaster car itself and is the entry point for collect, clear and clamp-opening
 * requests, each of which is passed to TrashmasterBehaviourControl with a completion method in
 * this class. Around each request it switches the action camera and locks the car by storing its
 * pose and disabling control, then unlocks it when the request is done. While the car is locked,
 * Update holds it at the stored pose except while CarForward or CarBackward tweens it. Black
 * screens cover worker resets, notifications report mission completion or the remaining capacity,
 * and trashmasterCallBack holds the caller's callback for the request in progress.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class TrashmasterCarAnimator : MonoBehaviour
{
    public float  moveForwardOffset
    {
        get
        {
            return carMoveConfigure.x;
        }
    }

    public float  moveBackwardOffset
    {
        get
        {
            return carMoveConfigure.y;
        }
    }

    public float moveDuration {
        get
        {
            return carMoveConfigure.z;
        }
    }

    public Vector3    carMoveConfigure = new Vector3(3, 3, 1);  // x for forward , y for backward, z for duration
    public RCCCarControllerV2     targetCar;
    public CarParkGameRule        gameRule;
    public Rigidbody              carRigidbody;
    /// <summary>
    /// True from the start of a forward or backward move until its Finish method; the controller's
    /// skip uses them to pick which move to skip, and Update stops snapping the car back while
    /// either is set.
    /// </summary>
    public bool                   carInForward        = false;
    public bool                   carInBackward       = false;
    /// <summary>
    /// While set, the car's velocities are zeroed and it is held at oldPosition/oldRotation;
    /// ToggleCarRigidbodyIsKinematic(false) clears it.
    /// </summary>
    public bool                   lockIsKinematicFlag = false;
    public Vector3                oldPosition;
    public Quaternion             oldRotation;
    public Transform              ConnectTrashcanPosition;
    public Transform              trashMasterRoot;
    public TrashmasterBehaviourControl trashmaster;

    public Action           trashmasterCallBack;

    public WheelRotationAdjust[] wheelRotationAdjustList;
    

    public void Init()
    {
        // Links car and controller both ways. The clamp opens 1 s later here plus 2 s in
        // DelayOpenCapClampAction, 3 s in total, and only when the level's TrashExitWeight is
        // positive.
        trashmaster = gameObject.GetComponentInChildren<TrashmasterBehaviourControl>();
        trashmaster.carTarget = this;
        DOVirtual.DelayedCall(1.0f, () =>
        {
            DelayOpenCapClampAction();
        });
    }

    public void DelayOpenCapClampAction()
    {
        Debug.Log("open cap clamp ---> " + Time.time);
        if( CarParkGameRule.single.levelTrashcanCreator.TrashExitWeight > 0)
        {
            DOVirtual.DelayedCall(2.0f, () =>
            {
                OpenCapClampAction();
            });
        }        
    }

    [ContextMenu("GetRequireCompoments")]
    public void GetRequireComponents()
    {
        targetCar = gameObject.GetComponent<RCCCarControllerV2>();
        carRigidbody = gameObject.GetComponent<Rigidbody>();
        trashMasterRoot = targetCar.transform;
        wheelRotationAdjustList = transform.root.gameObject.GetComponentsInChildren<WheelRotationAdjust>();
    }

    public void Update()
    {
        // Zeroing the velocities every frame keeps physics from moving the locked car.
        if (lockIsKinematicFlag)
        {
            carRigidbody.velocity = Vector3.zero;
            carRigidbody.angularVelocity = Vector3.zero;
        }
        // When no move is running, the car snaps back to the stored pose; during a move, the
        // tweened pose is stored each frame, so the car stays at the move's end pose afterwards.
        if (lockIsKinematicFlag && !carInForward && !carInBackward)
        {
            ReplaceWithOldTransformInfo();
        }
        else if (lockIsKinematicFlag)
        {
            StoreTransformInfo();
        }
    }

    void ReplaceWithOldTransformInfo()
    {
        trashMasterRoot.position = oldPosition;
        trashMasterRoot.rotation = oldRotation;
    }

    void StoreTransformInfo()
    {
        oldPosition = trashMasterRoot.position;
        oldRotation = trashMasterRoot.rotation;
    }

    

    public void RotationWheel(float distance, float time)
    {
        for(int i = 0; i < wheelRotationAdjustList.Length; i++)
        {
            wheelRotationAdjustList[i].AdjustRotation(distance, time);
        }
    }

    public void EndRotationWheel()
    {
        for (int i = 0; i < wheelRotationAdjustList.Length; i++)
        {
            // A zero distance stops the wheel spin after a move.
            wheelRotationAdjustList[i].AdjustRotation( 0 );
        }
    }
    [ContextMenu("GetWheelRotationAdjustList")]
    public void GetWheelRotationAdjustList()
    {
        wheelRotationAdjustList = transform.root.gameObject.GetComponentsInChildren<WheelRotationAdjust>();
    }
    public Transform backwardPivotTransform;

    public Vector3 targetOpenContainerPosition;

    public Transform clampFrameTransform;

    public Action carForwardCallBack;
    public void CarForward(Action callBack)
    {
        // The callback and flag are set before the tween so that a skip in progress can finish
        // this move.
        carForwardCallBack = callBack;
        carInForward = true;

        if(!trashmaster.inSkip)
        {
            RotationWheel(moveForwardOffset, moveDuration);
            // SetUpdate(true) makes the move ignore Time.timeScale; it travels moveForwardOffset
            // along the car's current forward over moveDuration, for example 3 units in 1 s with
            // the defaults.
            trashMasterRoot.DOMove(trashMasterRoot.position + trashMasterRoot.forward * moveForwardOffset,moveDuration)
                .SetUpdate(true).OnComplete(FinishCarForward).SetEase(Ease.Linear);
        }
        else
        {
            SkipCarForward();
        }

    }

    public void SkipCarForward()
    {
        // Kills any running tween on the root, then jumps the full forward offset from the current
        // position and finishes as a normal move would.
        DOTween.Kill(trashMasterRoot);
        trashMasterRoot.position = trashMasterRoot.position + trashMasterRoot.forward * moveForwardOffset;
        FinishCarForward();
    }

    public void FinishCarForward()
    {
        EndRotationWheel();
        carInForward = false;
        TrashmasterBehaviourControl.Invoke(carForwardCallBack);
    }

    public Action carBackwardCallBack;
    public void CarBackward(Action callBack)
    {
        
        carBackwardCallBack = callBack;
        // The wheels turn backwards even when the move itself is skipped.
        RotationWheel(-moveBackwardOffset, moveDuration);

        // Without a pivot, the car backs up from its own position.
        if (backwardPivotTransform == null)
        {
            backwardPivotTransform = trashMasterRoot;
        }

        carInBackward = true;

        Vector3 distacneVector = backwardPivotTransform.position - trashMasterRoot.position;

        distacneVector.y = 0;

        // A pivot more than 5 units away horizontally is replaced by the car itself, and the
        // replacement stays for later calls.
        if ( distacneVector.magnitude > 5.0f)
        {
            backwardPivotTransform = trashMasterRoot;
        }


        // The target sits moveBackwardOffset behind the pivot along its forward axis, at the car's
        // height: a pivot at (0,0,10) facing +Z with offset 3 gives (0, carY, 7).
        targetOpenContainerPosition = backwardPivotTransform.position - (backwardPivotTransform.forward) * moveBackwardOffset;

        targetOpenContainerPosition.y = trashMasterRoot.position.y;

        if (!trashmaster.inSkip)
        {
            // Rotation and position tween together in the fixed update; only the move's completion
            // fires FinishCarBackward.
            trashMasterRoot.DORotate(backwardPivotTransform.transform.rotation.eulerAngles, moveDuration).SetUpdate(UpdateType.Fixed).SetEase(Ease.Linear);
            trashMasterRoot.DOMove(targetOpenContainerPosition, moveDuration).SetUpdate(UpdateType.Fixed).OnComplete(FinishCarBackward).SetEase(Ease.Linear);
        }
        else
        {
            SkipCarBackward();
        }
    }

    public void SkipCarBackward()
    {
        DOTween.Kill(trashMasterRoot);
        trashMasterRoot.rotation = backwardPivotTransform.transform.rotation;
        trashMasterRoot.position = targetOpenContainerPosition ;

        FinishCarBackward();
    }

    public void FinishCarBackward()
    {
        EndRotationWheel();
        carInBackward = false;
        TrashmasterBehaviourControl.Invoke(carBackwardCallBack);
        
    }

    private void ToggleCarRigidbodyIsKinematic(bool isKinematicFlag)
    {
        // Locking stores the pose first so Update holds the car where it stopped; both paths
        // switch player control. The Rigidbody's isKinematic itself is not changed.
        if (isKinematicFlag)
        {
            StoreTransformInfo();
            lockIsKinematicFlag = true;

            targetCar.canControl = false;
        }
        else
        {
            lockIsKinematicFlag = false;
            targetCar.canControl = true;
        }
    }

    [ContextMenu("CollectionTrash")]
    public void CollectionTrash()
    {
        CollectionTrash(null);
    }

    public void CollectionTrash(Action callBack)
    {
        Debug.Log(typeof(TrashmasterBehaviourControl) + "CollectionTrash: " + trashmaster.inActionState + " -->  -> Time " + Time.time);


        if( trashmaster.inActionState )
        {
            return;
        }

        // Stored for EndCollectionTrash, which runs after the clamp check.
        trashmasterCallBack = callBack;

        ToggleCarRigidbodyIsKinematic(true);

        // When the worker will walk, because a target can and a worker are both present, the
        // collect run starts behind a black screen.
        if (trashmaster.CheckNeedFlashBlackToInitWorker() )
        {
            BlackScreen.PlayBlack(StartCollectTrashAfterCheckWorker);
        }
        else
        {
            StartCollectTrashAfterCheckWorker();
        }

    }

    void StartCollectTrashAfterCheckWorker()
    {

        gameRule.ToggleActionCameraView(ActionFlags.CollectTrashAction, true);
        
        
        // The run ends in CheckTrashcanWorkerState, after the controller has already reset its
        // actionState.
        trashmaster.CollectionTrash(CheckTrashcanWorkerState, true);
    }

    void CheckTrashcanWorkerState()
    {
        
        // A worker that needs a reset is reset behind a black screen, and the clamp check waits
        // 0.5 s; while skipping, FinishSkip in EndCollectionTrash does the reset instead.
        if (trashmaster.Worker != null && trashmaster.Worker.NeedFlashBlackToResetInit() && !trashmaster.inSkip )
        {
            BlackScreen.PlayBlack(trashmaster.Worker.ResetInit);
            DOVirtual.DelayedCall(0.5f, () =>
            {
                CheckCloseClamp(EndCollectionTrash);
            });
        }
        else
        {
            CheckCloseClamp(EndCollectionTrash);
        }
    }


    public void CheckCloseClamp(Action callBack)
    {

        gameRule.ToggleActionCameraView(ActionFlags.None, true);

        ToggleCarRigidbodyIsKinematic(false);

        // The clamp closes only when the mission is won outside free mode; the controller accepts
        // the request because its collect run has already ended.
        if (trashmaster.currentMissionInfo.CheckWin() && !ModeInfo.GetSington().IsInFreeMode())
        {

            trashmaster.CloseCapClampAction(callBack);
        }
        else
        {
            TrashmasterBehaviourControl.Invoke(callBack);
        }
    }

    void EndCollectionTrash()
    {

        trashmaster.FinishSkip();

        // A win is reported as mission complete; otherwise the remaining capacity is checked.
        if ( trashmaster.currentMissionInfo.CheckWin() )
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "CheckTrashmasterRemainCapacity");
        }

        TrashmasterBehaviourControl.Invoke(trashmasterCallBack);
    }
    
    [ContextMenu("ClearTrash")]
    public void ClearTrash()
    {
        ClearTrash( null );
    }

    public void ClearTrash(Action callBack)
    {

        Debug.Log(typeof(TrashmasterBehaviourControl) + " ClearTrash: " + trashmaster.inActionState + " -->  -> Time " + Time.time);


        if (trashmaster.inActionState)
        {
            return;
        }

        trashmasterCallBack = callBack;

        // Colliders are hidden here and shown again in EndClearTrash only when the mission is not
        // won.
        NotificationCenter.DefaultCenter.PostNotification(this, "HideCollider");

        gameRule.ToggleActionCameraView(ActionFlags.ClearTrashAction, true);

        ToggleCarRigidbodyIsKinematic(true);

        trashmaster.ClearTrash(EndClearTrash, true);
    }

    void EndClearTrash()
    {
        // Taken first: reopening the clamp below keeps its own callback in the same field.
        Action callBack = trashmasterCallBack;

        // On a win the car is unlocked here; otherwise, when the clamp is closed, the reopening
        // run locks it again and EndOpenCapClampAction unlocks it.
        if (trashmaster.currentMissionInfo.CheckWin())
        {
            ToggleCarRigidbodyIsKinematic(false);
            gameRule.ToggleActionCameraView(ActionFlags.None, true);
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this,"TrashmasterEmptyWarning");
            NotificationCenter.DefaultCenter.PostNotification(this, "ShowCollier");
            OpenCapClampAction();
        }
        TrashmasterBehaviourControl.Invoke(callBack);
    }

    [ContextMenu("OpenCapClampAction")]
    public void OpenCapClampAction()
    {
        OpenCapClampAction(null);
    }

    public void OpenCapClampAction(Action callBack)
    {

        if(trashmaster == null) 
        {
            Debug.LogError(" trashmaster is null");
        }
        Debug.Log(typeof(TrashmasterBehaviourControl) + "OpenCapClampAction: " + trashmaster.inActionState + " --> "+ trashmaster.isOpenCapClampState+ " -> Time " + Time.time);


        if (trashmaster.inActionState)
        {
            return ;
        }

        // An open clamp completes at once, without touching the camera or the lock.
        if (trashmaster.isOpenCapClampState)
        {

            TrashmasterBehaviourControl.Invoke(callBack);
        }
        else
        {
            trashmasterCallBack = callBack;
            gameRule.ToggleActionCameraView(ActionFlags.CollectTrashAction, false);

            ToggleCarRigidbodyIsKinematic(true);
            // With actionFlag false, the controller queues only the clamp opening and its End
            // step.
            trashmaster.CollectionTrash(EndOpenCapClampAction, false);
        }

    }

    public void EndOpenCapClampAction()
    {
        ToggleCarRigidbodyIsKinematic(false);
        gameRule.ToggleActionCameraView(ActionFlags.None, true);

        // Posted after every completed clamp-opening run, before the caller's callback.
        NotificationCenter.DefaultCenter.PostNotification(this, "CheckFirstLevelAnimation");
        TrashmasterBehaviourControl.Invoke(trashmasterCallBack);
    }

}
