/*
 * Drives the driving-level HUD: every frame Update writes the rule's elapsed time as mm:ss and the
 * player car's speed, both read from gameRule. Pause, fail, win and result panels are activated
 * and then animated by tween name through UITween. The pause panel's hide is delayed and tagged
 * "ClosePause" so that OpenPause can cancel it. Action buttons are shown or hidden through
 * null-checked toggles, and the result money counts up in a coroutine. Start subscribes to
 * "FreshCtrlType", which CtrlChoose posts when a control scheme is picked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using DG.Tweening;
using NotificationCenter = ExtensityMethodLibrary.NotificationCenter;

/// <summary>
/// 跑酷UI控制
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
    public MiniMap gameMap;
    public CarParkGameRule gameRule;
    public Text gameTimeText;
    public Text bestTime;
    public Text carSpeedText;
    public Text infoText;
    public Text[] deathInfoTexts;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    public GameObject result;
    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;
    public Text starInfo;
    public Text starInfoPrice;
    public Text timeInfo;
    public Text timeInfoPrice;
    public GameObject blackmask;
    public Button arcShapeActionButton;
    public Button clearTrashButton;
    public Button collectTrashButton;
    public Button skipButton;
    public Button zhuangButton;
    public Button xieButton;
    public Text resultText;

    // Use this for initialization
    void Start ()
    {
		// The mask object is removed half a second after the scene starts.
		Destroy(blackmask, 0.5f);
        // All optional action buttons start hidden; gameplay code turns them on later through the
        // toggle methods.
        ToggleClearTrashToggle(false);
        ToggleCollectTrashToggle(false);
        ToggleArcShapeButton(false);
        ToggleSkipButton(false);

        // add observers
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshCtrlType");
    }

    public void OnPauseButtonClick()
    {
        gameRule.ShowPause();
    }

    public void CameraNextChange()
    {
        this.gameRule.CameraNextChange();
    }

    public void OpenPause()
    {
        pause.SetActive(true);
        // The watch-ad skip button is tweened in only when NextLevelIsUnlock.CheckShow allows it;
        // otherwise it is tweened out.
        if (NextLevelIsUnlock.CheckShow())
        {
            UITween.SetTweenTarget("WatchAdSkipLevelButton");
        }
        else
        {
            UITween.SetTweenHide("WatchAdSkipLevelButton");
        }

        UITween.ShowTween("Pause");
        // A ClosePause call made within the last second has left a pending deactivation, and
        // killing it stops a quick reopen from being hidden.
        DOTween.Kill("ClosePause");
        // Car input is disabled while paused, and ClosePause turns it back on.
        CnControls.DpadInputHelper.ToggleControlInput(false);
    }

    public void ClosePause()
    {
        CnControls.DpadInputHelper.ToggleControlInput(true);
        UITween.HideTween("Pause");
        // Deactivation waits one second so the hide tween can play first; the id lets OpenPause
        // cancel it.
        DOVirtual.DelayedCall(1f, () => pause.SetActive(false)).SetId("ClosePause");
    }

    public void OpenFail()
    {
        fail.SetActive(true);
        if (NextLevelIsUnlock.CheckShow())
        {
            UITween.SetTweenTarget("WatchAdSkipLevelButton");
        }
        else
        {
            UITween.SetTweenHide("WatchAdSkipLevelButton");
        }

        UITween.ShowTween("Fail");
    }

    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public void OpenResult(int money)
    {
        result.SetActive(true);
        UITween.ShowTween("Result");
        UITween.ShowTween("resultOver");
        UITween.ShowTween("ResultOverButton");
        SetResultInfo(money);
    }

    public void SetWinInfo(int starB, int timeB, string starsinfoB, string starsinfoBPrice, string timeinfoB, string timeInfoBPrice)
    {
        starBonue.text = "" + starB;
        timeBonus.text = "" + timeB;
        // The total is the sum of both bonuses: 3 and 120 show "123".
        totalBonus.text = "" + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;

        starInfoPrice.text = starsinfoBPrice;
        timeInfoPrice.text = timeInfoBPrice;
    }
    public void SetResultInfo(int money)
    {
        // Counts the displayed money from 0 up to the amount over one second.
        StartCoroutine(DoAnim(resultText, 0, money, 1f));
    }
    /// <summary>
    /// Linearly interpolates the shown number each frame, so from 0 to 500 over 1 s shows 250 at
    /// 0.5 s. Unscaled time is used when TimeManager.scale is 0, so the count still advances while
    /// game time is stopped.
    /// </summary>
    public IEnumerator DoAnim(Text numberText,int from,int to,float time = 2)
    {
        float timer = 0;
        while (timer <= time)
        {
            if (TimeManager.scale != 0)
            {
                timer += Time.deltaTime;
            }
            else
            {
                timer += Time.unscaledDeltaTime;
            }
            // The cast truncates, so intermediate values round toward zero.
            numberText.text = ((int)(from + (timer / time) * (to - from))).ToString();
            yield return null;
        }
        // The loop stops before timer reaches past time, so the exact target is written last.
        numberText.text = to.ToString();
    }

    void Update()
    {
        FreashTime();
        FreashSpeed();
    }

    public void ShowInfo(string info)
    {
        this.infoText.text = info;
        for (int i = 0; i < deathInfoTexts.Length; i++)
        {
            this.deathInfoTexts[i].text = info;
        }
        UITween.ShowTween("ShowInfo");
    }

    private void FreashSpeed()
    {
        // Speed is truncated, so 87.9 shows "87KM/H".
        carSpeedText.text = (int)gameRule.userCar.speed + "KM/H";
    }

    private void FreashTime()
    {
        // For 125.7 s this gives min 2 and sec 5, shown as "02:05".
        int min = (int)(gameRule.time / 60);
        int sec = (int)(gameRule.time - min * 60);

        gameTimeText.text = min.ToString("00") + ":" + sec.ToString("00");
    }

    public bool ToggleArcShapeButton(bool showFlag)
    {
        return this.ToggleActionButtonWithResult(this.arcShapeActionButton, showFlag);
    }

    public bool ToggleClearTrashToggle(bool showFlag)
    {
        return this.ToggleActionButtonWithResult(this.clearTrashButton, showFlag);
    }

    public bool ToggleCollectTrashToggle(bool showFlag)
    {
        return this.ToggleActionButtonWithResult(this.collectTrashButton, showFlag);
    }

    /// <summary>
    /// Returns false only when the button is unassigned; otherwise it sets visibility and returns
    /// true.
    /// </summary>
    private bool ToggleActionButtonWithResult(Button actionButton, bool showFlag)
    {
        if (actionButton == null)
        {
            return false;
        }

        actionButton.gameObject.SetActive(showFlag);
        return true;
    }

    /// <summary>
    /// 是否显示跳过
    /// </summary>
    /// <param name="showFlag"></param>
    /// <returns></returns>
    public bool ToggleSkipButton(bool showFlag,float delayTime = 0)
    {
        if (this.skipButton == null)
        {
            return false;
        }

        // Cancels any pending delayed show or hide so that the most recent call decides the final
        // state.
        DOTween.Kill("SkipButton");
        // On levels up to forbiddenSkipLevelCount a show request does nothing but still reports
        // true.
        if (showFlag && Main.Sington().GetUserData().nowlevel <= Main.Sington().GetUserData().forbiddenSkipLevelCount)
        {
            return true;
        }

        if (delayTime > 0)
        {
            // The delayed call carries the "SkipButton" id so that the next call can cancel it.
            DOVirtual.DelayedCall(delayTime, () => this.skipButton.gameObject.SetActive(showFlag), fail).SetId("SkipButton");
        }
        else
        {
            this.skipButton.gameObject.SetActive(showFlag);
        }
        return true;
    }
    /// <summary>
    /// 扣车控制大按钮
    /// </summary>
    /// <param name="flag"></param>
	public void ToggleControlButton(bool flag)
	{
		// Both tweens the big control panel in or out and enables or disables car input to match.
		if (flag)
        {
            UITween.SetTweenTarget("CarUIControl");
        }
		else
        {
            UITween.SetTweenHide("CarUIControl");
        }

        CnControls.DpadInputHelper.ToggleControlInput(flag);
    }

    /// <summary>
    /// Uses the same mm:ss formatting as FreashTime, but for any given number of seconds.
    /// </summary>
    public string GetTimeString(float mtime)
    {
        int min = (int)(mtime / 60);
        int sec = (int)(mtime - min * 60);
        return min.ToString("00") + ":" + sec.ToString("00");
    }
}
