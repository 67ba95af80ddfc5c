/*
 * Builds the first-purchase list once. It takes all unlock-item data, keeps the entries whose
 * firstPurchaseListOrder is not negative, sorts them in ascending order and creates one filled
 * FirstPurchaseItem per entry under itemParent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// First purchase fill.
/// 用来自动创建FirstPurchase Item 然后读取里面数据
/// </summary>
public class FirstPurchaseFill : MonoBehaviour
{
	public FirstPurchaseItem itemPrefab;
	public Transform itemParent;
	public List<FirstPurchaseItem> itemButtons = new List<FirstPurchaseItem>();

	public void CreateItems ()
	{
		if (itemButtons.Count != 0) {
			return;
		}

		var tyres = Main.Sington().GetDataList<GDEUnLockItemData>();

		//不需要的过滤掉
		for (int i = 0; i < tyres.Count; i++) {
			// Removing at i shifts the next entry into slot i, so i steps back to test that entry
			// too.
			if (tyres[i].firstPurchaseListOrder < 0) {
				tyres.RemoveAt(i);
				--i;
			}
		}
		//排序
		tyres.Sort(delegate(GDEUnLockItemData x, GDEUnLockItemData y) {  
			// Sorted in ascending order: orders 2, -1, 0 become 0, 2 after filtering.
			return x.firstPurchaseListOrder - y.firstPurchaseListOrder;  
		});  
		for (int i = 0; i < tyres.Count; i++) {
			var purchaseItem = GameObject.Instantiate(itemPrefab);
			purchaseItem.gameObject.SetActive(true);
			purchaseItem.transform.parent = itemParent;
			purchaseItem.transform.localScale = itemPrefab.transform.localScale;
			purchaseItem.FillInfo(tyres[i]);
			itemButtons.Add(purchaseItem);
		}
		if (itemPrefab.transform.parent == itemParent)
			itemPrefab.gameObject.SetActive(false);
	}
}
