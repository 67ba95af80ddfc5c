/*
 * Generic scroller delegate that feeds ItemView cells. Subclasses fill _sourceDataList in LoadData
 * and call the base, which repeats that list dataNumberMuti times into _data and reloads the
 * scroller. The scroller then asks for the cell count, size and views, and GetCellView binds each
 * recycled cell to its record. JumpTo and DragEndClick match active cells to a record by Key, and
 * JumpComplete marks the centre cell.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using EnhancedUI;

public class ItemViewControl<DataType, ItemType>: MonoBehaviour, IEnhancedScrollerDelegate
	where DataType: IGDEData, IGDEPropertyUnLockItem, IGDEPropertyIsunlcok
	where ItemType: ItemView<DataType>
{
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;
	public Garage garage;
	protected SmallList<DataType> _data = new SmallList<DataType>();
	protected List<DataType> _sourceDataList = new List<DataType>();

	public float CellViewSize = 113;

	protected virtual void Start()
	{
		scroller.Delegate = this;
		LoadData ();
	}

	public virtual void Init()
	{
		// Loads only when nothing is loaded yet, so FreshView without reload keeps the current
		// data.
		if (_data == null || _data.Count == 0)
			LoadData();
	}


	/// <summary>
	/// 加载数据细则参考WheelItemControl，将数据存到_data中
	/// </summary>
	public virtual void LoadData()
	{
		_data.Clear();
		// For example, 4 source items with dataNumberMuti 3 give 12 entries: the list repeated
		// three times.
		for (int i = 0; i < scroller.dataNumberMuti; i++) {
			for (int j = 0; j < _sourceDataList.Count; j++) {
				_data.Add(_sourceDataList[j]);
			}
		}
		scroller.ReloadData();
	}

	public void JumpTo(DataType data)
	{
		for (int i = 0; i < scroller.activeCellViews.Count; i++) {
			ItemType item = scroller.activeCellViews[i] as ItemType;
			if (item._data.Key == data.Key) {
				item.OnClick_Jump();
				ToggleCheckedFlag(item);
				break;
			}
		}
	}

	public void JumpComplete()
	{
		Debug.Log(scroller.gameObject.name + "  Item count " + scroller.activeCellViews.Count + " --> Time :" + Time.time);
		// While no cells are active yet, this retries every 0.5 s, and then the centre cell gets
		// the checked flag.
		if (scroller.activeCellViews.Count == 0) {
			Debug.Log(scroller.gameObject.name + " Delay Jump Complete" + 0.5f + " -> " + Time.time, scroller.gameObject);
			DG.Tweening.DOVirtual.DelayedCall(0.5f, delegate() {
				JumpComplete();
			});
		} else {
			ToggleCheckedFlag(scroller.activeCellViews[scroller.centerNumber] as ItemType);
		}
	}

	public void DragEndClick(DataType data)
	{
		// The search runs outward from the centre. With 9 active cells and centre 4, i runs from 0
		// to 2 and checks cells 4, 5, 3, 6 and 2, stopping at the first match.
		for (int i = 0; i <= (scroller.activeCellViews.Count - scroller.centerNumber) / 2; i++) {
			if (CheckItem(data, scroller.centerNumber + i))
						break;
			if (i != 0) {
				if (CheckItem(data, scroller.centerNumber - i))
					break;
			}
		}
	} 

	/// <summary>
	/// 匹配主数据和UI
	/// </summary>
	private bool CheckItem(DataType data, int index)
	{
		// An out-of-range index counts as no match.
		if (index >= 0 && index <= scroller.activeCellViews.Count - 1) {
			ItemType item = scroller.activeCellViews[index] as ItemType;
			if (item._data.Key == data.Key) {
				item.OnClick();
				return true;
			}
		}
		return false;
	}


	public int GetNumberOfCells(EnhancedUI.EnhancedScroller.EnhancedScroller scroller)
	{
		return _data.Count;
	}

	public float GetCellViewSize(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex)
	{
		return CellViewSize;
	}

	/// <summary>
	/// 将数据付给cellViewPrefab
	/// </summary>
	public EnhancedScrollerCellView GetCellView(EnhancedUI.EnhancedScroller.EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		ItemType cellView = scroller.GetCellView(cellViewPrefab) as ItemType;
		// number is the index within one copy of the source list. 12 entries over 3 copies give 4
		// per copy, so dataIndex 9 gets 1.
		cellView.name = "Cell_" + dataIndex + "_" + dataIndex % (_data.Count / scroller.dataNumberMuti);
		cellView.number = dataIndex % (_data.Count / scroller.dataNumberMuti);
		cellView.parentEnhancedScroller = scroller;
		cellView.garage = garage;
		cellView.SetData(_data[dataIndex]);
		return cellView;
	}

	public virtual void FreshView(bool reloadData = false)
	{
		if (reloadData)
			LoadData();
		Init();
		scroller.RefreshActiveCellViews();
	}

	public void ToggleCheckedFlag(ItemType item)
	{
		for (int i = 0; i < scroller.activeCellViews.Count; i++) {
			ItemType target = scroller.activeCellViews[i] as ItemType;
			// Only the given item keeps its flags on, and every other active cell is cleared.
			target.ToggleChecked(target == item);
		}
	}
}
