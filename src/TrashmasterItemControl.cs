/*
 * Lists the trashmaster options of the garage's current car, copied into this control's own list.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using System.Collections.Generic;

public class TrashmasterItemControl : ItemViewControl<GDETrashmasterData, TrashmasterItemView>
{
	public override void LoadData()
	{
		_sourceDataList.Clear();
		_sourceDataList.AddRange(garage.cars[garage.nowCar].trashmaster_list);
		base.LoadData();
	}
}
