/*
 * Car-purchase cell that loads its icon from iconFolder plus the car's toshow name and shows the
 * gift badge only for cars unlocked by Gift, then lets the base update the lock icon.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class BuyCarItemView : ItemView<GDECarData>
{
	public GameObject giftImage;
	public string iconFolder = "Icon/CarIcons/";

	public override void RefreshCellView()
	{
		view.sprite = Resources.Load<Sprite>(iconFolder + _data.toshow);

		if (_data.unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString()) {
			giftImage.SetActive(true);
		} else {
			giftImage.SetActive(false);
		}
		base.RefreshCellView();
	}
}
