/*
 * Shows either a watch button or a no-ad button depending on IsRewardAdReady, checked in Start and
 * again every frame, and fires OnReward when OnRewardAdCompleted runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchADsGetRewardNoWait : ZallalinComponent
{
    public string keyWord = "";

    [Header("观看广告的按钮.")]
    public Button watchAdButton;
    [Header("没广告的按钮.")]
    public Button noAdButton;
    [System.Serializable]
    public class WatchAdEvent : UnityEngine.Events.UnityEvent
    {
    }
    public WatchAdEvent OnReward = new WatchAdEvent();
    private bool nowAdState;
    private float keepTime = 0;
    // Use this for initialization
    void Start()
    {


        watchAdButton.onClick.AddListener(OnWatchVideo);
        nowAdState = ZallalinSDK.Instance().IsRewardAdReady();
        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Polling each frame means the readiness result overrides the button state set in
        // OnRewardAdCompleted on the next frame.
        if (ZallalinSDK.Instance().IsRewardAdReady())
        {
            nowAdState = true;
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
        if (keepTime > 0)
        {
            keepTime -= Time.unscaledDeltaTime;
        }

    }
    public void OnWatchVideo()
    {
        ZallalinSDK.Instance().WatchRewardAd(this);
    }
    public override void OnRewardAdCompleted()
    {
        // keepTime is a 0.5 second guard, counted down in unscaled time by Update: a second
        // completion within it is ignored, so the reward fires once. Example: completion at t,
        // another at t+0.2 finds 0.3 left and returns.
        if (keepTime > 0)
        {
            return;
        }
        keepTime = 0.5f;
        nowAdState = false;
        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);
        if (OnReward != null)
        {
            OnReward.Invoke();
        }
    }
}
