/*
 * Fills an unlock entry with a price and either a watch-to-unlock button or a real-money button,
 * and runs the named UI tweens for it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class NewUnlockItem : MonoBehaviour {

	public Text MoneyText;
	public RewardWatchAdButton watchbutton;
	public RealMoneyBuyButton realmoneybutton;
	public Action buyAction;
	public string UIAnimationName = "ItemUnlock";
	public string RealUIAnimationName = "RealBuy";
	public void BuyItem(){
		// buyAction is set only by the two Set methods, so BuyItem must run after one of them.
		buyAction();
	}
	public void SetMoneyButton(string money ,Action buyevent ,Action watchevent){
		MoneyText.text = money;
		buyAction = buyevent;
		// The watch button's request goes through OnWatchVideo, which hands the button itself to
		// WatchRewardAd; watchevent is stored as the button's finish action.
		watchbutton.availableActionButton = OnWatchVideo;
		watchbutton.finishWatchAdAction = watchevent;
        UITween.SetTweenTarget(UIAnimationName);
        UITween.SetTweenShow (RealUIAnimationName);
	}
	private void OnWatchVideo(RewardWatchAdButton target){
		ZallalinSDK.Instance ().WatchRewardAd (target);
	}
	public void SetRealMoneyButton(string money,string key,string realmoney, Action buyevent,Action realbuy){
		MoneyText.text = money;
		buyAction = buyevent;
		realmoneybutton.SetButtonInfo (realmoney,key,realbuy);
        UITween.SetTweenTarget(UIAnimationName);
        UITween.SetTweenTarget (RealUIAnimationName);
	}
	public void HideButton(){
        UITween.SetTweenHide(UIAnimationName);
        UITween.SetTweenHide (RealUIAnimationName);
	}
}
