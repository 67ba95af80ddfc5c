/*
 * One offer row in the first-purchase shop. FillInfo shows the unlock item's icon, dollar price
 * and info text, and SetAvailable shows either its buy button or a mask. A click bills the item's
 * purchase id through ZallalinSDK. BuySucceeded runs as the success callback: it may close ads,
 * invokes purchaseReward and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using Purchasing;

/// <summary>
/// First purchase item.
/// 根据只能在prefab上挂载的数据，定制第一次付费商店的各个条目（显示的购买按钮和是否可见）
/// </summary>
public class FirstPurchaseItem : ZallalinComponent {
	public GDEUnLockItemData item;
	public Image icon;
	public Text addText;
	public Text priceText;
	public bool removeAds = true;
	public UnityEngine.Events.UnityEvent purchaseReward = new UnityEngine.Events.UnityEvent();
	//是否可显示，通过SetAvailable设置
	private bool isAvailable = true;

	//设置状态
	public void SetAvailable (bool flag)
	{
		isAvailable = flag;
		// The buy button and the mask are looked up as children named BuyButton and mask. A
		// missing button is logged and a missing mask is ignored.
		Transform buyButton = transform.FindChild ("BuyButton");
		if (buyButton != null) {
			buyButton.gameObject.SetActive (isAvailable);
		} else {
			Debug.LogError (this.gameObject.name + " --> Didn't find buy button", this.gameObject);	
		}
		Transform mask = transform.FindChild ("mask");
		if (mask != null) {
			mask.gameObject.SetActive (!isAvailable);
		} else {

		}
	}

	public void Start ()
	{
		var button = gameObject.GetComponent<Button> ();
		button.onClick.AddListener (OnPurchase);
	}

	public void FillInfo (GDEUnLockItemData data)
	{
		item = data;
		icon.sprite = Resources.Load<Sprite> (item.icon);
		priceText.text = "$" + item.usd;
		addText.text = item.info;
	}

	public void OnPurchase ()
	{
		// Clicks on an unavailable item start no billing.
		if (isAvailable) {
			ZallalinSDK.Instance ().BillItem (this, item.purchaseId);
		}
	}

	public override void BuySucceeded ()
	{
		//支付成功以后的回调，不同的item这里处理也不同
		//如果指定了永久去除广告
		string log = gameObject.name + "-> purchased _> Removead : " + removeAds;
		Debug.Log (log);		
		// With removeAds set, both ad-closing calls run before the reward is invoked.
		if (removeAds) {
			ZallalinSDK.Instance ().CloseAdMobeBannerAllTheTime ();
			ZallalinSDK.Instance ().CloseAdMobeInterstitialAllTheTime ();
		}
		if (purchaseReward != null) {
			purchaseReward.Invoke ();
		}
		GoogleAnalyticsV4.instance.LogEvent (">>Scene:" + Application.loadedLevelName + ">>FirstPurchasePanel", Application.loadedLevelName, "this.gameObject.name:" + this.gameObject.name + ":" + item.purchaseId + ":" + item.usd, 0);
	}
}
