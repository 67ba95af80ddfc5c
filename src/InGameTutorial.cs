/*
 * Keeps a static registry of tutorial components. ShowTutorial asks each registered instance in
 * turn to show a TutorialTarget, and the first one holding an item for it runs that item's
 * showEvent, sets TimeManager.scale to 0 and records the target as currentTutorial.
 * OnFinishTutorial runs the current item's finishEvent, sets the scale back to 1 and then invokes
 * the callback given when it was shown. Whether a target has been shown is kept in PlayerPrefs
 * under the type name followed by the target name: 1 once shown, 0 or missing while still due.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ExtensityMethodLibrary;

/// <summary>
/// 教学管理器
/// </summary>
public class InGameTutorial : MonoBehaviour {
    public enum TutorialTarget //教学项目开关
    {
        None,
        Pet,
        Gun,
        Blance,
        FirstPurchase,
        Gas,
        Parking
    }
    /// <summary>
    /// Target of the item now showing, or None. OnFinishTutorial finds the item to finish through
    /// it.
    /// </summary>
    public TutorialTarget currentTutorial;
    public List<TutorialItems> items = new List<TutorialItems>();

    [Serializable]
    public class TutorialItems
    {
        public TutorialTarget target;//target为教学项目，存储教学类型
        public Action tutorialCallBack;//tutorialCallBack回调方法
        [SerializeField]
        UnityEngine.Events.UnityEvent showEvent = new UnityEngine.Events.UnityEvent();//[SerializeField] 一般用于inspector面板的拖拽事件。
        [SerializeField]
        UnityEngine.Events.UnityEvent finishEvent = new UnityEngine.Events.UnityEvent();

        public void Show(Action callBack = null)
        {
            tutorialCallBack = callBack;//callBack为回调方法
            if (showEvent != null)
            {
                showEvent.Invoke();//回调showEvent事件
            }
            TimeManager.scale = 0f;//时间归零
        }

        public void Finish()
        {
            if (finishEvent != null)//如果finishEvent事件不为空，则执行
            {
                finishEvent.Invoke();
            }
            // Set before the callback, so a tutorial that the callback shows keeps the game paused.
            TimeManager.scale = 1f;
            if (tutorialCallBack != null)
            {
                Action tTutorialCallBack = tutorialCallBack;//预存回调tutorialCallBack
                // The field is cleared before invoking, so a callback that calls Show on this same
                // item again keeps its new callback instead of losing it afterwards.
                tutorialCallBack = null;
                //去除Tutorial回调
                InvokeAndClearCallBack(tTutorialCallBack);
            }
        }
    }

    /// <summary>
    /// Linear search returning the first item whose target matches. None, or a target with no item,
    /// gives null; duplicates after the first are never reached.
    /// </summary>
    public TutorialItems this[TutorialTarget target]
    {
        get
        {
            if (target != TutorialTarget.None)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].target == target)
                    {
                        return items[i];
                    }
                }
            }
            return null;
        }
    }

    public void Awake()
    {
        // Each instance adds itself once on Awake. Destroyed instances compare equal to null and
        // are pruned by ShowTutorial.
        tutorials.Add(this);
        //注册教学脚本
    }

    public void OnFinishTutorial()
    {
        TutorialItems t = this[currentTutorial];
        if (t !=null)
        {
            // Cleared before Finish, so a tutorial that its callback shows stays the current one.
            currentTutorial = TutorialTarget.None;
            t.Finish();
        }
    }

    //展示教学方法
    public bool OnShowTutorial(TutorialTarget target, Action callBack = null)
    {
        TutorialItems t = this[target];
        if (t != null)
        {
            t.Show(callBack);
            currentTutorial = target;
            Debug.Log(gameObject.name + " --> Show Tutorial " + target.ToString());
            return true;
        }
        return false;
    }

    public static List<InGameTutorial> tutorials = new List<InGameTutorial>();

    public static InGameTutorial ShowTutorial(TutorialTarget target, Action callBack = null)
    {
        InGameTutorial result = null;
        // Null entries are removed in place, and i is stepped back so the entry shifted into slot
        // i is not skipped.
        for (int i = 0; i < tutorials.Count; i++)
        {
            if (tutorials[i] != null && tutorials[i].OnShowTutorial(target, callBack))
            {
                result = tutorials[i];
                break;
            }
            if (tutorials[i] == null)
            {
                tutorials.RemoveAt(i);
                i--;
            }
        }
        // A shown target is marked done in PlayerPrefs. When no instance could show it, the
        // callback runs at once so the caller still receives it.
        if (result != null)
        {
            SetTutorialTrigger(target);
        }
        else
        {
            InvokeAndClearCallBack(callBack);
        }
        return result;
    }

    /// <summary>
    /// Copies the callback, runs the optional clear action, then invokes the copy. A clear action
    /// that nulls the field holding the callback therefore does not stop it from running.
    /// </summary>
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

    //检查目标类型教学项目开关
    public static bool CheckTutorialTrigger(TutorialTarget target)
    {
        // True while the stored flag is 0 or missing. For example, key "InGameTutorialGun" with no
        // value gives true, and after SetTutorialTrigger(Gun) it gives false.
        return (PlayerPrefs.GetInt(typeof(InGameTutorial).ToString() + target.ToString(), 0) == 0);
    }

    //给目标类型执行教学项目开关
    public static void SetTutorialTrigger(TutorialTarget target)
    {
        PlayerPrefs.SetInt(typeof(InGameTutorial).ToString() + target.ToString(), 1);
    }

    //重置目标类型教学项目开关
    public static void ReSetTutorialTrigger(TutorialTarget target)
    {
        PlayerPrefs.SetInt(typeof(InGameTutorial).ToString() + target.ToString(), 0);
    }

    public static void ResetTutorialTrigger()
    {
        // Deletes the key for each enum name returned, so CheckTutorialTrigger treats those
        // targets as due again.
        List<string> lists = typeof(TutorialTarget).EnumValues();
        for (int i = 0; i < lists.Count; i++)
        {
            PlayerPrefs.DeleteKey(typeof(InGameTutorial).ToString() + lists[i]);
        }
    }
}
