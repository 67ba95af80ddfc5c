using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "Pay coins or watch an ad" prompt, one at a time, from the Resources prefab "WatchAdToUnlockItem".
/// Its buttons are those of its NewUnlockItem: BuyItem pays, the RewardWatchAdButton plays the
/// rewarded ad. Answering closes the prompt, then sends buyMethod, or watchMethod once the ad is
/// watched, to the caller.
/// </summary>
public class WatchAdToUnlockItem : MonoBehaviour
{
    public Text infoText;
    public NewUnlockItem unlockItem;
    private static WatchAdToUnlockItem single;

    public static void AddInfo(GameObject caller, string text, string coinPrice, string buyMethod, string watchMethod)
    {
        if (!single)
        {
            single = ((GameObject)Instantiate(Resources.Load("WatchAdToUnlockItem"))).GetComponent<WatchAdToUnlockItem>();
        }
        single.infoText.text = text;
        single.unlockItem.SetMoneyButton(coinPrice, () =>
        {
            CloseInfo();
            caller.SendMessage(buyMethod);
        }, () =>
        {
            CloseInfo();
            caller.SendMessage(watchMethod);
        });
    }

    public static void CloseInfo()
    {
        if (single)
        {
            single.unlockItem.HideButton();
        }
    }
}
