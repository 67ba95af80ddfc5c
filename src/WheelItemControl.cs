/*
 * Lists the garage's wheel items in the wheel scroller.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using EnhancedUI;

public class WheelItemControl : ItemViewControl<GDEItemData, CarItemsView>
{
	public override void LoadData()
	{
		_sourceDataList = garage.GetWheelList();
		base.LoadData();
	}
}
