/*
 * Drives one scalar, held in a chosen axis of actionCurrentValue, toward targetValue. Each Update
 * or FixedUpdate it moves by actionSpeed times the frame, unscaled or fixed delta while
 * actionDirection is nonzero. Values are clamped to actionLimit and converted to and from a 0–100
 * percent of that range. Reaching the target or a limit calls EndAction, which stops motion and
 * reports this object as finished. BeginAction also starts each subJointItem with FinishItem as
 * its callback, and endActionCallBack fires once this item and every sub have reported. An item
 * that watches checkFreshRelativeList refreshes from those items instead of stepping, and
 * FreshItem passes the refresh on to connectedItems.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace JointItems
{
    public abstract class JointItem : MonoBehaviour
    {
        public Transform itemRoot;
        public int actionDirection; //0为静止不动，-1为向下移动，1为向上移动
        public Vector3 actionCurrentValue;
        public List<JointItem> connectedItems = new List<JointItem>();
        /// <summary>
        /// x is the 0 percent end and y the 100 percent end in percent conversion. SetCurrentValue
        /// clamps between them.
        /// </summary>
        public Vector2 actionLimit; //动画的极限程度，左为最小，右为最大
        public float actionSpeed;
        public float targetValue;
        /// <summary>
        /// Only the first set flag counts, in x, y, z order. With none set, the z component is read
        /// and written.
        /// </summary>
        public bool xAxis, yAxis, zAxis;
        public UpdateType updateType;
        public Action<GameObject> endActionCallBack;
        public List<JointItemConfigure> subJointItem;
        /// <summary>
        /// Objects that reported finished since the last SetTargetValue. FinishItem fires
        /// endActionCallBack once this holds subJointItem.Count + 1 entries, one per sub plus this
        /// item.
        /// </summary>
        public List<GameObject> subJointItemFinishGameObject = new List<GameObject>();
        public float Length
        {
            get
            {
                // Absolute span: limits (10, 30) and (30, 10) both give 20.
                return Mathf.Abs(actionLimit.y - actionLimit.x);
            }
        }
        public bool autoFreshItem;
        public List<JointItem> checkFreshRelativeList = new List<JointItem>();
        /// <summary>
        /// Last seen value of each watched item, matched by index. New entries are padded with
        /// float.MaxValue so they differ from an ordinary value and trigger a refresh.
        /// </summary>
        public List<float> checkFreshRelativeValueList = new List<float>();
        public virtual void Reset()
        {
            itemRoot = transform;
            Init();
        }

        public virtual void Start()
        {
            Init();
        }

        public virtual void Init()
        {
        }

        public virtual void Update()
        {
            if (updateType == UpdateType.Normal || updateType == UpdateType.IgnoreTimeScale)
            {
                if (actionDirection != 0)
                {
                    StepAction(actionDirection);
                }
            }
        }

        public virtual void FixedUpdate()
        {
            if(updateType == UpdateType.Fixed)
            {
                    if(actionDirection != 0)
                {
                    StepAction(actionDirection);
                }
            }
        }

        [ContextMenu("FreshItem")]
        public virtual void FreshItem()
        {
            FreshConnectedItem();
        }

        public virtual void FreshItem(bool ignorePreState)
        {
            // Because of short-circuiting, CheckNeedFreshItem does not run, and stored values are
            // not updated, when ignorePreState or autoFreshItem is true.
            if(ignorePreState || autoFreshItem || CheckNeedFreshItem())
            {
                FreshItem();
            }
        }

        public virtual bool CheckNeedFreshItem()
        {
            bool needFresh = false;
            for (int i = 0; i < checkFreshRelativeList.Count; i++)
            {
                if (checkFreshRelativeValueList.Count <= i)
                {
                    checkFreshRelativeValueList.Add(float.MaxValue);
                }
                if (checkFreshRelativeValueList[i] != checkFreshRelativeList[i].GetCurrentValue())
                {
                    checkFreshRelativeValueList[i] = checkFreshRelativeList[i].GetCurrentValue();
                    needFresh = true;
                }
            }
            return needFresh;
        }

        public virtual void FreshConnectedItem()
        {
            for(int i = 0; i < connectedItems.Count; i++)
            {
                connectedItems[i].FreshItem();
            }
        }

        /// <summary>
        /// Ends when value is at or below the lower bound while stepping down, or at or above the
        /// upper bound while stepping up, and clamps value to that bound. For example, bounds 0 and
        /// 50 with value 52 and a positive step set value to 50 and return true. The step sign is
        /// actionDirection times the sign of actionSpeed.
        /// </summary>
        public virtual bool CheckEndActionFlag(ref float value, float LowLimit, float highLimit)
        {
            var limitMin = Mathf.Min(LowLimit, highLimit);
            var limitMax = Mathf.Max(LowLimit, highLimit);
            bool isEndAction = true;
            float offset = StepDelta() * actionDirection;
            if(value <= limitMin && offset < 0)
            {
                value = limitMin;
            }
            else if(value >= limitMax && offset > 0)
            {
                value = limitMax;
            }
            else
            {
                isEndAction = false;
            }
            return isEndAction;
        }

        public virtual void SetActionDirection(int targetDirection,float newTargetValue)
        {
            // Keeping the same direction with the same target, or staying stopped, changes
            // nothing.
            if(targetDirection == actionDirection)
            {
                if(newTargetValue == targetValue || targetDirection == 0)
                {
                    return;
                }
            }
            // Starting toward an end already at 100 or 0 percent becomes a stop. Movement is
            // targetDirection times the sign of actionSpeed, so with a negative speed direction 1
            // lowers the value.
            if (targetDirection != 0)
            {
                float targetPercentValue = GetPercentValue();
                if (targetDirection * Math.Sign(actionSpeed) > 0 && targetPercentValue == 100)
                {
                    targetDirection = 0;
                }
                if (targetDirection * Math.Sign(actionSpeed) < 0 && targetPercentValue == 0)
                {
                    targetDirection = 0;
                }
            }
            actionDirection = targetDirection;
            // Stopping keeps the previous targetValue. Only a move replaces it.
            if (actionDirection != 0)
            {
                targetValue = newTargetValue;
            }
        }

        public virtual void SetTargetValue(float value, bool immediatelyFlag)
        {
            // Finish reports start from empty for each new target.
            subJointItemFinishGameObject.Clear();
            targetValue = value;
            int direction = 0;
            //close the gaps to the action offset
            if(Mathf.Abs(targetValue - GetCurrentValue()) < Mathf.Abs(StepDelta()))
            {
                // A gap smaller than one step is closed by snapping. For example, speed 2 at 60
                // fps steps about 0.033, so a gap of 0.02 snaps.
                immediatelyFlag = true;
            }
            if (immediatelyFlag)
            {
                SetCurrentValue(targetValue);
            }
            else
            {
                direction = CompareWithCurrentValue(targetValue);
                SetActionDirection(direction);
            }
            // direction stays 0 after a snap, or when CompareWithCurrentValue already counts the
            // target as reached. EndAction then reports finish at once.
            if(direction == 0)
            {
                EndAction();
            }
        }

        public virtual void SetCurrentValue(float value)
        {
            value = Mathf.Clamp(value, actionLimit.x, actionLimit.y);
            SetVectorValue(ref actionCurrentValue, value, xAxis, yAxis, zAxis);
        }

        public void StepAction(float action)
        {
            if(checkFreshRelativeList.Count != 0)
            {
                FreshItem(false);
            }
            else
            {
                float currentValue = GetCurrentValue();
                float offsetValue = StepDelta();
                // action is the direction and StepDelta carries actionSpeed's sign, so a negative
                // speed with direction -1 raises the value.
                currentValue += offsetValue * action;
                // The clamped value is stored before EndAction, so its callbacks see the value
                // reached and may set a new one.
                bool isEndAction = CheckEndActionFlag(ref currentValue);
                SetCurrentValue(currentValue);
                if (isEndAction)
                {
                    EndAction();
                }
            }
        }

        public void BeginAction(float percent, Action<GameObject> callBack)
        {
            endActionCallBack = callBack;
            //set currentValue To actionCurrentValue
            SetCurrentValue(GetCurrentValue());
            // The percent becomes a moving target rather than a snap, unless the gap is under one
            // step.
            SetPercentValue(percent, false);
            for (int i = 0; i < subJointItem.Count; i++)
            {
                subJointItem[i].BeginAction(FinishItem); //contact the sub item to below item through ou tcallBack
            }
        }

        public void EndAction()
        {
            SetActionDirection(0);
            FinishItem(gameObject);
        }

        public bool CheckEndActionFlag(ref float value)
        {
            // Checks the span from actionLimit.x to targetValue and the span from targetValue to
            // actionLimit.y. For example, with limits (0, 100) and target 40, stepping up from 39
            // to 41 meets 41 ≥ 40 in the first span and is clamped to 40. Stepping down from 41 to
            // 39 meets 39 ≤ 40 in the second span.
            if(CheckEndActionFlag(ref value, actionLimit.x, targetValue) ||
                CheckEndActionFlag(ref value, targetValue, actionLimit.y))
            {
                return true;
            }
            return false;
        }

        public void SetActionDirection(int targetDirection)
        {
            SetActionDirection(targetDirection, targetValue);
        }

        /// <summary>
        /// For any updateType other than these three, the step is 0.
        /// </summary>
        public float StepDelta()
        {
            float currentDelta = 0;
            if (updateType == UpdateType.Normal)
            {
                currentDelta = actionSpeed * Time.deltaTime;
            }
            else if (updateType == UpdateType.IgnoreTimeScale)
            {
                currentDelta = actionSpeed * Time.unscaledDeltaTime;
            }
            else if(updateType == UpdateType.Fixed)
            {
                currentDelta = actionSpeed * Time.fixedDeltaTime;
            }
            return currentDelta;
        }

        public void FinishItem(GameObject item)
        {
            if(endActionCallBack != null)
            {
                subJointItemFinishGameObject.Add(item);
                // With two subs the callback fires on the third report. Reports are counted, not
                // checked for duplicates. The field is nulled before invoking, so the callback may
                // start a new BeginAction.
                if (subJointItemFinishGameObject.Count >= (subJointItem.Count + 1))
                {
                    InvokeAndClearCallBack(endActionCallBack, gameObject,() =>
                    {
                        endActionCallBack = null;
                    });
                }
            }
        }

        [ContextMenu("Skip")]
        public void Skip()
        {
            // Only a moving item skips. Sub items are skipped first, then this item snaps to
            // targetValue and ends, keeping the finish reports the sub items just made.
            if (actionDirection!=0)
            {
                for (int i = 0; i < subJointItem.Count; i++)
                {
                    subJointItem[i].Skip();
                }
                SetCurrentValue(targetValue);
                EndAction();
            }
        }

        public void RecaculateActionSpeed(float duration)
        {
            // Speed to cross the whole range in duration seconds. Length 20 over 4 s gives 5 per
            // second. The sign is dropped, so a negative speed becomes positive.
            actionSpeed = Mathf.Abs(Length / duration);
        }

        public void RecaculateActionSpeed(float targetPercent ,float duration)
        {
            // Speed to cover only the distance from the current value to targetPercent. Current 10
            // with limits (0, 40) and 50% gives value 20; over 2 s that is 5 per second.
            actionSpeed = Mathf.Abs((GetCurrentValue() - GetValueFromPercent(targetPercent))/ duration);
        }

        public float GetPercentValue()
        {
            return GetPercentFromValue(GetCurrentValue());
        }

        public void SetPercentValue(float percent)
        {
            SetPercentValue(percent, true);
        }

        public void SetPercentValue(float percent, bool immediatelyFlag)
        {
            SetTargetValue(GetValueFromPercent(percent), immediatelyFlag);
        }

        public void SetTargetValue(float value)
        {
            SetTargetValue(value, true);
        }

        public float GetCurrentValue()
        {
            return GetVectorValue(actionCurrentValue, xAxis, yAxis, zAxis);
        }

        public float GetValueFromPercent(float percent)
        {
            // The percent is clamped to 0–100 and measured up from actionLimit.x. Limits (10, 30)
            // and 25% give 20 × 0.25 + 10 = 15.
            return Length * (Mathf.Clamp(percent, 0f, 100) / 100f) + actionLimit.x;
        }

        public float GetPercentFromValue(float value)
        {
            // Truncates to two decimals through an int cast. Value 15 in (10, 30) gives 0.25 ×
            // 10000 = 2500, or 25.00. A fraction of 0.123456 gives 12.34.
            return (int)(Mathf.Clamp01((value - actionLimit.x) / Length) * 10000) / 100f;
        }

        public int CompareWithCurrentValue(float value)
        {
            int direction = 0;
            float currentValue = GetCurrentValue();
            // A value within |actionSpeed| × 0.001 counts as reached. A negative speed flips the
            // returned direction.
            if ((Mathf.Abs(currentValue - value) <= (Mathf.Abs(actionSpeed) * 0.001)))
            {
                return direction;
            }
            if (value > currentValue)
            {
                direction = 1;
            }
            else
            {
                direction = -1;
            }
            if (actionSpeed < 0)
            {
                direction = direction * -1;
            }
            return direction;
        }

        /// <summary>
        /// True only while moving and strictly between the 0 and 100 percent ends.
        /// </summary>
        public bool InActionState()
        {
            bool isInActionState = true;
            float percent = GetPercentValue();
            if (actionDirection == 0)
            {
                isInActionState = false;
            }
            if (percent == 100f)
            {
                isInActionState = false;
            }
            if (percent == 0f)
            {
                isInActionState = false;
            }
            return isInActionState;
        }

        /// <summary>
        /// Multiplies each component in place by the matching component of itemRoot's local scale.
        /// </summary>
        public void LocalScalePositionToNormalScale(ref Vector3 localPosition)
        {
            localPosition.x *= itemRoot.localScale.x;
            localPosition.y *= itemRoot.localScale.y;
            localPosition.z *= itemRoot.localScale.z;
        }

        protected static float GetVectorValue(Vector3 value, bool xflag, bool yflag, bool zflag)
        {
            if (xflag)
            {
                return value.x;
            }
            if (yflag)
            {
                return value.y;
            }
            return value.z;
        }

        /// <summary>
        /// Writes through ref and also returns the updated vector.
        /// </summary>
        protected static Vector3 SetVectorValue(ref Vector3 value, float targetValue, bool xflag, bool yflag, bool zflag)
        {
            if (xflag)
            {
                value.x = targetValue;
            }
            else if (yflag)
            {
                value.y = targetValue;
            }
            else
            {
                value.z = targetValue;
            }
            return value;
        }

        public static void InvokeAndClearCallBack(Action callback, Action clearCallBackAction = null)
        {
            if (callback != null)
            {
                Action tempAction = callback;
                if (clearCallBackAction != null)
                {
                    clearCallBackAction();
                }
                tempAction();
            }
        }

        /// <summary>
        /// Same copy, clear, invoke order as the non-generic form, passing item to the callback.
        /// </summary>
        public static void InvokeAndClearCallBack<T>(Action<T> callback, T item, Action clearCallBackAction = null)
        {
            if (callback != null)
            {
                Action<T> tempAction = callback;
                if (clearCallBackAction != null)
                {
                    clearCallBackAction();
                }
                tempAction(item);
            }
        }
    }

}
