/*
 * Stores a purchase key, label and success callback, asks ZallalinSDK.Instance() to bill that key,
 * and on BuySucceeded runs the callback and, when isRemoveAD is set, the two close calls;
 * SetButtonInfo must come first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class RealMoneyBuyButton : ZallalinComponent {

	public bool isRemoveAD = true;
	public Text adStateAvailableText;
	public Action availableAction;
	public string key;
	public void SetButtonInfo(string info,string key,Action succeedEvent){
		this.key = key;
		adStateAvailableText.text = info;
		availableAction = succeedEvent;
	}
	public void OnRealMoneyBuy()
	{
		ZallalinSDK.Instance().BillItem(this,key);
	}
	public override void BuySucceeded ()
	{
		availableAction ();
		if (isRemoveAD) {
			ZallalinSDK.Instance ().CloseAdMobeInterstitialAllTheTime ();
			ZallalinSDK.Instance ().CloseAdMobeBannerAllTheTime ();
		}
	}
}
