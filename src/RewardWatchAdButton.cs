using System;

/// <summary>
/// Rewarded-ad button: a click (OnClick, wired to its Button) hands it to availableActionButton,
/// which asks the SDK for the ad; finishWatchAdAction runs when the ad completes.
/// </summary>
public class RewardWatchAdButton : ZallalinComponent
{
    public Action<RewardWatchAdButton> availableActionButton;
    public Action finishWatchAdAction;

    public void OnClick()
    {
        availableActionButton(this);
    }

    public override void OnRewardAdCompleted()
    {
        finishWatchAdAction();
    }
}
