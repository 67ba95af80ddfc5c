/*
 * Garage item cell that tints its image with the paint colour when type is Paint, and otherwise
 * loads the item's icon from Icon/ at native size.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

public class CarItemsView : ItemView<GDEItemData>
{
	public GDEItemTypeDataKeys type;

	public override void RefreshCellView()
	{
		if (type == GDEItemTypeDataKeys.Paint) {
			view.color = _data.paintcolor;
		} else {
			view.overrideSprite = Resources.Load<Sprite>("Icon/" + _data.icon);
			view.SetNativeSize();
		}
		base.RefreshCellView();
	}
}
