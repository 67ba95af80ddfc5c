/*
 * Lists every car from the garage in the car-purchase scroller.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

public class BuyCarControl : ItemViewControl<GDECarData, BuyCarItemView>
{
	public override void LoadData()
	{
		_sourceDataList = garage.cars;
		base.LoadData();
	}
}
