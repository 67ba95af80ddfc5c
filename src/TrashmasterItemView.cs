/*
 * Trashmaster cell that loads its icon from Icon/ plus toshow at native size.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class TrashmasterItemView: ItemView<GDETrashmasterData>
{
	public override void RefreshCellView()
	{
		view.overrideSprite = Resources.Load<Sprite>("Icon/" + _data.toshow);
		view.SetNativeSize();
		base.RefreshCellView();
	}
}
