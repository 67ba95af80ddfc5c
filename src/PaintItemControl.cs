/*
 * Lists the garage's paint items in the paint scroller.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;

public class PaintItemControl : ItemViewControl<GDEItemData, CarItemsView>
{
	public override void LoadData()
	{
		_sourceDataList = garage.GetPainList();
		base.LoadData();
	}
}
