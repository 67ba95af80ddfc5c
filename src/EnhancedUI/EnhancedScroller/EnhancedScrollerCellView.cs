using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// Every cell prefab must include this EnhancedScrollerCellView component on it.
	/// This component works as a base class for clients to place their own custom MonoBehaviour based components on a scroller cell.
	/// </summary>
	public class EnhancedScrollerCellView : MonoBehaviour
	{
		/// <summary>
		/// Identifier used to distinguish different cell prefabs from one another.  You can use it like a tag for manual recycling.
		/// </summary>
		public string cellIdentifier 			= "";

		/// <summary>
		/// Read Only: The position of this cell.  Index starts at 0.
		/// </summary>
		public int cellIndex 					= 0;

		/// <summary>
		/// Read Only: The index of the data that is bound to the cell view.
		/// </summary>
		[System.NonSerialized]
		public int dataIndex 					= -1;

		/// <summary>
		/// Read Only: Used to identify if it is an active cell view
		/// </summary>
		[System.NonSerialized]
		public bool active							= false;

		/// <summary>
		/// Read Only: Internal reference to the scroller that owns it
		/// </summary>
		[System.NonSerialized]
		public EnhancedScroller parentEnhancedScroller 	= null;

		/// <summary>
		/// When you make changes to your cell data, you will need
		/// to call this function to refresh the cell view.
		/// </summary>
		public virtual void RefreshCellView()
		{

		}
		
	}
}
