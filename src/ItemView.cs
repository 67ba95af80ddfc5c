/*
 * Base cell for the garage scrollers. It holds one data record and shows a lock icon while the
 * record is locked. Choosing it posts changeDataNofication. A locked CoinAndAd item opens a prompt
 * whose two outcomes, BuyYes to pay coins and WatchBuyOk to unlock after an ad, both unlock the
 * record and refresh the lock. Subclasses set the icon in RefreshCellView and then call the base.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 单个Item的显示类
/// </summary>
public abstract class ItemView<DataType> : EnhancedScrollerCellView where DataType : IGDEData, IGDEPropertyUnLockItem, IGDEPropertyIsunlcok
{
	/// <summary>
	/// The 单个Item的数据模型
	/// </summary>
	public DataType _data;
	/// <summary>
	/// Item图标
	/// </summary>
	public Image view;
	/// <summary>
	/// Item 锁图标
	/// </summary>
	public GameObject lockObj;
	/// <summary>
	/// The garage. 车管理 
	/// </summary>
	public Garage garage;

	/// <summary>
	/// 编号，Item在List(不是EnhancedScrollerCellView)中编号
	/// </summary>
	public int number;

	/// <summary>
	/// 当Item被选中显示的标志，有些Item会包含标记数组，如BuyCarItemView的标志为两辆车
	/// </summary>
	public GameObject[] checkedFlag;

	private int _numberCache;

	public string unlockConfirmStr = "Do you wanna unlock this tyre?";
	public string changeDataNofication = "ChangeWheel";

	public void SetData(DataType data)
	{
		_data = data;
		RefreshCellView();
	}

	public void SetLock(bool isLock = true)
	{
		lockObj.SetActive(isLock);
	}


	public void OnClick_Jump()
	{
		// number is cached because JumpOver runs only after the 0.2 s linear tween and then
		// reports it through SendDragEndEvent.
		_numberCache = number;
		parentEnhancedScroller.JumpToDataIndex(parentEnhancedScroller.CircleDataIndex(dataIndex), 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
	}

	public void JumpOver()
	{
		parentEnhancedScroller.SendDragEndEvent(_numberCache);
	}

	private void GoShop()
	{
		eeGames.Widget.WidgetManager.Instance.Push(eeGames.Widget.WidgetName.ShopPanle, true, false, false, false);
	}

	public void OnClick()
	{
		// ChangeData runs after this whatever the lock state, so a locked item is still announced
		// as chosen.
		if (_data.unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.CoinAndAd.ToString()) {
			if (!_data.isunlcok)
				WatchAdToUnlockItem.AddInfo(gameObject, unlockConfirmStr, _data.unLockItem.coin.ToString()
				, "BuyYes", "WatchBuyOk");
			else
				WatchAdToUnlockItem.CloseInfo();
		}
		ChangeData();
	}

	public void WatchBuyOk()
	{
		_data.isunlcok = true; 
		SetLock(false);
		ChangeData();
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
	}

	public void BuyYes()
	{
		// Without enough coins, an info window naming OnClick is shown, and nothing is paid or
		// unlocked.
		if (Main.CheckEnoughtMoney(_data.unLockItem)) {
			Main.PayMoeny(_data.unLockItem);
			_data.isunlcok = true;
			SetLock(false);
			ChangeData();
			DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
		} else {
			InfoWindowsCtrl.AddInfo(gameObject, "Not enough coins!", string.Empty, true, "OnClick");
		}
	}


	/// <summary>
	/// 通知更换项目
	/// </summary>
	public void ChangeData()
	{
		// An empty notification name turns posting off.
		if (!string.IsNullOrEmpty(changeDataNofication))
			NotificationCenter.DefaultCenter.PostNotification(this, changeDataNofication);
	}

	public override void RefreshCellView()
	{
		SetLock(!_data.isunlcok);
	}

	public virtual void ToggleChecked(bool flag)
	{
		if (checkedFlag == null)
			return;
		if (checkedFlag.Length == 0)
			return;
		// SetActive is called only on flags whose state differs.
		for (int i = 0; i < checkedFlag.Length; i++) {
			if (checkedFlag[i].activeSelf != flag)
				checkedFlag[i].SetActive(flag);
		}
	}
}
